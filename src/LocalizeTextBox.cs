/*
 * Stores three multiline text fields per text box; SetLanguage always returns the first string
 * given.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeTextBox : MonoBehaviour {

	[Multiline]
	public string englishText;
	[Multiline]
	public string chaiText;
	[Multiline]
	public string kanText;

	void Start () {
		Text text = GetComponent<Text>();
	}

	public static string SetLanguage(string[] sList){
		return sList[0];
	}
}
