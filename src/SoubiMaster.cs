/// <summary>
/// A weapon or armour row. StarRate is 1..5; a Value below 0 is not for sale.
/// </summary>
[System.Serializable]
public class SoubiMaster
{
    public int SortIndex;
    public string Name_ja;
    public int Status;
    public int StatusRate;
    public int StarRate;
    public int ImageNumber;
    public int Value;
}
