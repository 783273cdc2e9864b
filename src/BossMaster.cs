[System.Serializable]
public class BossMaster
{
    public string Name_ja;
    public string ImageString;
    public int StatusType;
    // Life days given by the win.
    public int PlusCount;
}
