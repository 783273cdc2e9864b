/*
 * An NPC that stays visible only while the player's max level is below 1000.
 */
using UnityEngine;

public class JapaneseNPC : NPC
{
	// Use this for initialization
	void Start ()
	{
		if (SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel < 1000) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}

}
