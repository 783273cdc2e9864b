/*
 * A panel with a text label that hides its own GameObject when SelfClose is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DangerPanel : MonoBehaviour
{
	public Text text;

	public void SelfClose ()
	{
		gameObject.SetActive (false);
	}
}
