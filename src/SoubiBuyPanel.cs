/*
 * Shows the chosen item's name and price from its master row next to the current gold, and enables
 * buying only when the gold covers the price. Buying takes the price, marks the row owned and
 * saves. It then rebuilds the matching list in the equipment menu and the header gold before
 * hiding.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buy confirmation for an unowned item; syurui is 0 buki, 1 bougu, 2 akuse. It opens over the
/// item list, which keeps the open flag, so closing only hides it.
/// </summary>
public class SoubiBuyPanel : PanelParent
{
	public Text nameText;
	public Text valueText;
	public Text goldText;
	public Button buyButton;

	private int syurui;
	private int index;
	private int value;

	public void Init(int syurui, int index)
	{
		this.syurui = syurui;
		this.index = index;
		if (syurui == 0)
		{
			nameText.text = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[index].Name_ja;
			value = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[index].Value;
		}
		else if (syurui == 1)
		{
			nameText.text = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[index].Name_ja;
			value = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[index].Value;
		}
		else
		{
			nameText.text = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[index].Name_ja;
			value = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[index].Value;
		}
		long gold = SavableSingleton<SaveData>.Instance.moneyData.gold;
		valueText.text = "价格: " + value + " G";
		goldText.text = "GOLD: " + gold + " G";
		// Equal gold is enough: 500 gold buys a 500 G item and leaves 0.
		buyButton.interactable = gold >= value;
		base.Init();
	}

	public void PressBuyButton()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.decision2);
		SaveData save = SavableSingleton<SaveData>.Instance;
		// The gold is taken before the save, so the purchase and its cost are stored together.
		save.moneyData.gold -= value;
		(syurui == 0 ? save.bukiSaveDataList : syurui == 1 ? save.bouguSaveDataList : save.akuseSaveDataList)[index].getBoolInt = 1;
		save.Save();

		SoubiStatusPanel ssp = CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel;
		if (syurui == 0)
		{
			ssp.bukiPanel.BukiInit();
		}
		else if (syurui == 1)
		{
			ssp.bouguPanel.BouguInit();
		}
		else
		{
			// The accessory list is rebuilt for the slot it was opened for, which it keeps in
			// akuseBoxNumber.
			ssp.akusePanel.AkusePanelInit(ssp.akusePanel.akuseBoxNumber);
		}
		Header.s_header.SetMoneyText();
		SelfClose();
	}
}
