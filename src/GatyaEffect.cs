/*
 * An effect object that hides itself when SelfClose is called.
 */
using UnityEngine;

public class GatyaEffect : MonoBehaviour
{
	public void SelfClose ()
	{
		gameObject.SetActive (false);
	}
}
