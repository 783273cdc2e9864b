/// <summary>
/// A hero row, which GirlContent turns into its bonus text.
/// </summary>
[System.Serializable]
public class GirlMaster
{
    public string Name_ja;
    public int SelectAdd;
    public int SelectStatus;
    public int Amount;
}
