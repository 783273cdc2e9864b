/*
 * An NPC that gates battles against other players. At max level 1000 or above, with taisen not yet
 * cleared, it opens the enemy hero panel if opponent data has arrived and otherwise shows a
 * connection message. Once cleared, it shows normal talk; below the level, it shows the level
 * requirement.
 */
using UnityEngine;

public class TaisenNPC : NPC
{
	string [] notLevelTextList;
	string [] notGetDataTextList = {
		"唔……现在无法对战。\n和冥界的信号不太好。\n过一会儿再来试试吧。",
	};
	const int TAISEN_LEVEL = 1000;
	TengokuCanvas tengokuCanvas;

	public override void Awake ()
	{
		base.Awake ();
		tengokuCanvas = FindObjectOfType<TengokuCanvas> ();

	}

	public override void HitedHero ()
	{
		if (SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel >= TAISEN_LEVEL) {

			//クリアしていない場合
			if (SavableSingleton<SaveData>.Instance.taisenBoolInt == 0) {
				// isGotDataBoolInt 1 means opponent data is available.
				if (TengokuCanvas.isGotDataBoolInt == 1) {
					tengokuCanvas.OpenEnemyHeroPanel ();
				} else {
					CommonCanvas.s_CommonCanvas.textPanel.ShowText (notGetDataTextList, null);
				}
			} else {
				//クリアした場合
				CommonCanvas.s_CommonCanvas.textPanel.ShowText (normalTalkList, null);
			}

		} else {
			// Rebuilt on each touch so the message embeds TAISEN_LEVEL.
			notLevelTextList = new string[] {
				"唔，你还不够成熟！\n需要<color=orange>等级" + TAISEN_LEVEL + "</color>以上可和其他玩家\n对战！",
			};

			CommonCanvas.s_CommonCanvas.textPanel.ShowText (notLevelTextList, null);
		}
	}

}
