/*
 * Works like ChangeLine for the endless floors. LineInit scales the zone level by the saved
 * endless floor number, sizes the trigger and rolls a rare-enemy alert. ChangeLevel then hands the
 * next battle the level, the full enemy range and an equipment pick from MugenGameMaster, through
 * save data and ChangeLine's statics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MugenChangeLine : MonoBehaviour
{

    BoxCollider2D boxCol;

    Image rareEffectImage;
    Text text;
    Text rareText;
    public int level;
    int nowLevel;

    public int rareEnemyNum;

    [SerializeField]
    int soubiSyurui;
    [SerializeField]
    float dropRate;

    float nowRate;

    bool isGekirare;

    public float rareRate = -1;

    void Awake()
    {
        // Child objects named RareEffectImage, Text and RareText must exist, and Awake must run
        // before LineInit uses them.
        rareEffectImage = transform.Find("RareEffectImage").GetComponent<Image>();
        text = transform.Find("Text").GetComponent<Text>();
        rareText = transform.Find("RareText").GetComponent<Text>();

    }

    public void LineInit()
    {
        // Each endless floor adds 15000 to the base level: level 100 on floor 2 gives 30100.
        nowLevel = level + SavableSingleton<SaveData>.Instance.nowMugenFloorNumber * 15000;

        text.text = "Lv." + nowLevel + "领域";
        boxCol = GetComponent<BoxCollider2D>();
        Image image = GetComponent<Image>();

        Vector2 areaSize = new Vector2(GetComponent<RectTransform>().sizeDelta.x, GetComponent<RectTransform>().sizeDelta.y);
        boxCol.size = areaSize;

        float rareTest = Random.Range(0, 100);
        // The default rareRate of -1 is never reached by the 0 to 99 roll, so no alert appears
        // unless the value is set higher.
        if (rareTest < rareRate)
        {
            rareEffectImage.GetComponent<RectTransform>().sizeDelta = areaSize;
            rareEffectImage.gameObject.SetActive(true);

            int rareEnemyEff = Mathf.Min(100, Mathf.FloorToInt(Random.Range(0, 103)));//宝箱獲得率最大値を103に調整
            if (rareEnemyEff >= 30)
            {
                rareText.text = "超稀有警报发布中 " + rareEnemyEff + "%";
                rareText.gameObject.SetActive(true);
            }
            else
            {
                rareText.gameObject.SetActive(false);
            }


            float gekiRare = Random.Range(0, 100);
            // Succeeds on (rareEnemyEff + 1) of the 100 possible rolls, so an alert showing 50
            // percent gives 51 percent.
            if (gekiRare <= rareEnemyEff)
            {
                isGekirare = true;
            }
            else
            {
                isGekirare = false;
            }
        }
        else
        {
            isGekirare = false;
            rareEffectImage.gameObject.SetActive(false);
            rareText.gameObject.SetActive(false);
        }

        ReHit();

    }

    public void ReHit()
    {
        StartCoroutine("ColOnOFF");
    }

    /// <summary>
    /// The one-frame disable lets a hero already inside the zone raise OnTriggerEnter2D again.
    /// </summary>
    IEnumerator ColOnOFF()
    {
        BoxCollider2D myCol = GetComponent<BoxCollider2D>();
        myCol.enabled = false;
        yield return null;
        myCol.enabled = true;
    }



    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            ChangeLevel();
        }
    }

    private void ChangeLevel()
    {
        if (Hero.s_hero.status.level < nowLevel && SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName != "Tengoku")
        {
            CommonCanvas.s_CommonCanvas.dangerPanel.gameObject.SetActive(true);
        }
        SavableSingleton<SaveData>.Instance.nowEnemyLevel = nowLevel;
        // Any enemy in the master table can be chosen, from index 0 to the last entry.
        SavableSingleton<SaveData>.Instance.minSelectEnemyNum = 0;
        SavableSingleton<SaveData>.Instance.maxSelectEnemyNum = CommonCanvas.s_CommonCanvas.enemyMasterTable.All.Count-1;
        ChangeLine.s_soubiSyurui = soubiSyurui;
        // The equipment number is picked again each time the hero enters, not once in LineInit.
        int gatya = MugenGameMaster.s_mugenGameMaster.SelectMugenGatya(soubiSyurui);
        ChangeLine.s_soubiNum = gatya;

        ChangeLine.s_dropRate = dropRate;

        if (isGekirare)
        {
            BattlePanel.s_gekirareBool = true;
            BattlePanel.s_gekirareEnemyNumber = rareEnemyNum;
        }
        else
        {
            BattlePanel.s_gekirareBool = false;
        }

        Header.s_header.SetTekiseiLevelText(nowLevel);

        ChangeLine.BeforeLevel = nowLevel;
    }
}
