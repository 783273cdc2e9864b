using UnityEngine;

public class DougaNPC : NPC
{
	public override void HitedHero ()
	{
		System.DateTime today = System.DateTime.Today;
		// While today's video has not been taken, offer it; otherwise just talk.
		if (SavableSingleton<SaveData>.Instance.dougaGetDate != today.ToString () && SavableSingleton<SaveData>.Instance.dougaGetBoolInt == 0) {
			FindObjectOfType<TengokuCanvas> ().dougaPanel.SetActive (true);
		} else {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText (normalTalkList, null);
		}

	}



}
