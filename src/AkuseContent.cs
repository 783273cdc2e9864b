/*
 * Draws one row of the akuse list from the master table and the save data, and equips it into the
 * slot chosen in AkusePanel. SetAkuseContent must run first, because it stores the row index and
 * owned flag that SetCommon, PressSelfAkuse and UsingAkuse read later. A press on an unowned row
 * opens the buy panel with kind 2. A press on an owned row first releases the row recorded for the
 * current slot in AkusePanel.s_beforeAkuseContentList, then writes this row's index into that slot
 * of the hero save data, saves, and records this row there. SetAkuseText is static, so it builds
 * the status label without needing a row.
 */
using UnityEngine;
using UnityEngine.UI;

public class AkuseContent : MonoBehaviour
{
	[SerializeField] public Image thisImage;
	[SerializeField] public Button thisButton;

	// 装備画像
	[SerializeField] public Image akuseImage;
	// 星フレーム
	[SerializeField] public Image akuseFrame;
	// +数
	[SerializeField] public Text plusAmountText;

	// アウトライン
	[SerializeField] public Outline outLine;

	// 装備名前
	[SerializeField] public Text statusNameText;
	// ステータス
	[SerializeField] public Text amountText;
	// 値段
	[SerializeField] public Text valueText;
	// 番号
	[SerializeField] public Text noText;

	/// <summary>
	/// Index into both the akuse master table and akuseSaveDataList; it is set by SetAkuseContent
	/// and read by every press handler.
	/// </summary>
	private int listIndex;
	/// <summary>
	/// Owned flag copied from save data; SetCommon treats only the value 1 as owned.
	/// </summary>
	private int isGotNumber;


	void Start()
	{
	}

	void Update()
	{
	}


	public void SetAkuseContent(int index)
	{
		noText.text = "No." + index;

		listIndex = index;

		var akuseMaster = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[listIndex];
		akuseImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[akuseMaster.ImageNumber];

		var plusAmount = SavableSingleton<SaveData>.Instance.akuseSaveDataList[listIndex].plusAmount;
		isGotNumber = SavableSingleton<SaveData>.Instance.akuseSaveDataList[listIndex].getBoolInt;

		SetCommon(akuseMaster, plusAmount);
	}

	private void SetCommon(AkuseMaster akuseMaster, int plusAmount)
	{
		// The outline marks only the row equipped in the current slot; UsingAkuse turns it back on
		// after this reset.
		outLine.enabled = false;

		if (isGotNumber == 1)
		{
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

			statusNameText.text = akuseMaster.Name_ja;
			valueText.gameObject.SetActive(false);
			amountText.text = SetAkuseText(akuseMaster);
			thisImage.color = new Color32(255, 255, 255, 255);
			thisButton.interactable = true;
		}
		else
		{
			// 非追加soubipack対応
			if (akuseMaster.Value < 0)
			{
				// A negative price marks an entry that is neither owned nor for sale, so the row
				// is masked with the hatena sprite, darkened and its button disabled.
				statusNameText.text = "?????";
				plusAmountText.gameObject.SetActive(false);
				amountText.text = "?????";
				valueText.gameObject.SetActive(false);
				akuseImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
				thisImage.color = new Color32(40, 40, 40, 255);
				thisButton.interactable = false;
			}
			else
			{
				// Unowned but priced: the details and the price in G are shown, and the row is
				// greyed but stays clickable so that a press opens the buy panel.
				statusNameText.text = akuseMaster.Name_ja;
				plusAmountText.gameObject.SetActive(false);
				amountText.text = SetAkuseText(akuseMaster);
				valueText.gameObject.SetActive(true);
				valueText.text = akuseMaster.Value.ToString() + " G";
				thisImage.color = new Color32(100, 100, 100, 255);
				thisButton.interactable = true;
			}
		}
		// StarRate is 1-based: a StarRate of 3 picks starRateFrameList[2], so it must be at least
		// 1 and no larger than the list's count.
		akuseFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[akuseMaster.StarRate - 1];
	}



