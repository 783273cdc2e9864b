/*
 * A one-time crystal pickup whose flag sits in oneDropItemList at oneDropItemNumber. Awake removes
 * it when the flag is already set. Contact with the Hero sets the flag, adds amount crystals,
 * saves, refreshes the money display and destroys the pickup.
 */
using UnityEngine;

public class OneDropItem : MonoBehaviour
{
	public int oneDropItemNumber;

	public int amount;

	// Use this for initialization
	void Awake ()
	{
		// A nonzero flag means the item was already collected.
		if (SavableSingleton<SaveData>.Instance.oneDropItemList [oneDropItemNumber] != 0) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Hero") {
			SavableSingleton<SaveData>.Instance.oneDropItemList [oneDropItemNumber] = 1;

			SavableSingleton<SaveData>.Instance.Save ();

			//挨拶
			string[] helloText = new string[1];

			SavableSingleton<SaveData>.Instance.moneyData.crystal += amount;
			helloText [0] = "<color=red>水晶" + "</color>" + amount + "个入手了。";
			SavableSingleton<SaveData>.Instance.Save ();
			Header.s_header.SetMoneyText ();

			//自分を消す
			Destroy (gameObject);
		}
	}

}
