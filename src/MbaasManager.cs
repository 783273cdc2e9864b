/*
 * Exchanges hero records with an NCMB cloud backend through two classes, HeroData and RankingData.
 * Reads are asynchronous queries whose callbacks publish results through static fields:
 * GetHeroDataList fills TengokuCanvas.dList and sets its status flag, and GetRankingData fills
 * s_rankingList. Every write, and each hero read, passes through DataCheck, which reads the master
 * tables on CommonCanvas.s_CommonCanvas, so that canvas must exist first. Ranking rows are one per
 * user and updated in place, while hero rows are added anew on each send.
 */
using System.Collections;
using System.Collections.Generic;
using NCMB;
using UnityEngine;

public class MbaasManager {
	/// <summary>
	/// Stays null from the start of GetRankingData until its query succeeds, so null means not
	/// loaded yet or failed.
	/// </summary>
	public static System.Collections.Generic.List<TourokuHeroData> s_rankingList;

	//主人公レベルの何割下くらいをCheckするか
	private const float FIND_RATE = 3;

	public static void GetHeroDataList(){
		List<TourokuHeroData> dList = new List<TourokuHeroData>();
		//並び替え
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("HeroData");
		// The window runs from an eighth below to a tenth above the hero's level, by integer
		// division; at level 80 that is 70 and 88, and since both bounds are strict only levels 71
		// to 87 match, at most ten, highest first.
		int levelMin = Hero.s_hero.status.level - Hero.s_hero.status.level / 8;
		int levelMax = Hero.s_hero.status.level + Hero.s_hero.status.level / 10;
		query.WhereLessThan( "Level", levelMax );
		query.WhereGreaterThan( "Level", levelMin );
		query.OrderByDescending("Level");
		query.Limit = 10;
		query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if (e != null) {
				// -1 tells TengokuCanvas the fetch failed; 1 below means dList is ready. Neither
				// is set until the callback runs.
				TengokuCanvas.isGotDataBoolInt = -1;
				return;
			}
			foreach (NCMBObject obj in objList) {
				// A record with a number too large for an int is dropped on OverflowException, and
				// the loop goes on.
				try{
					TourokuHeroData tourokuHeroData = new TourokuHeroData();
					tourokuHeroData.heroName = System.Convert.ToString (obj["HeroName"]);
					tourokuHeroData.level = System.Convert.ToInt32 (obj["Level"]);
					tourokuHeroData.serihu = System.Convert.ToString (obj["HeroSerihu"]);
					ArrayList array_status = (ArrayList)obj["StatusList"];
					ArrayList array_akuse = (ArrayList)obj["AkuseList"];
					ArrayList array_akusePlus = (ArrayList)obj["AkusePlusAmountList"];
					// One index walks all three stored lists, so each needs at least as many
					// entries as statusList (five); a shorter one throws
					// ArgumentOutOfRangeException, which the catch below does not handle.
					for ( int i = 0 ; i < tourokuHeroData.statusList.Length ; i++ ) {
						tourokuHeroData.statusList[i] = System.Convert.ToInt32 ( array_status[i] );
						tourokuHeroData.akuseList[i] = System.Convert.ToInt32 ( array_akuse[i] );
						tourokuHeroData.akusePlusAmountList[i] = System.Convert.ToInt32 ( array_akusePlus[i] );
					}
					tourokuHeroData.bukiNumber = System.Convert.ToInt32 (obj["BukiNumber"]);
					tourokuHeroData.bouguNumber = System.Convert.ToInt32 (obj["BouguNumber"]);
					tourokuHeroData.bukiPlusAmount = System.Convert.ToInt32 (obj["BukiPlusAmount"]);
					tourokuHeroData.bouguPlusAmount = System.Convert.ToInt32 (obj["BouguPlusAmount"]);
					tourokuHeroData.girlNumber = System.Convert.ToInt32 (obj["GirlNumber"]);
					// Integer division gives 9999 per full 500 of max level plus one: max level
					// 499 or 998 caps gold at 9999, 999 at 19998, anything under 499 at 0.
					int goldCap = 9999 * ((SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel + 1) / 500);
					tourokuHeroData.gold = Mathf.Min (System.Convert.ToInt32 (obj["Gold"]), goldCap);
					tourokuHeroData = DataCheck (tourokuHeroData );
					dList.Add(tourokuHeroData);
				} catch(System.OverflowException){
				}
			}
			TengokuCanvas.isGotDataBoolInt = 1;
			TengokuCanvas.dList = dList;
		});
	}
	/// <summary>
	/// Gets the ranking data.
	/// </summary>
	public static void GetRankingData(){
		//取得前に初期化
		s_rankingList = null;
		//検索クラスのインスタンスを作成
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("RankingData");
		//降順に表示（上位表示）
		query.OrderByDescending("Level");
		//上位100個を取得
		query.Limit = 100;
		// On error s_rankingList stays null; on success each entry carries only name, level, girl
		// number and user id.
		query.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null){
				return;
				//検索失敗
			} else {
				//取得成功
				s_rankingList = new List<TourokuHeroData>();
				foreach (NCMBObject obj in objList){
					TourokuHeroData tourokuHeroData = new TourokuHeroData();
					tourokuHeroData.heroName = System.Convert.ToString (obj["HeroName"]);
					tourokuHeroData.level = System.Convert.ToInt32 (obj["Level"]);
					tourokuHeroData.girlNumber = System.Convert.ToInt32 (obj["GirlNumber"]);
					tourokuHeroData.userId = System.Convert.ToString (obj["UserId"]);
					s_rankingList.Add(tourokuHeroData);
				}
			}
		});
	}
	/// <summary>
	/// Finds the ranking row by user id: with no match it creates one, otherwise it overwrites the
	/// first match but leaves its HeroName and UserId. Query errors and save results are not
	/// reported.
	/// </summary>
	public static void SendRankingData(TourokuHeroData d){
		d = DataCheck (d);
		NCMBQuery<NCMBObject> gameScoreQuery = new NCMBQuery<NCMBObject> ("RankingData");
		gameScoreQuery.WhereEqualTo ("UserId", d.userId);
		gameScoreQuery.FindAsync ((List<NCMBObject> objList ,NCMBException e) => {
			if (e == null) {
				if (objList.Count == 0) {
					int tanmatu = 0;
					NCMBObject obj = new NCMBObject("RankingData");
					// Tanmatu is written only on creation, always as 0.
					obj["Tanmatu"] = tanmatu;
					obj["UserId"] = d.userId;
					obj["HeroName"] = d.heroName;
					obj["Level"] = d.level;
					obj["StatusList"] = d.statusList;
					obj["BukiNumber"] = d.bukiNumber;
					obj["BouguNumber"] = d.bouguNumber;
					obj["BukiPlusAmount"] = d.bukiPlusAmount;
					obj["BouguPlusAmount"] = d.bouguPlusAmount;
					obj["AkuseList"] = d.akuseList;
					obj["AkusePlusAmountList"] = d.akusePlusAmountList;
					obj["GirlNumber"] = d.girlNumber;
					obj["Gold"] = d.gold;
					obj.SaveAsync();
				} else {
					objList[0]["Level"] = d.level;
					objList[0]["StatusList"] = d.statusList;
					objList[0]["BukiNumber"] = d.bukiNumber;
					objList[0]["BouguNumber"] = d.bouguNumber;
					objList[0]["BukiPlusAmount"] = d.bukiPlusAmount;
					objList[0]["BouguPlusAmount"] = d.bouguPlusAmount;
					objList[0]["AkuseList"] = d.akuseList;
					objList[0]["AkusePlusAmountList"] = d.akusePlusAmountList;
					objList[0]["GirlNumber"] = d.girlNumber;
					objList[0]["Gold"] = d.gold;
					objList[0].SaveAsync();
				}
			}
		});
	}

	/// <summary>
	/// Each call saves a new HeroData object without looking for an earlier one from the same user.
	/// </summary>
	public static void SendHeroData(TourokuHeroData d){
		d = DataCheck (d);
		//保存するデータ
		NCMBObject obj = new NCMBObject ("HeroData");
		obj["UserId"] = d.userId;
		obj["HeroName"] = d.heroName;
		obj["HeroSerihu"] = d.serihu;
		obj["Level"] = d.level;
		obj["StatusList"] = d.statusList;
		obj["BukiNumber"] = d.bukiNumber;
		obj["BouguNumber"] = d.bouguNumber;
		obj["BukiPlusAmount"] = d.bukiPlusAmount;
		obj["BouguPlusAmount"] = d.bouguPlusAmount;
		obj["AkuseList"] = d.akuseList;
		obj["AkusePlusAmountList"] = d.akusePlusAmountList;
		obj["GirlNumber"] = d.girlNumber;
		obj["Gold"] = d.gold;
		obj.SaveAsync ();
	}

	/// <summary>
	/// Mutates and returns the same object, capping values only from above: level, status and gold
	/// at 999999999, plus amounts at 99999, and buki, bougu, akuse and girl numbers at the last
	/// index of their master table. A userId over 20 characters becomes "banuser"; a null userId
	/// would throw, and the field's default is string.Empty.
	/// </summary>
	private static TourokuHeroData DataCheck(TourokuHeroData d){
		int big = 999999999;
		if ( d.userId.Length > 20 ) {
			d.userId = "banuser";
		}
		d.level = Mathf.Min( d.level , big );
		for ( int i = 0 ; i < d.statusList.Length ; i++ ) {
			d.statusList[i] = Mathf.Min( d.statusList[i], big );
			d.akuseList[i] = Mathf.Min( d.akuseList[i], CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count-1 );
			d.akusePlusAmountList[i] = Mathf.Min( d.akusePlusAmountList[i], 99999 );
		}
		d.bukiNumber = Mathf.Min( d.bukiNumber, CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count-1 );
		d.bouguNumber = Mathf.Min( d.bouguNumber, CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count-1 );
		d.bukiPlusAmount = Mathf.Min( d.bukiPlusAmount, 99999 );
		d.bouguPlusAmount = Mathf.Min( d.bouguPlusAmount, 99999 );
		d.girlNumber = Mathf.Min( d.girlNumber, CommonCanvas.s_CommonCanvas.girlMasterTable.All.Count - 1 );
		d.gold = Mathf.Min( d.gold , big );
		return d;
	}
}
