/*
 * A one-time lifespan reward. Start shows the NPC only while its entry in plusEndCountList is 0.
 * The first touch sets that entry, raises plusEndCount, saves, shows the reward text and refreshes
 * the header. Later touches show normal talk.
 */
using UnityEngine;

public class YomeiNPC : NPC
{
	[SerializeField]
	int indexNumber;
	[Multiline]
	[SerializeField]
	public string[] getTalkList;

	[SerializeField]
	float syutugenRate = 100.0f;


	// Use this for initialization
	void Start ()
	{
		if (SavableSingleton<SaveData>.Instance.plusEndCountList [indexNumber] == 0) {
			gameObject.SetActive (true);
			boolInt = 0;
		} else {
			gameObject.SetActive (false);
			boolInt = 1;
		}
	}

	public override void HitedHero ()
	{
		if (boolInt == 0) {
			boolInt = 1;
			SavableSingleton<SaveData>.Instance.plusEndCountList [indexNumber] = 1;
			SavableSingleton<SaveData>.Instance.plusEndCount++;
			SavableSingleton<SaveData>.Instance.Save ();
			string dispText = "＜获得寿命＞\n" + "<color=orange></color>" + "永久寿命增加了1天。";
			// An empty talk list is passed as null, the value the other callers use for no text.
			if (getTalkList.Length <= 0) {
				getTalkList = null;
			}
			CommonCanvas.s_CommonCanvas.textPanel.ShowText (getTalkList, dispText);

			Header.s_header.SetEndCountText ();
		} else {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText (normalTalkList, null);
		}
	}
}
