/*
 * An NPC that grants a selectable hero once. Init loads its sprites from the Hero folder and
 * decides visibility from the end count and ownership. It returns 1 when the hero is already
 * owned, so callers can total owned heroes. The first touch records ownership, saves, shows a
 * message and increments the header's character counter.
 */
using UnityEngine;

public class GirlNPC : NPC
{
	public GameObject checkImageObject;

	[SerializeField]
	int minAppearNum;
	[SerializeField]
	int maxAppearNum;

	[SerializeField]
	int getGirlNumber;

	[Multiline]
	[SerializeField] public string [] girlTalkList;


	public int Init ()
	{
		int exCount = 0;

		//画像アドレス変更
		imagePassName = "Hero/";

		// imagePassName must be set before base.Awake, because Awake loads sprites from that path.
		base.Awake ();

		int endCount = CommonCanvas.s_CommonCanvas.CalcEndCount ();

		boolInt = SavableSingleton<SaveData>.Instance.girlSaveDataList [getGirlNumber].getBoolInt;
		if (boolInt != 0) {
			exCount++;
		}

		//エンドカウントにあった勇者を表示する
		if (endCount >= minAppearNum && endCount <= maxAppearNum) {
			gameObject.SetActive (true);
			if (boolInt == 0) {
				gameObject.SetActive (true);
				checkImageObject.SetActive (true);
			} else {
				gameObject.SetActive (false);
				checkImageObject.SetActive (false);
			}
		} else {
			gameObject.SetActive (false);
		}

		return exCount;
	}

	public override void HitedHero ()
	{
		// boolInt guards the reward so that later touches only show normal talk.
		if (boolInt == 0) {
			boolInt = 1;
			checkImageObject.SetActive (false);
			SavableSingleton<SaveData>.Instance.girlSaveDataList [getGirlNumber].getBoolInt = 1;
			SavableSingleton<SaveData>.Instance.Save ();

			string dispText = "＜获得新勇者＞\n" + "<color=orange>" + CommonCanvas.s_CommonCanvas.girlMasterTable.All [getGirlNumber].Name_ja + "</color>" + "下次开始可以选择！";

			CommonCanvas.s_CommonCanvas.textPanel.ShowText (girlTalkList, dispText);

			Header.s_header.getCharaCount++;
			Header.s_header.newCharacterText.text = Header.s_header.getCharaCount + "/" + Header.s_header.allCharaCount;
		} else {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText (normalTalkList, null);
		}
	}
}
