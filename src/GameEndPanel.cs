using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shown when the days run out; its button registers the hero and goes to heaven.
/// </summary>
public class GameEndPanel : PanelParent
{
	public Text resultText;

	public override void Init()
	{
		HeroSaveData h = SavableSingleton<SaveData>.Instance.heroSaveData;
		resultText.text = "寿命已尽，冒险结束了。\n到达等级: Lv." + h.saveLevel
			+ "\n战斗次数: " + h.battleCount
			+ "\n击败头目: " + h.bossCount
			+ "\n战败次数: " + h.loseCount;
		base.Init();
	}

	public void PressTengokuButton()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		// BattlePanel.Win already raised maxLevel, so equal means this round is the best.
		if (Hero.s_hero.status.level >= SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel)
		{
			TengokuCanvas.isNewLecord = true;
		}
		TekiTouroku.Touroku();
		CommonCanvas.isSomeThingPanelOpen = false;
		// Heaven is the saved floor from now on; TengokuCanvas.Start hides this panel.
		CommonCanvas.s_CommonCanvas.SetSceneData("Tengoku");
		SceneManager.LoadScene("Tengoku");
	}
}
