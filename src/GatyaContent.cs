/*
 * Shows one gacha result card and applies the draw to save data. Init reads the Gatya's syurui: 0
 * means weapon, 1 means armor and any other value means accessory. It looks the item up by
 * indexNumber in that master table and sets the frame, icon and number text. It then either marks
 * a first acquisition or raises the reinforcement count on a duplicate, and builds disc as a
 * description string. Save data is changed in memory here; no Save call is made.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatyaContent : MonoBehaviour
{
	public GameObject newImageObject;
	public GameObject gatyaEffectObject;

	public Text noText;
	public Image image;
	public Image imageFrame;
	public Outline outline;

	/// <summary>
	/// Description text built by Init; it shows the reinforcement count after this draw's
	/// increment.
	/// </summary>
	[HideInInspector]
		public string disc;

	void Update ()
	{
	}

	public void Init (Gatya gatya)
	{
		// The draw effect object is switched on each time a card is initialised.
		gatyaEffectObject.SetActive (true);

		//武器
		if (gatya.syurui == 0) {
			var buki = CommonCanvas.s_CommonCanvas.bukiMasterTable.All [gatya.indexNumber];
			// StarRate starts at 1, so a one-star item uses frame 0.
			imageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList [(buki.StarRate - 1)];
			image.sprite = CommonCanvas.s_CommonCanvas.bukiImageList [buki.ImageNumber];
			// Save entries are indexed by the item's SortIndex, not by the gatya's indexNumber.
			noText.text = "No." + buki.SortIndex;

			//強化度数！武器は初期武器の　防具とアクセは初期０
			int targetPlus = SavableSingleton<SaveData>.Instance.bukiSaveDataList [buki.SortIndex].plusAmount;

			//新しい武器
			if (SavableSingleton<SaveData>.Instance.bukiSaveDataList [buki.SortIndex].getBoolInt == 0) {
				//初ゲットの時 フラグ変更
				SavableSingleton<SaveData>.Instance.bukiSaveDataList [buki.SortIndex].getBoolInt = 1;
				// getBoolInt 0 means not yet owned; the first draw sets the flag and shows the NEW
				// badge.
				newImageObject.SetActive (true);
			} else {
				//違う時　プラス数アップ
				SavableSingleton<SaveData>.Instance.bukiSaveDataList [buki.SortIndex].plusAmount += 1;
				// A duplicate raises the reinforcement level by one, so an owned +2 weapon becomes
				// +3.
				newImageObject.SetActive (false);
			}

			string priceText = "价格 : " + buki.Value + " G";
			// A negative Value marks the item as not for sale, and the price line is replaced.
			if (buki.Value < 0) {
				priceText = "价格 : 非卖品";
			}
			disc = "No." + buki.SortIndex + " 武器「" + buki.Name_ja + "」" + "\n攻击力: +" + buki.Status + " 倍率 : +" + buki.StatusRate + "%" + "\n強化度数 : +" + SavableSingleton<SaveData>.Instance.bukiSaveDataList [buki.SortIndex].plusAmount + "\n" + priceText;


			//防具
		} else if (gatya.syurui == 1) {
			// Armor follows the weapon branch, using the armor master table, images and save list.
			var bougu = CommonCanvas.s_CommonCanvas.bouguMasterTable.All [gatya.indexNumber];
			imageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList [(bougu.StarRate - 1)];
			image.sprite = CommonCanvas.s_CommonCanvas.bouguImageList [bougu.ImageNumber];
			noText.text = "No." + bougu.SortIndex;

			//強化度数！武器は初期武器の　防具とアクセは初期０
			int targetPlus = SavableSingleton<SaveData>.Instance.bouguSaveDataList [bougu.SortIndex].plusAmount;

			//新しい防具
			if (SavableSingleton<SaveData>.Instance.bouguSaveDataList [bougu.SortIndex].getBoolInt == 0) {
				//初ゲットの時 フラグ変更
				SavableSingleton<SaveData>.Instance.bouguSaveDataList [bougu.SortIndex].getBoolInt = 1;
				newImageObject.SetActive (true);
			} else {
				//違う時　プラス数アップ
				SavableSingleton<SaveData>.Instance.bouguSaveDataList [bougu.SortIndex].plusAmount += 1;
				newImageObject.SetActive (false);
			}

			string priceText = "价格 : " + bougu.Value + " G";
			if (bougu.Value < 0) {
				priceText = "价格 : 非卖品";
			}
			disc = "No." + bougu.SortIndex + " 防具「" + bougu.Name_ja + "」\n防御力 : +" + bougu.Status + " 倍率 : +" + bougu.StatusRate + "%" + "\n強化度数 : +" + SavableSingleton<SaveData>.Instance.bouguSaveDataList [bougu.SortIndex].plusAmount + "\n" + priceText;

			//アクセ
		} else {
			// Reached for any syurui other than 0 or 1.
			var akuse = CommonCanvas.s_CommonCanvas.akuseMasterTable.All [gatya.indexNumber];
			imageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList [(akuse.StarRate - 1)];
			image.sprite = CommonCanvas.s_CommonCanvas.akuseImageList [akuse.ImageNumber];
			noText.text = "No." + akuse.SortIndex;

			//強化度数！akuse
			int targetPlus = SavableSingleton<SaveData>.Instance.akuseSaveDataList [akuse.SortIndex].plusAmount;

			//新しいakuse
			if (SavableSingleton<SaveData>.Instance.akuseSaveDataList [akuse.SortIndex].getBoolInt == 0) {
				//初ゲットの時 フラグ変更
				SavableSingleton<SaveData>.Instance.akuseSaveDataList [akuse.SortIndex].getBoolInt = 1;
				newImageObject.SetActive (true);
			} else {
				//違う時　プラス数アップ
				SavableSingleton<SaveData>.Instance.akuseSaveDataList [akuse.SortIndex].plusAmount += 1;
				newImageObject.SetActive (false);
			}

			string priceText = "价格 : " + akuse.Value + " G";
			if (akuse.Value < 0) {
				priceText = "价格 : 非卖品";
			}

			// The accessory's effect line comes from AkuseContent's helper instead of a single
			// stat value.
			string akuseText = AkuseContent.SetAkuseText (akuse);
			disc = "No." + akuse.SortIndex + " 饰品「" + akuse.Name_ja + "」\n" + akuseText + "\n強化度数 : +" + SavableSingleton<SaveData>.Instance.akuseSaveDataList [akuse.SortIndex].plusAmount + "\n" + priceText;
		}
	}
}