	public void PressSelfAkuse()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		// An unowned entry goes to the buy panel with kind number 2, where SoubiContent passes 0
		// and 1.
		if (SavableSingleton<SaveData>.Instance.akuseSaveDataList[listIndex].getBoolInt == 0)
		{
			CommonCanvas.s_CommonCanvas.soubiBuyPanel.Init(2, listIndex);
		}
		else
		{
			var boxNum = CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.akuseBoxNumber;
			// The static table holds one row per slot; releasing the previous one restores its
			// colour, outline and button before this row takes over.
			if (AkusePanel.s_beforeAkuseContentList[boxNum] != null)
			{
				AkusePanel.s_beforeAkuseContentList[boxNum].ResetSoubi();
			}

			UsingAkuse();
		}
	}

	public void OtherBoxAkuse()
	{
		// Locks a row worn in another slot. It is not recorded in s_beforeAkuseContentList, so
		// nothing resets it and it stays locked until the panel is rebuilt.
		thisButton.interactable = false;
		thisImage.color = new Color32(0, 255, 65, 255);
	}

	public void UsingAkuse()
	{
		thisImage.color = new Color32(0, 255, 65, 255);
		thisButton.interactable = false;
		outLine.enabled = true;

		// The slot index comes from AkusePanel.akuseBoxNumber, so AkusePanelInit must have set it,
		// and setAkuseNumberList must have an entry at that index.
		SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList[CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.akuseBoxNumber] = listIndex;
		SavableSingleton<SaveData>.Instance.Save();
		// Registers this row so that the next press in the same slot can reset it.
		AkusePanel.s_beforeAkuseContentList[CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.akusePanel.akuseBoxNumber] = this;
	}

	private void ResetSoubi()
	{
		outLine.enabled = false;
		thisImage.color = new Color32(255, 255, 255, 255);
		thisButton.interactable = true;
	}


	// あくせステータステキスト
	public static string SetAkuseText(AkuseMaster master)
	{
		// The label is built as prefix, amount, then suffix. SelectAkuse 0 picks one of five stats
		// by SelectStatus, 1 to 3 use fixed prefixes, and 4 uses a day suffix. For 0 to 3,
		// SelectAdd 0 gives a flat value and any other value appends %UP. Values that match no
		// branch leave the prefix and suffix empty.
		string stName = string.Empty;
		string rateText = string.Empty;

		if (master.SelectAkuse == 0)
		{
			if (master.SelectAdd == 0)
			{
				rateText = string.Empty;
			}
			else
			{
				rateText = "%UP";
			}

			if (master.SelectStatus == 0)
			{
				stName = "HP+";
			}
			else if (master.SelectStatus == 1)
			{
				stName = "ATK+";
			}
			else if (master.SelectStatus == 2)
			{
				stName = "DEF+";
			}
			else if (master.SelectStatus == 3)
			{
				stName = "SPD+";
			}
			else if (master.SelectStatus == 4)
			{
				stName = "LUCK+";
			}
		}
		if (master.SelectAkuse == 1)
		{
			if (master.SelectAdd == 0)
			{
				rateText = string.Empty;
			}
			else
			{
				rateText = "%UP";
			}

			stName = "ALL+";
		}
		if (master.SelectAkuse == 2)
		{
			if (master.SelectAdd == 0)
			{
				rateText = string.Empty;
			}
			else
			{
				rateText = "%UP";
			}

			stName = "EXP+";
		}
		if (master.SelectAkuse == 3)
		{
			if (master.SelectAdd == 0)
			{
				rateText = string.Empty;
			}
			else
			{
				rateText = "%UP";
			}

			stName = "G +";
		}
		if (master.SelectAkuse == 4)
		{
			stName = "寿命";

			rateText = "日UP";
		}

		// 表記上は0始まり、実際の値は1始まり
		var amount = master.Amount + master.Amount * (1 + SavableSingleton<SaveData>.Instance.akuseSaveDataList[master.SortIndex].plusAmount) / 10;
		// The amount is Amount plus Amount × (plusAmount + 1) / 10, with plusAmount read by
		// SortIndex rather than by row position. For example, Amount 10 with plusAmount 2 gives 10
		// + 30 / 10 = 13, and with plusAmount 0 it gives 11.
		return stName + amount.ToString() + rateText;
	}
}
