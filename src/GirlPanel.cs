using UnityEngine;

/// <summary>
/// Hero choice in heaven; choosing a hero starts the new round.
/// </summary>
public class GirlPanel : PanelParent
{
	public Transform contentParent;
	public GirlContent content;

	public override void Init()
	{
		ChildDestroy();
		for (int i = 0; i < CommonCanvas.s_CommonCanvas.girlMasterTable.All.Count; i++)
		{
			if (SavableSingleton<SaveData>.Instance.girlSaveDataList[i].getBoolInt != 0)
			{
				var go = Instantiate(content);
				go.transform.SetParent(contentParent);
				go.transform.localScale = Vector3.one;
				go.Init(i);
			}
		}
		base.Init();
	}

	public void SelectGirl(int girlNumber)
	{
		SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber = girlNumber;
		CommonCanvas.s_CommonCanvas.nowGirlImageList = Resources.LoadAll<Sprite>("Hero/" + girlNumber);
		Hero.s_hero.touchPoint.SetHeroImage();
		SelfClose();
		// Saves the choice with the reset and loads Game1.
		TengokuCanvas.DeleteSaveData();
	}

	public override void SelfClose()
	{
		base.SelfClose();
		CommonCanvas.isSomeThingPanelOpen = false;
	}

	private void ChildDestroy()
	{
		foreach (Transform child in contentParent.transform)
		{
			Destroy(child.gameObject);
		}
	}
}
