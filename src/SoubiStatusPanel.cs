/*
 * Builds and opens the hero status overview. Init refreshes both equipment widgets and every akuse
 * entry, then shows the chosen girl and pet or a pet-purchase prompt. It recomputes the hero's
 * status, refreshes the header and copies each status value into its text. Only then does it show
 * itself and hide the menu panel. SelfClose brings the menu panel back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoubiStatusPanel : PanelParent
{
    public SoubiPanel bukiPanel;
    public SoubiPanel bouguPanel;
    public AkusePanel akusePanel;

    /// <summary>
    /// Both fields hold DetailSoubiStatus widgets; Init fills the first with buki data and the
    /// second with bougu data.
    /// </summary>
    public DetailSoubiStatus bukiButton;
    public DetailSoubiStatus bouguButton;
    /// <summary>
    /// Each entry receives its own array index as the slot number passed to SetAkuseStatus.
    /// </summary>
    public DetailAkuseStatus[] akuseList;

    /// <summary>
    /// Element i shows statusList[i], so this array may be no longer than statusList.
    /// </summary>
    public Text[] totalStatusTextList;

    public Image girlImage;
    public Text girlNameText;
    public Text girlDiscText;

    public Button petButton;
    public Image petImage;
    public Text petNameText;
    public Text petDiscText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void Init()
    {
        bukiButton.SetBukiStatus();
        bouguButton.SetBouguStatus();

        for (int i = 0; i < akuseList.Length; i++)
        {
            akuseList[i].SetAkuseStatus(i);
        }

        int girlNumber = SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber;

        // A negative girlNumber means none is chosen; the block is then skipped and the girl
        // widgets keep their current state.
        if (girlNumber >= 0)
        {
            GirlMaster gm = CommonCanvas.s_CommonCanvas.girlMasterTable.All[girlNumber];
            girlImage.gameObject.SetActive(true);
            // The image always comes from the first entry of nowGirlImageList, not from girlNumber.
            girlImage.sprite = CommonCanvas.s_CommonCanvas.nowGirlImageList[0];
            girlNameText.text = gm.Name_ja;
            girlDiscText.text = GirlContent.SetStatusText(gm);
        }

        int petNumber = SavableSingleton<SaveData>.Instance.heroSaveData.petNumber;

        // With a pet chosen, the pet button is disabled. With none, it stays usable and the text
        // offers buying one.
        if (petNumber >= 0)
        {
            petButton.interactable = false;
            PetMaster pm = CommonCanvas.s_CommonCanvas.petMasterTable.All[petNumber];
            petImage.gameObject.SetActive(true);
            // The sprite is loaded from a Resources path built as "Pet/" + ImageString + "/wait".
            petImage.sprite = Resources.Load<Sprite>("Pet/" + pm.ImageString + "/wait");
            petNameText.text = pm.Name_ja;
            petDiscText.text = "ATK: " + pm.RateAtk + "%  SPD: " + pm.Speed + "s";
        }
        else
        {
            petButton.interactable = true;
            petImage.gameObject.SetActive(false);
            petNameText.text = "未选择";
            petDiscText.text = "可以购买宠物。";
        }

        // This must run before the loop below so the totals reflect the equipment just shown.
        Hero.s_hero.status.HeroStatusInit();

        Header.s_header.SetMoneyText();
        Header.s_header.SetEndCountText();

        for (int i = 0; i < totalStatusTextList.Length; i++)
        {
            totalStatusTextList[i].text = Hero.s_hero.status.statusList[i].ToString();
        }

        gameObject.SetActive(true);
        CommonCanvas.isSomeThingPanelOpen = true;
        CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive(false);
    }

    public override void SelfClose()
    {
        base.SelfClose();
        // Restores the menu panel that Init hid.
        CommonCanvas.s_CommonCanvas.menuPanel.gameObject.SetActive(true);
    }

    public void OpenBukiPanel()
    {
        bukiPanel.BukiInit();
    }

    public void OpenBouguPanel()
    {
        bouguPanel.BouguInit();
    }

    public void OpenPetPanel()
    {
        CommonCanvas.s_CommonCanvas.OpenPetPanel();
    }
}
