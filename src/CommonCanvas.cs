using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The UI root kept across scenes, with the panels, the master tables and the shared sprites.
/// </summary>
public class CommonCanvas : MonoBehaviour
{
    public static CommonCanvas s_CommonCanvas;
    public static bool isTengoku;
    // While true the hero does not walk and no battle starts.
    public static bool isSomeThingPanelOpen;

    public BattlePanel battlePanel;
    public MenuPanel menuPanel;
    public GirlPanel girlPanel;
    public SoubiBuyPanel soubiBuyPanel;
    public GameEndPanel gameEndPanel;
    public TextPanel textPanel;
    public DangerPanel dangerPanel;
    public TutorialPanel tutorialPanel;
    public PetPanel petPanel;
    public LogoPanel logoPanel;

    [HideInInspector]
    public MasterTable<SoubiMaster> bukiMasterTable, bouguMasterTable;
    [HideInInspector]
    public MasterTable<AkuseMaster> akuseMasterTable;
    [HideInInspector]
    public MasterTable<GirlMaster> girlMasterTable;
    [HideInInspector]
    public MasterTable<PetMaster> petMasterTable;
    [HideInInspector]
    public MasterTable<BossMaster> bossMasterTable;
    [HideInInspector]
    public MasterTable<EnemyMaster> enemyMasterTable;

    // Frames by StarRate-1, item images by ImageNumber.
    public Sprite[] starRateFrameList;
    public Sprite[] bukiImageList;
    public Sprite[] bouguImageList;
    public Sprite[] akuseImageList;
    public Sprite hatenaSprite;
    // The chosen hero's 12-frame sheet.
    [HideInInspector]
    public Sprite[] nowGirlImageList;

    public AkuseAbility akuseAbility = new AkuseAbility();

    void Awake()
    {
        s_CommonCanvas = this;
        DontDestroyOnLoad(gameObject);
        bukiMasterTable = LoadTable<SoubiMaster>("buki");
        bouguMasterTable = LoadTable<SoubiMaster>("bougu");
        akuseMasterTable = LoadTable<AkuseMaster>("akuse");
        girlMasterTable = LoadTable<GirlMaster>("girl");
        petMasterTable = LoadTable<PetMaster>("pet");
        bossMasterTable = LoadTable<BossMaster>("boss");
        enemyMasterTable = LoadTable<EnemyMaster>("enemy");
        nowGirlImageList = Resources.LoadAll<Sprite>("Hero/" + SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber);
        akuseAbility.SetAkuseAbility();
    }

    /// <summary>
    /// The Load scene goes on to the scene that SetSceneData saved.
    /// </summary>
    void Start()
    {
        SceneManager.LoadScene(SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName);
    }

    private static MasterTable<T> LoadTable<T>(string name)
    {
        MasterTable<T> table = new MasterTable<T>();
        table.All = JsonMapper.ToObject<List<T>>(Resources.Load<TextAsset>("Master/" + name).text);
        return table;
    }

    /// <summary>
    /// Days left: the hero's days, the extra days and the accessories' life days.
    /// </summary>
    public int CalcEndCount()
    {
        return SavableSingleton<SaveData>.Instance.heroSaveData.endCount + SavableSingleton<SaveData>.Instance.plusEndCount + akuseAbility.addEndCount;
    }

    public void SetSceneData(string sceneName)
    {
        SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName = sceneName;
        SavableSingleton<SaveData>.Instance.Save();
    }

    public void OpenLogoPanel(string mapName)
    {
        logoPanel.Init(mapName);
    }

    public void OpenGameEndPanel()
    {
        gameEndPanel.Init();
    }

    public void OpenPetPanel()
    {
        petPanel.Init();
    }

    /// <summary>
    /// After a battle drops may have raised plus amounts, so the accessories and stats are redone.
    /// </summary>
    public void CalcPlusAmountData()
    {
        akuseAbility.SetAkuseAbility();
        Hero.s_hero.status.HeroStatusInit();
    }
}
