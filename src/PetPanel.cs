/*
 * Lists every pet for purchase and runs a two-step buy. Init hides the status panel and header and
 * rebuilds one row per master entry. A row press calls OpenKakuninPane with its index, and
 * DecideButton then spends the gold and sets the hero's pet. selectPetNumber carries the choice
 * between those two calls. SelfClose shows the status panel and header again and removes the rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetPanel : PanelParent
{
	[SerializeField] public Transform contentParent;
	[SerializeField] public PetContent content;

	// 最終確認
	[SerializeField] public GameObject kakuninPanel;


	[SerializeField] public Button buyButton;

	// 選択中の名前
	[SerializeField] public Text kakuninNameText;
	// 選択中の値段
	[SerializeField] public Text valueText;
	// 所持金
	[SerializeField] public Text haveGoldText;
	// 選択中の所持金
	[SerializeField] public Text goldText;


	private int count;

	[HideInInspector]
	public int selectPetNumber;

	public override void Init()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(false);
		Header.s_header.gameObject.SetActive(false);
		ChildDestroy();
		goldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";

		count = CommonCanvas.s_CommonCanvas.petMasterTable.All.Count;

		for (int i = 0; i < count; i++)
		{
			var go = Instantiate(content);
			go.transform.SetParent(contentParent);
			go.transform.localScale = Vector3.one;
			var petContent = go.GetComponent<PetContent>();
			petContent.SetPetContent(i);
		}
		SavableSingleton<SaveData>.Instance.Save();
		SetParentHeight();
		base.Init();
	}

	public void OpenKakuninPane(int selectNum)
	{
		haveGoldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";

		selectPetNumber = selectNum;
		int money = CommonCanvas.s_CommonCanvas.petMasterTable.All[selectPetNumber].Value;
		// Buying is allowed when gold exactly equals the price; for example, 500 gold and a 500 G
		// pet leave the button enabled.
		if (SavableSingleton<SaveData>.Instance.moneyData.gold < money)
		{
			buyButton.interactable = false;
		}
		else
		{
			buyButton.interactable = true;
		}
		valueText.text = "价格: " + money + " G";
		kakuninNameText.text = CommonCanvas.s_CommonCanvas.petMasterTable.All[selectPetNumber].Name_ja;
		kakuninPanel.SetActive(true);
	}

	public void DecideButton()
	{
		SoundManager.Instance.PlaySE(4);
		SavableSingleton<SaveData>.Instance.heroSaveData.petNumber = selectPetNumber;
		// Gold is reduced here without another comparison. This path is reached through the buy
		// button, which OpenKakuninPane enabled only when gold was at least the price.
		SavableSingleton<SaveData>.Instance.moneyData.gold -= CommonCanvas.s_CommonCanvas.petMasterTable.All[selectPetNumber].Value;
		SavableSingleton<SaveData>.Instance.Save();
		// Refreshes the status panel before SelfClose makes it visible again.
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.Init();
		kakuninPanel.SetActive(false);
		this.SelfClose();
	}

	public void CloseKakuninPanel()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.cancel9);
		kakuninNameText.text = string.Empty;
		kakuninPanel.SetActive(false);
	}


	private void SetParentHeight()
	{
		Vector2 cs_size = contentParent.GetComponent<RectTransform>().sizeDelta;
		if (count <= 6)
		{
			contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(cs_size.x, cs_size.y);
		}
		else
		{
			// Each row takes 90 units, plus 60 of margin: 7 rows give 690. With six or fewer rows
			// the current height is kept.
			contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(cs_size.x, 90 * count + 60);
		}
	}

	public override void SelfClose()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(true);
		Header.s_header.gameObject.SetActive(true);

		base.SelfClose();
		ChildDestroy();
	}

	private void ChildDestroy()
	{
		foreach (Transform n in contentParent.transform)
		{
			Destroy(n.gameObject);
		}
	}
}
