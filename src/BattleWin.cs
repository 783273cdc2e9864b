/*
 * Shows the reward after BattlePanel.WaitWin. If the enemy has a drop, dropSyurui 0, 1 or 2 picks
 * the master table and save list, and the item's frame, image and name are shown. A first copy
 * sets getBoolInt and shows the new marker, while a repeat raises plusAmount. With no drop, one
 * crystal may be awarded instead. Save data is written whenever something is granted.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleWin : MonoBehaviour
{
	public BattlePanel battlePanel;
	public GameObject getObject;
	public GameObject newImageObject;
	public Image getImage;
	public Image getImageFrame;
	public Text getName;
	public Text disc;
	public GameObject getSunatokei;

	public void Init()
	{
		if (battlePanel.bEnemy.isDrop)
		{
			int dropSyurui = battlePanel.bEnemy.dropSyurui;
			int dropNumber = battlePanel.bEnemy.dropNumber;
			if (dropSyurui == 0)
			{
				SoubiMaster soubiMaster = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[dropNumber];
				// The frames are indexed from StarRate − 1, so StarRate 1 uses the first frame.
				getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[soubiMaster.StarRate - 1];
				getImage.sprite = CommonCanvas.s_CommonCanvas.bukiImageList[soubiMaster.ImageNumber];
				getName.text = soubiMaster.Name_ja;
				// Zero means the item was never obtained; the first drop unlocks it, and later
				// drops raise plusAmount instead.
				int getBoolInt = SavableSingleton<SaveData>.Instance.bukiSaveDataList[dropNumber].getBoolInt;
				if (getBoolInt == 0)
				{
					SavableSingleton<SaveData>.Instance.bukiSaveDataList[dropNumber].getBoolInt = 1;
					newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.bukiSaveDataList[dropNumber].plusAmount++;
					newImageObject.SetActive(false);
				}
			}
			else if (dropSyurui == 1)
			{
				SoubiMaster bouguMaster = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[dropNumber];
				getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[bouguMaster.StarRate - 1];
				getImage.sprite = CommonCanvas.s_CommonCanvas.bouguImageList[bouguMaster.ImageNumber];
				getName.text = bouguMaster.Name_ja;
				int getBoolInt = SavableSingleton<SaveData>.Instance.bouguSaveDataList[dropNumber].getBoolInt;
				if (getBoolInt == 0)
				{
					SavableSingleton<SaveData>.Instance.bouguSaveDataList[dropNumber].getBoolInt = 1;
					newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.bouguSaveDataList[dropNumber].plusAmount++;
					newImageObject.SetActive(false);
				}
			}
			else if (dropSyurui == 2)
			{
				AkuseMaster akuseMaster = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[dropNumber];
				getImageFrame.sprite = CommonCanvas.s_CommonCanvas.starRateFrameList[akuseMaster.StarRate - 1];
				getImage.sprite = CommonCanvas.s_CommonCanvas.akuseImageList[akuseMaster.ImageNumber];
				getName.text = akuseMaster.Name_ja;
				int getBoolInt = SavableSingleton<SaveData>.Instance.akuseSaveDataList[dropNumber].getBoolInt;
				if (getBoolInt == 0)
				{
					SavableSingleton<SaveData>.Instance.akuseSaveDataList[dropNumber].getBoolInt = 1;
					newImageObject.SetActive(true);
				}
				else
				{
					SavableSingleton<SaveData>.Instance.akuseSaveDataList[dropNumber].plusAmount++;
					newImageObject.SetActive(false);
				}
			}
			SavableSingleton<SaveData>.Instance.Save();
			getObject.SetActive(true);
			getSunatokei.gameObject.SetActive(false);
		}
		else
		{
			getObject.SetActive(false);
			// Special encounters give a 30% crystal chance, others 1.8%. The float Range can
			// return 100, and the <= check means a roll exactly at the threshold still wins.
			if (BattlePanel.s_gekirareBool)
			{
				float crystalRoll = UnityEngine.Random.Range(0f, 100f);
				if (crystalRoll <= 30.0)
				{
					SavableSingleton<SaveData>.Instance.moneyData.crystal++;
					getSunatokei.gameObject.SetActive(true);
					SavableSingleton<SaveData>.Instance.Save();
				}
				else
				{
					getSunatokei.gameObject.SetActive(false);
				}
			}
			else
			{
				float crystalRoll = UnityEngine.Random.Range(0f, 100f);
				if (crystalRoll <= 1.8)
				{
					SavableSingleton<SaveData>.Instance.moneyData.crystal++;
					getSunatokei.gameObject.SetActive(true);
					SavableSingleton<SaveData>.Instance.Save();
				}
				else
				{
					getSunatokei.gameObject.SetActive(false);
				}
			}
		}
		gameObject.SetActive(true);
	}
}
