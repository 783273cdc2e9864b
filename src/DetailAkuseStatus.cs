/*
 * Fills one accessory slot's view from the save and the master tables. An empty slot shows the
 * question sprite, the lowest star frame and the not-equipped label with no plus or stat text. A
 * set slot shows its image, its star frame, its name, its plus amount and its stat text. The slot
 * number is kept for PressButton.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the five accessory slots on the equipment overview; pressing it opens the list for
/// that slot.
/// </summary>
public class DetailAkuseStatus : MonoBehaviour
{
	public Image akuseImage;
	public Image akuseFrame;
	public Text akuseNameText;
	public Text plusAmountText;
	public Text statusText;

	private int slot;

	public void SetAkuseStatus(int slot)
	{
		this.slot = slot;
		// setAkuseNumberList has five entries in a new save, so slot must be 0..4.
		int akuseNumber = SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList[slot];

		// -1 is an empty slot.
		if (akuseNumber == -1)
		{
			akuseImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
			akuseFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[0];
			akuseNameText.text = "未装备";
			plusAmountText.text = string.Empty;
			statusText.text = string.Empty;
			return;
		}

		AkuseMaster am = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[akuseNumber];
		akuseImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[am.ImageNumber];
		akuseFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[am.StarRate - 1];
		akuseNameText.text = am.Name_ja;
		int plusA = SavableSingleton<SaveData>.Instance.akuseSaveDataList[akuseNumber].plusAmount;
		// A plus amount of 0 shows nothing; a plus amount of 3 shows "+3".
		plusAmountText.text = plusA != 0 ? "+" + plusA : string.Empty;
		statusText.text = AkuseContent.SetAkuseText(am);
	}

	public void PressButton()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.AkusePanelInit(slot);
	}
}
