using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Point allocation: s_nokoriPoint is the pool left, s_usePoint the points placed but not yet
/// decided. Row i is statusList index i.
/// </summary>
public class StatusPanel : PanelParent
{
	public static int s_nokoriPoint, s_usePoint;

	public StatusPanelContent[] contentList;
	public Text furiwakeText;
	public Button decideButton;

	public override void Init()
	{
		s_nokoriPoint = SavableSingleton<SaveData>.Instance.heroSaveData.furiwakePoint;
		s_usePoint = 0;
		for (int i = 0; i < contentList.Length; i++)
		{
			contentList[i].Init(i);
		}
		SetFuriwakeText();
		CheckButtons();
		base.Init();
	}

	public void SetFuriwakeText()
	{
		furiwakeText.text = "剩余点数: " + s_nokoriPoint;
	}

	public void CheckButtons()
	{
		for (int i = 0; i < contentList.Length; i++)
		{
			contentList[i].CheckPlusButton();
		}
		decideButton.interactable = s_usePoint > 0;
	}

	public void PressDecideButton()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.decision2);
		HeroSaveData h = SavableSingleton<SaveData>.Instance.heroSaveData;
		for (int i = 0; i < contentList.Length; i++)
		{
			h.pointList[i] += contentList[i].nowPoint;
		}
		h.furiwakePoint = s_nokoriPoint;
		SavableSingleton<SaveData>.Instance.Save();
		Hero.s_hero.status.HeroStatusInit();

		s_usePoint = 0;
		for (int i = 0; i < contentList.Length; i++)
		{
			contentList[i].Init(i);
		}
		CheckButtons();
	}

	/// <summary>
	/// Opened from the menu, the menu stays open behind and clears the flag itself when it closes.
	/// </summary>
	public override void SelfClose()
	{
		base.SelfClose();
		if (!CommonCanvas.s_CommonCanvas.menuPanel.gameObject.activeSelf)
		{
			CommonCanvas.isSomeThingPanelOpen = false;
		}
	}
}
