/*
 * Gates one button on the saved max level, passes the shop button's object to IPCheck.CheckIP, and
 * opens the status and soubi status panels with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : PanelParent
{
	public StatusPanel statusPanel;
	public SoubiStatusPanel soubiStatusPanel;

	// 異世界生活ボタン
	public Button isekaiButton;
	// ショップボタン
	public Button shopButton;

	// 限界突破テキスト
	public Text limitText;

	public override void Init()
	{
		// At a maxLevel of 300 or more, isekaiButton becomes usable and the limit text hides;
		// below 300 the button is disabled and the text shows.
		if (SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel >= 300)
		{
			isekaiButton.interactable = true;
			limitText.gameObject.SetActive(false);
		}
		else
		{
			isekaiButton.interactable = false;
			limitText.gameObject.SetActive(true);
		}
		IPCheck.CheckIP(shopButton.gameObject);
		base.Init();
	}

	public override void SelfClose()
	{
		base.SelfClose();
		// Clears the shared open-panel flag after the base close has run.
		CommonCanvas.isSomeThingPanelOpen = false;
	}

	public void OpenStatusPanel()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		statusPanel.Init();
	}
	public void OpenSoubiStatusPanel()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		soubiStatusPanel.Init();
	}
}
