/*
 * Draws one row of the buki or bougu list and equips it when pressed. SetBukiContent and
 * SetBouguContent fill the same row layout from different master tables and save lists, then
 * SetCommon picks the owned, hidden or for-sale look. Pressing an unowned row opens the buy panel
 * with kind 0 or 1. Pressing an owned row resets the row held in SoubiPanel's matching static
 * field, stores this index in the hero save data, saves, and records this row there. With one
 * static field per kind, a press keeps only one highlighted row per kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoubiContent : MonoBehaviour
{
	[SerializeField] public Image thisImage;
	[SerializeField] public Button thisButton;

	[SerializeField] public Outline thisOutLine;

	// 装備画像
	[SerializeField] public Image soubiImage;
	// フレーム
	[SerializeField] public Image soubiFrame;
	// 装備名前
	[SerializeField] public Text soubiName;
	// 追加文字
	[SerializeField] public Text plusAmountText;
	// ステータス
	[SerializeField] public Text statusText;
	// ステータス倍率
	[SerializeField] public Text statusRateText;
	// 番号
	[SerializeField] public Text noText;
	// 値段
	[SerializeField] public Text valueText;

	/// <summary>
	/// Set by SetBukiContent or SetBouguContent. Each press handler indexes its own save list with
	/// it, so a row must be filled by the setter that matches the handler wired to it.
	/// </summary>
	private int listIndex;
	private int isGotNumber;


	void Start()
	{
	}

	void Update()
	{
	}


	public void SetBukiContent(int index)
	{
		listIndex = index;

		var soubiMaster = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[listIndex];
		soubiImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[soubiMaster.ImageNumber];

		var plusAmount = SavableSingleton<SaveData>.Instance.bukiSaveDataList[listIndex].plusAmount;
		isGotNumber = SavableSingleton<SaveData>.Instance.bukiSaveDataList[listIndex].getBoolInt;

		// Stats grow by a tenth per plusAmount: Status 50 with plusAmount 3 shows 50 + 3 × 50 / 10
		// = 65. StatusRate follows the same rule.
		statusText.text = (soubiMaster.Status + SavableSingleton<SaveData>.Instance.bukiSaveDataList[listIndex].plusAmount * soubiMaster.Status / 10).ToString();
		statusRateText.text = (soubiMaster.StatusRate + SavableSingleton<SaveData>.Instance.bukiSaveDataList[listIndex].plusAmount * soubiMaster.StatusRate / 10).ToString() + " %";

		SetCommon(soubiMaster, plusAmount);
	}

	private void SetCommon(SoubiMaster soubiMaster, int plusAmount)
	{
		// Only the value 1 counts as owned. The outline is not changed here; it is cleared only
		// through ResetSoubi.
		if (isGotNumber == 1)
		{
			soubiName.text = soubiMaster.Name_ja;
			if (plusAmount != 0)
			{
				plusAmountText.gameObject.SetActive(true);
				plusAmountText.text = "+" + plusAmount;
			}
			else
			{
				plusAmountText.gameObject.SetActive(false);
				plusAmountText.text = string.Empty;
			}

			valueText.gameObject.SetActive(false);
			thisImage.color = new Color32(255, 255, 255, 255);
			thisButton.interactable = true;
		}
		else
		{
			// 非追加soubipack対応
			if (soubiMaster.Value < 0)
			{
				// Negative price means unowned and not for sale, so every field is masked and the
				// button is disabled.
				soubiName.text = "???????";
				plusAmountText.gameObject.SetActive(false);
				statusText.text = "?????";
				statusRateText.text = "?????";
				valueText.gameObject.SetActive(false);
				soubiImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
				thisImage.color = new Color32(70, 70, 70, 255);
				thisButton.interactable = false;
			}
			else
			{
				// For sale: the stats computed by the caller stay visible, the price is shown, and
				// the button stays enabled so a press opens the buy panel.
				soubiName.text = soubiMaster.Name_ja;
				plusAmountText.gameObject.SetActive(false);
				plusAmountText.text = string.Empty;
				valueText.gameObject.SetActive(true);
				valueText.text = soubiMaster.Value.ToString() + " G";
				thisImage.color = new Color32(200, 200, 200, 255);
				thisButton.interactable = true;
			}
		}
		// StarRate is 1-based: StarRate 1 uses the first frame, so values below 1 or beyond the
		// list's count are out of range.
		soubiFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[soubiMaster.StarRate - 1];
		noText.text = "No." + listIndex;
	}

	public void SetBouguContent(int index)
	{
		listIndex = index;

		var soubiMaster = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[listIndex];
		soubiImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[soubiMaster.ImageNumber];

		var plusAmount = SavableSingleton<SaveData>.Instance.bouguSaveDataList[listIndex].plusAmount;
		isGotNumber = SavableSingleton<SaveData>.Instance.bouguSaveDataList[listIndex].getBoolInt;

		statusText.text = (soubiMaster.Status + SavableSingleton<SaveData>.Instance.bouguSaveDataList[listIndex].plusAmount * soubiMaster.Status / 10).ToString();
		statusRateText.text = (soubiMaster.StatusRate + SavableSingleton<SaveData>.Instance.bouguSaveDataList[listIndex].plusAmount * soubiMaster.StatusRate / 10).ToString() + " %";

		SetCommon(soubiMaster, plusAmount);
	}

	// 武器系は一つのみの装備なので装備可能になればあかくなる
	public void PressSelfBuki()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		// Kind 0 is passed for this list; PressSelfBougu passes 1.
		if (SavableSingleton<SaveData>.Instance.bukiSaveDataList[listIndex].getBoolInt == 0)
		{
			CommonCanvas.s_CommonCanvas.soubiBuyPanel.Init(0, listIndex);
		}
		else
		{
			if (SoubiPanel.s_beforeBukiContent != null)
			{
				// Releases the previously equipped row so that only this row keeps the outline and
				// the disabled button.
				SoubiPanel.s_beforeBukiContent.ResetSoubi();
			}
			UsingBuki();
		}
	}

	public void PressSelfBougu()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		if (SavableSingleton<SaveData>.Instance.bouguSaveDataList[listIndex].getBoolInt == 0)
		{
			CommonCanvas.s_CommonCanvas.soubiBuyPanel.Init(1, listIndex);
		}
		else
		{
			if (SoubiPanel.s_beforeBouguContent != null)
			{
				SoubiPanel.s_beforeBouguContent.ResetSoubi();
			}
			UsingBougu();
		}
	}

	private void UsingBuki()
	{
		// Disabling the button stops the equipped row from being pressed again until ResetSoubi
		// re-enables it.
		thisImage.color = new Color32(255, 230, 255, 255);
		thisButton.interactable = false;

		SavableSingleton<SaveData>.Instance.heroSaveData.buki_number = listIndex;
		SavableSingleton<SaveData>.Instance.Save();
		// The field is static, so it outlives a reopening of the panel, and it names the row that
		// the next equip resets.
		SoubiPanel.s_beforeBukiContent = this;
		thisOutLine.enabled = true;
	}

	private void UsingBougu()
	{
		thisImage.color = new Color32(255, 230, 255, 255);
		thisButton.interactable = false;

		SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number = listIndex;
		SavableSingleton<SaveData>.Instance.Save();
		SoubiPanel.s_beforeBouguContent = this;
		thisOutLine.enabled = true;
	}

	private void ResetSoubi()
	{
		thisOutLine.enabled = false;
		thisImage.color = new Color32(255, 255, 255, 255);
		thisButton.interactable = true;
	}
}
