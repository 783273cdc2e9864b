/// <summary>
/// An accessory row. SelectAkuse: 0 one stat, 1 all stats, 2 EXP, 3 gold, 4 life days.
/// SelectAdd 0 is flat, otherwise percent. SelectStatus 0..4 is HP ATK DEF SPD LUCK.
/// </summary>
[System.Serializable]
public class AkuseMaster
{
    public int SortIndex;
    public string Name_ja;
    public int Status;
    public int StatusRate;
    public int StarRate;
    public int ImageNumber;
    public int Value;
    public int SelectAkuse;
    public int SelectAdd;
    public int SelectStatus;
    public int Amount;
}
