using UnityEngine;

public class DougaNPC : NPC
{
	public override void HitedHero ()
	{
		System.DateTime nowt = System.DateTime.Today;
		// Talks only when the stored date is today or the flag is set. Otherwise nothing happens.
		if (SavableSingleton<SaveData>.Instance.dougaGetDate != nowt.ToString () && SavableSingleton<SaveData>.Instance.dougaGetBoolInt == 0) {
		} else {
			CommonCanvas.s_CommonCanvas.textPanel.ShowText (normalTalkList, null);
		}

	}



}
