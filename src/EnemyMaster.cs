/// <summary>
/// One enemy row, read from the enemy master JSON by CommonCanvas.
/// </summary>
[System.Serializable]
public class EnemyMaster
{
    public string Name_ja;
    public string ImageString;
    public int StatusType;
}
