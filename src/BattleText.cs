/*
 * Puts a string into the battle message Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleText : MonoBehaviour
{
	public Text text;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetText(string t)
	{
		text.text = t;
	}
}
