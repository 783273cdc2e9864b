/// <summary>
/// All saved progress in one object, stored and reloaded as JSON through SavableSingleton. The
/// constructor fills each 100-entry item and hero list, so rows 0..99 hold objects. It also marks
/// the first weapon, armour and hero as owned.
/// </summary>
public class SaveData : SavableSingleton<SaveData>
{
    public HeroSaveData heroSaveData = new HeroSaveData();
    public PlayerSaveData playerSaveData = new PlayerSaveData();
    public MoneyData moneyData = new MoneyData();

    // Indexed by master table row.
    public ItemSaveData[] bukiSaveDataList = new ItemSaveData[100];
    public ItemSaveData[] bouguSaveDataList = new ItemSaveData[100];
    public ItemSaveData[] akuseSaveDataList = new ItemSaveData[100];
    public GirlSaveData[] girlSaveDataList = new GirlSaveData[100];

    public int[] bossGekihaList = new int[100];
    public int[] oneDropItemList = new int[100];
    public int[] plusEndCountList = new int[100];
    public int[] tutorialBoolInt = new int[100];

    /// <summary>
    /// CommonCanvas.CalcEndCount adds this to the hero's days.
    /// </summary>
    public int plusEndCount;
    public int nowEnemyLevel = 1;
    public int minSelectEnemyNum;
    public int maxSelectEnemyNum;
    public int nowMugenFloorNumber;
    public int mugenBossGekihaBoolInt;
    public int statusPanelBoolInt;
    public int taisenBoolInt;
    public int tourokuBoolInt;
    /// <summary>
    /// 1 means sound on; SoundManager mutes the channel on 0.
    /// </summary>
    public int bgmBoolInt = 1;
    public int seBoolInt = 1;
    public string dougaGetDate = "";
    public int dougaGetBoolInt;

    public SaveData()
    {
        // Without this loop a new save's lists would hold nulls, and reads such as
        // akuseSaveDataList[n].plusAmount would throw.
        for (int i = 0; i < 100; i++)
        {
            bukiSaveDataList[i] = new ItemSaveData();
            bouguSaveDataList[i] = new ItemSaveData();
            akuseSaveDataList[i] = new ItemSaveData();
            girlSaveDataList[i] = new GirlSaveData();
        }
        // A new save owns the first weapon, the first armour and the first hero.
        bukiSaveDataList[0].getBoolInt = 1;
        bouguSaveDataList[0].getBoolInt = 1;
        girlSaveDataList[0].getBoolInt = 1;
    }
}
