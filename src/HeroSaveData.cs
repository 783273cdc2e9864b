/// <summary>
/// The saved state of one run's hero: stat points, equipment, level and experience, days, counters,
/// position and the scene to resume. A new hero starts at level 1 with 10 days, a battle limit of
/// 100 and Game1.
/// </summary>
[System.Serializable]
public class HeroSaveData
{
    public int[] pointList = new int[5];
    public int buki_number;
    public int bougu_number;
    public int girlNumber;
    public int petNumber = -1;
    public float battleLimit = 100f;
    public long totalExp;
    public long nextTotalExp;
    public int saveLevel = 1;
    public int furiwakePoint;
    public int endCount = 10;
    public int battleCount;
    public int bossCount;
    public int loseCount;
    public float heroPosX;
    public float heroPosY;
    // Accessory row per slot, -1 for an empty slot.
    public int[] setAkuseNumberList = new int[] { -1, -1, -1, -1, -1 };
    public string nowStageName = "Game1";
}
