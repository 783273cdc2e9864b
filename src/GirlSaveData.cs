/// <summary>
/// Ownership of one hero; GirlPanel lists the hero when this is non-zero.
/// </summary>
[System.Serializable]
public class GirlSaveData
{
    public int getBoolInt;
}
