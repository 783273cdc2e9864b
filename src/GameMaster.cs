/*
 * Sets up a floor scene at Start. It plays the floor's BGM and records it for after battles, shows
 * the localized map name, places the hero at the start point picked by s_StartPointNumber, and
 * counts the girl NPCs into the header.
 */
using UnityEngine;

public class GameMaster : MonoBehaviour
{
    public int bgmNumber;
    public string mapName;
    public string engMapName;
    public string chuMapName;
    public string kanMapName;

    public StartPoint[] startPointList;

    public GirlNPC[] floorGilrList;

    /// <summary>
    /// Set before a scene loads and used here as an index into startPointList, so it must be valid
    /// for that scene.
    /// </summary>
    public static int s_StartPointNumber;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.PlayBGM(bgmNumber);
        BattlePanel.s_backBGMNumber = bgmNumber;

        string[] nameList = new string[] { mapName, engMapName, chuMapName, kanMapName}; 
        CommonCanvas.s_CommonCanvas.OpenLogoPanel(LocalizeTextBox.SetLanguage(nameList));
        startPointList[s_StartPointNumber].SetPoint();

        GirlListInit();
        CommonCanvas.s_CommonCanvas.girlPanel.SelfClose();

        Welletec8CoreModel.ShowReview(1, false);
    }

    public void GirlListInit()
    {
        Header.s_header.getCharaCount = 0;
        Header.s_header.allCharaCount = floorGilrList.Length;
        for (int i = 0; i < floorGilrList.Length; i++)
        {
            // The return values of Init are summed as the obtained count: if three NPCs return 1,
            // 0 and 1, the header shows 2/3.
            Header.s_header.getCharaCount += floorGilrList[i].Init();
        }
        Header.s_header.newCharacterText.text = Header.s_header.getCharaCount + "/" + Header.s_header.allCharaCount;
    }

}
