/*
 * Runs the heaven map scene. Awake sets the header text, moves the hero to the start point and
 * shows the localized map logo. Start plays music, may show the review prompt, and requests
 * registered hero data from the server. The result of that request comes back through the static
 * isGotDataBoolInt flag, which GetMbaasCoroutine polls: on success a new record may be sent, and
 * on failure the request is retried. The panels share CommonCanvas.isSomeThingPanelOpen, which is
 * set true when one opens and false when it closes. DeleteSaveData resets the run's save fields
 * and loads "Game1".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using LitJson;
using UnityEngine.UI;

public class TengokuCanvas : MonoBehaviour
{
    public string mapName;        //天国のマップの名前

    public string engMapName, chuMapName, kanMapName;        //天国のマップの名前
    public static bool isNewLecord;
    /// <summary>
    /// 0 means waiting and 1 means received; GetMbaasCoroutine treats any other value as a failure.
    /// </summary>
    public static int isGotDataBoolInt;   //サーバからデータが取れたからどうかを判断する


    public GameObject restartPanel;
    public StartPoint startPoint;

    public EnemyHeroPanel enemyHeroPanel;
    public RankingPanel rankingPanel;
    public GameObject reviewPanel;
    public GameObject dougaPanel;

    /// <summary>
    /// Set to null on Start and in DeleteSaveData; EnemyHeroPanel and EnemyHeroContent read it by
    /// index.
    /// </summary>
    public static List<TourokuHeroData> dList;

    /// <summary>
    /// Counts failed fetch rounds and sets the retry limit in GetMbaasCoroutine.
    /// </summary>
    int mbaasCount;

    private void Awake()
    {
        Header.s_header.newCharacterText.text = "-/-";

        CommonCanvas.isTengoku = true;
        Header.s_header.SetTengokuText();

        Hero.s_hero.transform.position = startPoint.transform.position;
        Hero.s_hero.touchPoint.DefaultNextPoint();

        string[] mapNames = new string[] { mapName, engMapName, chuMapName, kanMapName};
        CommonCanvas.s_CommonCanvas.OpenLogoPanel(LocalizeTextBox.SetLanguage(mapNames));


        // Reset here so the coroutine started in Start waits for a new response rather than one
        // left from an earlier visit.
        isGotDataBoolInt = 0;
    }
    void Start()
    {

        SoundManager.Instance.PlayBGM(8);
        BattlePanel.s_backBGMNumber = 8;

        OpenReviewPanel();
        CommonCanvas.s_CommonCanvas.gameEndPanel.gameObject.SetActive(false);
        // Cleared before the request so data from a previous visit is not shown.
        dList = null;
        GetTaisenData();
    }


    #region サーバからアンケートデータを取ってくる

    public void GetTaisenData()
    {
        MbaasManager.GetHeroDataList();
        StartCoroutine(GetMbaasCoroutine());
    }

    IEnumerator GetMbaasCoroutine()
    {
        // Waits one frame before polling starts.
        yield return null;

        float time = 0;

        while (isGotDataBoolInt == 0)
        {
            time += Time.deltaTime;
            // Time is summed from deltaTime, so the attempt counts as failed after about three
            // seconds with the flag still 0.
            if (time > 3)//3秒待ってGetできなかったら
            {
                break;
            }
            yield return null;
        }

        if (isGotDataBoolInt == 1)
        {
            yield return new WaitForSeconds(1.0f);

            // Sends only when a new record is flagged and the userId is non-empty; isNewLecord is
            // then cleared so the same record is not sent twice.
            if (isNewLecord && SavableSingleton<SaveData>.Instance.playerSaveData.userId != string.Empty)
            {
                MbaasManager.SendRankingData(TekiTouroku.MakeTourokuData());
            }
            isNewLecord = false;
        }
        else
        {
            //データがGetできなかったらもっかい
            isGotDataBoolInt = 0;

            // If every attempt fails, mbaasCount 0 and 1 each start a retry; at 2 no retry is
            // started, so three requests are made in all.
            if (mbaasCount < 2)//2回めまでやり直す
            {
                MbaasManager.GetHeroDataList();
                StartCoroutine(GetMbaasCoroutine());
            }
            mbaasCount++;
        }
    }

    #endregion
    // Update is called once per frame
    void Update()
    {
    }

    #region 天国成績確認画面

    public void OpenEnemyHeroPanel()
    {
        enemyHeroPanel.Init();
    }

    public void OpenRankingPanel()
    {
        rankingPanel.Init();
    }

    #endregion

    public void OpenReStartPanel()
    {
        // CloseReStartPanel clears the same flag again.
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
        CommonCanvas.isSomeThingPanelOpen = true;
        restartPanel.SetActive(true);
    }

    public void CloseReStartPanel()
    {
        CommonCanvas.isSomeThingPanelOpen = false;
        restartPanel.SetActive(false);
    }

    public void OpenReviewPanel()
    {
        //iosは自作でレビューを実装しないといけない
        //とりあえず2000で実装出来るようにしました

        if (SavableSingleton<SaveData>.Instance.playerSaveData.revireBoolInt == 0 && Hero.s_hero.status.level >= 2000)
        {

            // Marked and saved before the prompt opens, so it appears only once per save, and only
            // after level 2000 is reached.
            SavableSingleton<SaveData>.Instance.playerSaveData.revireBoolInt = 1;
            SavableSingleton<SaveData>.Instance.Save();

            SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
            reviewPanel.gameObject.SetActive(true);
            CommonCanvas.isSomeThingPanelOpen = true;
        }
        else
        {
            reviewPanel.gameObject.SetActive(false);
        }
    }

    public void CloseReviewPanel()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.cancel9);
        reviewPanel.gameObject.SetActive(false);
        CommonCanvas.isSomeThingPanelOpen = false;
    }

    //やったよボタン
    public void Review()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);

        string url = "https://play.google.com/store/apps/details?id=com.example.heavenquest";


        Application.OpenURL(url);

        // Closing also plays the cancel sound and clears isSomeThingPanelOpen.
        CloseReviewPanel();
    }

    public void PressGameEnd()
    {
        restartPanel.SetActive(false);
        CommonCanvas.s_CommonCanvas.girlPanel.Init();
    }


    public static void DeleteSaveData()
    {
        dList = null;
        // The round count and best level are updated before the run's fields are reset.
        SavableSingleton<SaveData>.Instance.playerSaveData.roundGameCount++;

        // At level 150 with a saved maxLevel of 120, 150 is stored; at level 80, 120 is kept.
        SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel = Mathf.Max(Hero.s_hero.status.level, SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel);
        SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = 0;
        SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = 0;
        // New zero-filled arrays of 100 and 5 entries replace the old ones.
        SavableSingleton<SaveData>.Instance.bossGekihaList = new int[100];
        SavableSingleton<SaveData>.Instance.heroSaveData.totalExp = 0;
        SavableSingleton<SaveData>.Instance.heroSaveData.furiwakePoint = 0;
        SavableSingleton<SaveData>.Instance.heroSaveData.pointList = new int[5];
        SavableSingleton<SaveData>.Instance.heroSaveData.endCount = 10;
        SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit = 100;
        SavableSingleton<SaveData>.Instance.heroSaveData.battleCount = 0;
        SavableSingleton<SaveData>.Instance.heroSaveData.bossCount = 0;
        SavableSingleton<SaveData>.Instance.heroSaveData.loseCount = 0;
        SavableSingleton<SaveData>.Instance.moneyData.gold = 0;
        SavableSingleton<SaveData>.Instance.nowEnemyLevel = 1;
        SavableSingleton<SaveData>.Instance.heroSaveData.petNumber = -1;
        SavableSingleton<SaveData>.Instance.tourokuBoolInt = 0;
        SavableSingleton<SaveData>.Instance.taisenBoolInt = 0;
        SavableSingleton<SaveData>.Instance.nowMugenFloorNumber = 0;
        SavableSingleton<SaveData>.Instance.mugenBossGekihaBoolInt = 0;

        //ロスト
        SavableSingleton<SaveData>.Instance.heroSaveData.saveLevel = 1;
        SavableSingleton<SaveData>.Instance.heroSaveData.nextTotalExp = 0;

        CommonCanvas.s_CommonCanvas.SetSceneData("Game1");//シーンの名前を保存
        SavableSingleton<SaveData>.Instance.dougaGetBoolInt = 0;
        // Saved once, after every field is set and before Game1 loads.
        SavableSingleton<SaveData>.Instance.Save();

        Hero.s_hero.CalcHeroLevel();

        Hero.s_hero.status.HeroStatusInit();

        Header.s_header.SetAllText();
        // Undoes the true set in Awake.
        CommonCanvas.isTengoku = false;
        SceneManager.LoadScene("Game1");
    }

    void TranditionGame()
    {
        SceneManager.LoadScene("Game");
    }

    #region ポーズ誤魔化し??
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)   //中断したら
        {
            // Stops polling while the app is paused; on resume, the fetch restarts only if the
            // flag is still 0.
            StopAllCoroutines();
        }
        else
        {
            if (isGotDataBoolInt == 0)
            {
                GetTaisenData();
            }
        }
    }
    #endregion
}
