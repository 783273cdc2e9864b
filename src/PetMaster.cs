/// <summary>
/// One pet row, read from the pet master JSON by CommonCanvas.
/// </summary>
[System.Serializable]
public class PetMaster
{
    public string Name_ja;
    public string ImageString;
    public int RateAtk;
    // Seconds between attacks.
    public float Speed;
    public int Value;
    public int OpenLevel;
}
