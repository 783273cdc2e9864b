/*
 * Shows either the buki or the bougu list in one scroll area and marks the hero's equipped entry.
 * On its first call, each Init collects rows from the existing children of contentParent, keeping
 * as many as the master table has entries and destroying the rest; later calls only refill them.
 * Both lists are taken from the same children, so both views reuse the same row objects. The
 * static fields hold the currently equipped row of each kind for SoubiContent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoubiPanel : PanelParent
{
	[SerializeField] public Transform contentParent;
	[SerializeField] public SoubiContent content;

	// 銅貨
	[SerializeField] public Text goldText;

	private int count;

	public static SoubiContent s_beforeBukiContent;
	public static SoubiContent s_beforeBouguContent;

	/// <summary>
	/// Built on the first BukiInit and reused afterwards. No rows are ever added, so its length is
	/// the smaller of the child count and the master count.
	/// </summary>
	private List<SoubiContent> bukiList;
	private List<SoubiContent> bouguList;

	void Start()
	{
	}

	void Update()
	{
	}

	public void BukiInit()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(false);
		Header.s_header.gameObject.SetActive(false);
		if (bukiList == null)
		{
			var index = 0;
			bukiList = new List<SoubiContent>();

			foreach (Transform child in contentParent.transform)
			{
				if (index < CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count)
				{
					bukiList.Add(child.GetComponent<SoubiContent>());
				}
				else
				{
					Destroy(child.gameObject);
				}
				index++;
			}
		}

		for (int i = 0; i < bukiList.Count; i++)
		{
			bukiList[i].SetBukiContent(i);

			// Pressing the equipped row again restores its highlight through the normal equip
			// path, which plays the click sound and saves. If that entry's owned flag is 0, the
			// buy panel opens instead.
			if (i == SavableSingleton<SaveData>.Instance.heroSaveData.buki_number)
			{
				bukiList[i].PressSelfBuki();
			}
		}
		goldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
		SavableSingleton<SaveData>.Instance.Save();
		// The height is based on the master count, not on the list length.
		count = CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count;
		SetParentHeight();
		base.Init();
	}

	public void BouguInit()
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(false);
		Header.s_header.gameObject.SetActive(false);
		if (bouguList == null)
		{
			var index = 0;
			bouguList = new List<SoubiContent>();

			foreach (Transform child in contentParent.transform)
			{
				if (index < CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count)
				{
					bouguList.Add(child.GetComponent<SoubiContent>());
				}
				else
				{
					Destroy(child.gameObject);
				}
				index++;
			}
		}

		for (int i = 0; i < bouguList.Count; i++)
		{
			bouguList[i].SetBouguContent(i);

			if (i == SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number)
			{
				bouguList[i].PressSelfBougu();
			}
		}
		goldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";
		SavableSingleton<SaveData>.Instance.Save();
		count = CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count;
		SetParentHeight();
		base.Init();
	}

	private void SetParentHeight()
	{
		Vector2 cs_size = contentParent.GetComponent<RectTransform>().sizeDelta;
		if (count <= 7)
		{
			contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(cs_size.x, cs_size.y);
		}
		else
		{
			// Each row takes 90 units, plus 60 of margin: 8 rows give 780. With seven or fewer
			// rows the current height is kept.
			contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(cs_size.x, 90 * count + 60);
		}
	}

	public override void SelfClose()
	{
		Header.s_header.gameObject.SetActive(true);
		// The status panel is rebuilt to show the equipment chosen here.
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.Init();
		base.SelfClose();
	}
}
