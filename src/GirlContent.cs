using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the hero choice list. SetStatusText gives a hero's bonus in the accessory text form.
/// </summary>
public class GirlContent : MonoBehaviour
{
	public Image girlImage;
	public Text nameText;
	public Text statusText;

	private int girlNumber;

	public void Init(int index)
	{
		girlNumber = index;
		GirlMaster gm = CommonCanvas.s_CommonCanvas.girlMasterTable.All[index];
		girlImage.sprite = Resources.Load<Sprite>("Hero/" + index);
		nameText.text = gm.Name_ja;
		statusText.text = SetStatusText(gm);
	}

	public void PressSelf()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		CommonCanvas.s_CommonCanvas.girlPanel.SelectGirl(girlNumber);
	}

	// SelectStatus 0..4 is HP ATK DEF SPD LUCK; SelectAdd 0 is flat, otherwise percent.
	public static string SetStatusText(GirlMaster gm)
	{
		string[] stNames = { "HP+", "ATK+", "DEF+", "SPD+", "LUCK+" };
		return stNames[gm.SelectStatus] + gm.Amount + (gm.SelectAdd == 0 ? string.Empty : "%UP");
	}
}
