/*
 * Marks a level zone on the map. LineInit sizes the trigger to the drawn rect and rolls a
 * rare-enemy alert. When the hero enters, ChangeLevel writes the zone's enemy level, enemy range,
 * drop data and rare flag into save data and statics for the next battle. The statics are shared
 * by every zone, so the last zone entered decides them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChangeLine : MonoBehaviour
{
    public static int s_soubiSyurui;
    public static int s_soubiNum;
    public static float s_dropRate;


    BoxCollider2D boxCol;

    public Image rareEffectImage;
    public Text text;
    public Text rareText;
    public int level;

    public static int BeforeLevel;

    public int minSelectNum;
    public int maxSelectNum;

    public int rareEnemyNum;

    [SerializeField]
    int soubiSyurui;
    [SerializeField]
    int soubiNum;
    [SerializeField]
    float dropRate;

    float nowRate;

    bool isGekirare;
    
    /// <summary>
    /// The roll in LineInit is a whole number from 0 to 99, so with the default of -1 it is never
    /// lower and no alert appears; a value of 25 hits on 25 rolls out of 100.
    /// </summary>
    public float rareRate = -1;

    void Awake()
    {
        
    }

    public void LineInit()
    {
        text.text = "Lv." + level + "领域";
        boxCol = GetComponent<BoxCollider2D>();
        Image image = GetComponent<Image>();

        Vector2 areaSize = new Vector2(GetComponent<RectTransform>().sizeDelta.x, GetComponent<RectTransform>().sizeDelta.y);
        boxCol.size = areaSize;

        float rareTest = Random.Range(0, 100);
        if (rareTest < rareRate)
        {
            rareEffectImage.GetComponent<RectTransform>().sizeDelta = areaSize;
            rareEffectImage.gameObject.SetActive(true);

            // Int Random.Range gives 0 to 102, and Min folds 100, 101 and 102 into 100, so the
            // shown percentage never exceeds 100.
            int rareEnemyEff = Mathf.Min(100,Mathf.FloorToInt(Random.Range(0, 103)));//宝箱獲得率最大値を103に調整
            if(rareEnemyEff >= 30)
            {
                rareText.text = "超稀有警报发布中 " + rareEnemyEff+"%";
                rareText.gameObject.SetActive(true);
            }
            else
            {
                rareText.gameObject.SetActive(false);
            }

            
            float gekiRare = Random.Range(0, 100);
            // gekiRare is a whole number from 0 to 99, so the chance is (rareEnemyEff + 1) in 100:
            // 30 gives 31 percent, and 100 always succeeds.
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
    /// Turning the collider off for one frame and back on ends any current contact, so a hero
    /// already inside the zone gets a new OnTriggerEnter2D.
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
        if(col.tag == "Hero")
        {
            ChangeLevel();
        }
    }

    private void ChangeLevel()
    {
        // The warning opens only when the hero is below the zone level and outside the stage named
        // Tengoku; the data below is written either way.
        if(Hero.s_hero.status.level< level && SavableSingleton<SaveData>.Instance.heroSaveData.nowStageName != "Tengoku")
        {
            CommonCanvas.s_CommonCanvas.dangerPanel.gameObject.SetActive(true);
        }
        SavableSingleton<SaveData>.Instance.nowEnemyLevel = level;
        SavableSingleton<SaveData>.Instance.minSelectEnemyNum = minSelectNum;
        SavableSingleton<SaveData>.Instance.maxSelectEnemyNum = maxSelectNum;
        s_soubiSyurui = soubiSyurui;
        s_soubiNum = soubiNum;
        s_dropRate = dropRate;

        if (isGekirare)
        {
            BattlePanel.s_gekirareBool = true;
            BattlePanel.s_gekirareEnemyNumber = rareEnemyNum;
        }
        else
        {
            BattlePanel.s_gekirareBool = false;
        }

        Header.s_header.SetTekiseiLevelText(level);

        BeforeLevel = level;
    }
}
