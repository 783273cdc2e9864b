/// <summary>
/// Per item row: getBoolInt is set to 1 when bought; plusAmount shows as +n.
/// </summary>
[System.Serializable]
public class ItemSaveData
{
    public int getBoolInt;
    public int plusAmount;
}
