/// <summary>
/// An accessory row: a SoubiMaster's fields, plus SelectAkuse: 0 one stat, 1 all stats, 2 EXP,
/// 3 gold, 4 life days. SelectAdd 0 is flat, otherwise percent. SelectStatus 0..4 is HP ATK DEF
/// SPD LUCK.
/// </summary>
[System.Serializable]
public class AkuseMaster : SoubiMaster
{
    public int SelectAkuse;
    public int SelectAdd;
    public int SelectStatus;
    public int Amount;
}
