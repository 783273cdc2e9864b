/*
 * Shows a damage text and hides its object again after 0.6 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageTextObject : MonoBehaviour
{
	public Text text;

	public void SetText(string s)
	{
		text.text = s;
		gameObject.SetActive(true);
		Invoke("Hide", 0.6f);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}
}
