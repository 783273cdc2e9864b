using UnityEngine;

/// <summary>
/// Serializable lets Unity serialize and deserialize these three public string fields by name.
/// </summary>
[System.Serializable]
public class Welletec8VideoModel
{
    public string errors;
    public string blockId;
    public string state;
}
