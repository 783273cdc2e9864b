/*
 * Fills one equipment detail widget for the hero's equipped buki or bougu. Each setter reads the
 * equipped index from the save data and uses that one number twice: to pick the master entry from
 * the matching table and to read the upgrade level from the parallel save list. It then writes the
 * frame, image, name, upgrade label and up to two stat lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailSoubiStatus : MonoBehaviour
{
    public Image soubiImage;
    public Image soubiFrame;
    public Text soubiNameText;
    public Text plusAmountText;
    public Text statusText1;
    public Text statusText2;

    public void SetBukiStatus()
    {
        int bukiNumber = SavableSingleton<SaveData>.Instance.heroSaveData.buki_number;

        SoubiMaster sm = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[bukiNumber];

        // StarRate counts from 1, so a StarRate of 1 selects the first frame and a StarRate of 0
        // would fall outside the list.
        soubiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sm.StarRate - 1];
        soubiImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[sm.ImageNumber];
        soubiNameText.text = sm.Name_ja;

        int plusA = SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiNumber].plusAmount;

        plusAmountText.text = "+" + plusA;

        // An upgrade level of zero leaves the label blank instead of showing "+0".
        if (plusA != 0)
        {
            plusAmountText.text = "+" + plusA;
        }
        else
        {
            plusAmountText.text = string.Empty;
        }
 
        // The product is taken before the integer division, so each upgrade adds about a tenth of
        // the base and drops the fraction. For example, Status 25 at plusAmount 3 gives 25 + 75/10
        // = 25 + 7 = 32.
        statusText1.text = "ATK + "
            + (sm.Status + SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiNumber].plusAmount * sm.Status / 10).ToString();

        // A zero StatusRate hides the second stat line entirely.
        if (sm.StatusRate != 0)
        {
            statusText2.text = "RATE x " + (sm.StatusRate + SavableSingleton<SaveData>.Instance.bukiSaveDataList[bukiNumber].plusAmount * sm.StatusRate / 10).ToString() + " %";
        }
        else
        {
            statusText2.text = string.Empty;
        }
    }

    public void SetBouguStatus()
    {
        int bouguNumber = SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number;

        SoubiMaster sm = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[bouguNumber];

        // Bougu follows the same rules as buki but reads its own master table, image list and save
        // list with the same index.
        soubiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[sm.StarRate - 1];
        soubiImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[sm.ImageNumber];
        soubiNameText.text = sm.Name_ja;

        int plusA = SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguNumber].plusAmount;

        plusAmountText.text = "+" + plusA;

        if (plusA != 0)
        {
            plusAmountText.text = "+" + plusA;
        }
        else
        {
            plusAmountText.text = string.Empty;
        }

        // Uses the same scaling formula as ATK; for example, Status 10 at plusAmount 4 gives 10 +
        // 40/10 = 14.
        statusText1.text = "DEF + "
            + (sm.Status + SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguNumber].plusAmount * sm.Status / 10).ToString();

        if (sm.StatusRate != 0)
        {
            statusText2.text = "RATE x " + 
                (sm.StatusRate + SavableSingleton<SaveData>.Instance.bouguSaveDataList[bouguNumber].plusAmount * sm.StatusRate / 10).ToString() + " %";
        }
        else
        {
            statusText2.text = string.Empty;
        }
    }
}
