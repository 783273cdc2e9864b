/*
 * Rebuilds the akuse list for one equipment slot each time it opens and marks which rows are
 * already worn. AkusePanelInit hides the status panel and header, replaces all rows, and
 * reallocates the static slot table that AkuseContent uses to find the previously equipped row. It
 * then sizes the scroll content to the row count. SelfClose restores the header, refreshes the
 * akuse ability and status panel, and removes the rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class AkusePanel : PanelParent
{
	[SerializeField] public Transform contentParent;
	[SerializeField] public AkuseContent content;

	// 銅貨
	[SerializeField] public Text goldText;

	/// <summary>
	/// Row count from the last open, used by SetParentHeight.
	/// </summary>
	private int count;

	[HideInInspector]
	public int akuseBoxNumber;

	/// <summary>
	/// Five entries, one per slot, reallocated on every open, so slot numbers above 4 fall outside
	/// it.
	/// </summary>
	public static AkuseContent[] s_beforeAkuseContentList;

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Opens the list for accessory slot boxNumber; rows are recreated and the equipped table reset on
	/// each open.
	/// </summary>
	public void AkusePanelInit(int boxNumber)
	{
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.gameObject.SetActive(false);
		Header.s_header.gameObject.SetActive(false);
		ChildDestroy();
		goldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + " G";

		s_beforeAkuseContentList = new AkuseContent[5];
		akuseBoxNumber = boxNumber;
		count = CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count;

		for (int i = 0; i < count; i++)
		{
			var go = Instantiate(content);
			go.transform.SetParent(contentParent);
			go.transform.localScale = Vector3.one;
			var row = go.GetComponent<AkuseContent>();
			row.SetAkuseContent(i);

			// Rows equipped in this slot get back their highlight and static entry; rows worn in
			// other slots are locked.
			for (int j = 0; j < SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList.Length; j++)
			{
				if (i == SavableSingleton<SaveData>.Instance.heroSaveData.setAkuseNumberList[j])
				{
					if (j == akuseBoxNumber)
					{
						row.UsingAkuse();
					}
					else
					{
						row.OtherBoxAkuse();
					}
				}
			}
		}
		SavableSingleton<SaveData>.Instance.Save();
		SetParentHeight();
		base.Init();
	}

	private void SetParentHeight()
	{
		Vector2 cs_size = contentParent.GetComponent<RectTransform>().sizeDelta;
		if (count <= 9)
		{
			contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(cs_size.x, cs_size.y);
		}
		else
		{
			// Rows sit three per line at 130 units each, plus 60 of margin: 10 rows give 130 × (10
			// / 3 + 1) + 60 = 580. With nine or fewer rows the current size is kept.
			contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(cs_size.x, 130 * (count / 3 + 1) + 60);
		}
	}

	public override void SelfClose()
	{
		Header.s_header.gameObject.SetActive(true);
		// The ability and the status panel are refreshed from the slots saved during this visit
		// before the panel closes.
		CommonCanvas.s_CommonCanvas.akuseAbility.SetAkuseAbility();
		CommonCanvas.s_CommonCanvas.menuPanel.soubiStatusPanel.Init();
		base.SelfClose();
		ChildDestroy();
	}

	private void ChildDestroy()
	{
		foreach (Transform child in contentParent.transform)
		{
			Destroy(child.gameObject);
		}
	}
}
