/*
 * Fills one row of the pet list from the pet master table. The pet is shown only once the saved
 * maxLevel has reached its OpenLevel, and a press forwards the row's index to PetPanel's
 * confirmation panel. Locked rows show question marks, a lighter grey tint and a disabled button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetContent : MonoBehaviour
{
	[SerializeField] public Image thisImage;

	[SerializeField] public Button thisButton;

	// ペット欄
	[SerializeField] public Image petImage;
	// 銅貨
	[SerializeField] public Image moneyImage;

	// ペットの名前
	[SerializeField] public Text petNameText;
	// 番号
	[SerializeField] public Text noText;
	// ステータス
	[SerializeField] public Text statusText;
	// 価値
	[SerializeField] public Text valueText;

	private int listIndex;
	private int isGotNumber;


	public void SetPetContent(int index)
	{
		listIndex = index;

		var data = CommonCanvas.s_CommonCanvas.petMasterTable.All[listIndex];
		noText.text = "No." + listIndex;

		// An OpenLevel equal to maxLevel already counts as unlocked.
		if (data.OpenLevel <= SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel)
		{
			thisImage.color = new Color32(255, 255, 255, 255);
			petNameText.text = data.Name_ja;
			statusText.text = "ATK: " + data.RateAtk + "%  SPD: " + data.Speed + "s";
			// The sprite is loaded from Resources at Pet/<ImageString>/wait, so each pet needs an
			// asset at that path.
			petImage.sprite = Resources.Load<Sprite>("Pet/" + data.ImageString + "/wait");
			valueText.text = data.Value + "G";
			thisButton.interactable = true;
		}
		else
		{
			thisImage.color = new Color32(200, 200, 200, 255);
			petNameText.text = "?????";
			statusText.text = "???????";
			valueText.text = "?????";
			petImage.sprite = CommonCanvas.s_CommonCanvas.hatenaSprite;
			thisButton.interactable = false;
		}
	}
	public void PressSelfPet()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
		// Only unlocked rows reach this handler, because locked rows disable their button.
		CommonCanvas.s_CommonCanvas.petPanel.OpenKakuninPane(listIndex);
	}
}
