/*
 * Fills one row of the list of registered heroes held in TengokuCanvas.dList, and starts a battle
 * against that hero when the row is pressed. Init stores the list index and copies the hero's
 * name, level, line, picture, equipment images, star-rate frames and plus amounts into the UI.
 * PressButton later uses that stored index, so Init must run first and dList must still hold the
 * same entries. An equipment picture is shown only when the player's own save entry for that item
 * number has a nonzero getBoolInt; otherwise a placeholder sprite is shown, but the star-rate
 * frame is set either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHeroContent : MonoBehaviour
{
    public Text heroNameText;
    public Text levelText;
    public Text serihuText;
    public Text costText;
    public Text bukiPlusAmountText;
    public Text bouguPlusAmountText;

    public Image heroImage;
    public Image bukiImage;
    public Image bouguImage;
    public Image bukiFrame;
    public Image bouguFrame;

    /// <summary>
    /// Index into TengokuCanvas.dList, set by Init and read again by PressButton.
    /// </summary>
    int indexNumber;

    /// <summary>
    /// 天国を開いた自分リストを表示する処理
    /// </summary>
    /// <param name="indexNum"></param>
    public void Init(int indexNum)
    {

        indexNumber = indexNum;

        // indexNum must be within the range of dList, which is filled elsewhere.
        TourokuHeroData data = TengokuCanvas.dList[indexNum];

        heroNameText.text = data.heroName;
        levelText.text ="Lv." + data.level;
        serihuText.text = data.serihu;
        // The path is built from girlNumber, so girlNumber 3 loads "Hero/3" from Resources; if
        // that asset is missing, the image gets a null sprite.
        heroImage.sprite = Resources.Load<Sprite>("Hero/" + data.girlNumber);

        //武器装備済
        if (SavableSingleton<SaveData>.Instance.bukiSaveDataList[data.bukiNumber].getBoolInt != 0)
        {
            // The check above reads the local player's save list at the enemy's bukiNumber, so the
            // real picture appears only for weapons this player has also obtained.
            int imageNumber = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[data.bukiNumber].ImageNumber;
            bukiImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[imageNumber];
            // StarRate counts from 1 while the frame list counts from 0, so StarRate 1 uses
            // starRateFrameList[0].
            bukiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[CommonCanvas.s_CommonCanvas.bukiMasterTable.All[data.bukiNumber].StarRate - 1];
        }
        else
        {
            // The frame is still set in this branch, so the rarity stays visible even when the
            // item picture is hidden.
            bukiImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
            bukiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[CommonCanvas.s_CommonCanvas.bukiMasterTable.All[data.bukiNumber].StarRate - 1];
        }

        //防具装備済
        if (SavableSingleton<SaveData>.Instance.bouguSaveDataList[data.bouguNumber].getBoolInt != 0)
        {
            // Armor follows the same rule as the weapon, using bouguSaveDataList and
            // bouguMasterTable.
            int imageNumber = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[data.bouguNumber].ImageNumber;
            bouguImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[imageNumber];
            bouguFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[CommonCanvas.s_CommonCanvas.bouguMasterTable.All[data.bouguNumber].StarRate - 1];
        }
        else
        {
            bouguImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
            bouguFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[CommonCanvas.s_CommonCanvas.bouguMasterTable.All[data.bouguNumber].StarRate - 1];
        }

        //武器プラス表示
        if (data.bukiPlusAmount > 0)
        {
            // Only positive amounts are shown, so 2 becomes "+2"; zero or a negative value clears
            // the text.
            bukiPlusAmountText.text = "+" + data.bukiPlusAmount;
        }
        else
        {
            bukiPlusAmountText.text = string.Empty;
        }

        //防具プラス表示
        if (data.bouguPlusAmount > 0)
        {
            bouguPlusAmountText.text = "+" + data.bouguPlusAmount;
        }
        else
        {
            bouguPlusAmountText.text = string.Empty;
        }

        //これだけは0円もありえるので0Gを表示する
        costText.text = data.gold + "G";
    }

    /// <summary>
    /// 評価されたランキング対戦
    /// </summary>
    public void PressButton()
    {
        // The panel is hidden directly instead of through SelfClose, and the next line sets
        // isSomeThingPanelOpen to true rather than false.
        FindObjectOfType<EnemyHeroPanel>().gameObject.SetActive(false);
        CommonCanvas.isSomeThingPanelOpen = true;

        // Passes the same dList entry that Init displayed.
        FadeCanvas.s_FadeCanvas.FadeTaisenBattle(TengokuCanvas.dList[indexNumber]);
    }

}
