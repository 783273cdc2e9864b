/// <summary>
/// syurui 0 weapon, 1 armour, otherwise accessory; num is the row.
/// </summary>
[System.Serializable]
public class PresentItem
{
    public int syurui;
    public int num;
}
