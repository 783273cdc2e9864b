/*
 * Holds one character's five stat slots, current HP, level and a speed factor, and fills them in
 * one of three ways. The hero's stats come from save data, equipment, accessories and a chosen
 * hero. A registered hero's stats are copied from a TourokuHeroData record. An enemy's stats are
 * its level times a per-type multiplier table. All three init methods finish in CommonInit, which
 * fills HP from slot 0, caps slot 3 and derives speed from it.
 */
using UnityEngine;

//........HPの計算とかのための何か.....
[System.Serializable]
public class CharaStatus
{

	[HideInInspector]
		public long nowHp;
	[HideInInspector]
		public float speed;

	//キャラレベル
	[HideInInspector]
		public int level = 1;
	[HideInInspector]
		public long[] statusList = new long[5];

	/// <summary>
	/// Per-slot hero multipliers: each slot is (allocated points + 1) times this value, so 0 points
	/// in slot 0 still gives 5 and 3 points gives 20.
	/// </summary>
	private int[] heroHoseiList = { 5, 3, 2, 1, 1 };
	//敵----------------------
	private float[] enemyHoseiListNormal = { 13.0f, 5.1f, 3.4f, 1.1f, 0.9f };
	private float[] enemyHoseiList0 = { 15.0f, 4.9f, 3.3f, 1.0f, 0.8f };
	private float[] enemyHoseiList1 = { 12.0f, 5.3f, 3.1f, 1.0f, 0.8f };
	private float[] enemyHoseiList2 = { 13.0f, 4.4f, 3.8f, 1.0f, 0.8f };
	private float[] enemyHoseiList3 = { 13.0f, 4.7f, 3.1f, 1.2f, 0.8f };
	private float[] enemyHoseiList4 = { 13.0f, 4.7f, 3.1f, 1.0f, 1.2f };
	private float[] enemyHoseiListRareLow = { 10.0f, 1.0f, 1.0f, 1.0f, 1.0f };
	private float[] enemyHoseiListRareHigh = { 14.0f, 5.6f, 3.5f, 1.2f, 1.0f };

	//主人公のステータス計算
	public void HeroStatusInit ()
	{
		//配分スキル
		for (int i = 0; i < statusList.Length; i++) {
			statusList [i] = (SavableSingleton<SaveData>.Instance.heroSaveData.pointList [i] + 1) * heroHoseiList [i];
		}

		//装備
		var buki = CommonCanvas.s_CommonCanvas.bukiMasterTable.All [SavableSingleton<SaveData>.Instance.heroSaveData.buki_number];
		//強化値
		int reinforceValue = SavableSingleton<SaveData>.Instance.bukiSaveDataList [SavableSingleton<SaveData>.Instance.heroSaveData.buki_number].plusAmount;
		//ステータス
		statusList [1] = (statusList [1] + (buki.Status + buki.Status * reinforceValue / 10)) * (buki.StatusRate + buki.StatusRate * reinforceValue / 10 + 100) / 100;

		// Armor feeds slot 2 with the same formula the weapon uses for slot 1: each reinforcement
		// level adds a tenth of the flat value and of the rate. For example, Status 20 at +3 gives
		// 20 + 6 = 26 added to the slot, and rate 10 at +3 gives a multiplier of 113/100.
		var bougu = CommonCanvas.s_CommonCanvas.bouguMasterTable.All [SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number];
		//強化値
		reinforceValue = SavableSingleton<SaveData>.Instance.bouguSaveDataList [SavableSingleton<SaveData>.Instance.heroSaveData.bougu_number].plusAmount;
		//ステータス
		statusList [2] = (statusList [2] + (bougu.Status + bougu.Status * reinforceValue / 10)) * (bougu.StatusRate + bougu.StatusRate * reinforceValue / 10 + 100) / 100;




		//アクセ
		for (int i = 0; i < statusList.Length; i++) {
			// For each slot the accessory's flat bonus is added first and its percentage is
			// applied afterwards, so the percentage also scales the flat bonus.
			statusList [i] = statusList [i] + CommonCanvas.s_CommonCanvas.akuseAbility.addStatusList [i];
			statusList [i] = statusList [i] * (CommonCanvas.s_CommonCanvas.akuseAbility.addStatusRateList [i] + 100) / 100;
		}

		//英雄
		if (SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber >= 0) {
			// A negative girlNumber skips this block, so no hero bonus is applied.
			var girl = CommonCanvas.s_CommonCanvas.girlMasterTable.All [SavableSingleton<SaveData>.Instance.heroSaveData.girlNumber];

			// SelectAdd 0 adds Amount to the chosen slot; any other value treats Amount as a
			// percentage, so 20 multiplies the slot by 120/100.
			if (girl.SelectAdd == 0) {
				statusList [girl.SelectStatus] += girl.Amount;
			} else {
				statusList [girl.SelectStatus] = statusList [girl.SelectStatus] * (girl.Amount + 100) / 100;
			}
		}

		// Runs last so that HP and speed reflect every bonus above.
		CommonInit ();
	}

	//登録方のステータス初期化
	public void TourokuStatusInit (TourokuHeroData d)
	{
		for (int i = 0; i < statusList.Length; i++) {
			// Values are copied as stored; no equipment or accessory bonus is added.
			statusList [i] = d.statusList [i];
		}

		CommonInit ();
	}

	//敵のステータス初期化
	public void EnemyStatusInit (int nowlevel, int statusType)
	{
		//レベルプログラム決める
		level = nowlevel;

		float[] nowHoseiList;

		// statusType 0 to 7 picks a table; any other value falls back to the normal table.
		if (statusType == 0) {
			nowHoseiList = enemyHoseiListNormal;
		} else if (statusType == 1) {
			nowHoseiList = enemyHoseiList0;
		} else if (statusType == 2) {
			nowHoseiList = enemyHoseiList1;
		} else if (statusType == 3) {
			nowHoseiList = enemyHoseiList2;
		} else if (statusType == 4) {
			nowHoseiList = enemyHoseiList3;
		} else if (statusType == 5) {
			nowHoseiList = enemyHoseiList4;
		} else if (statusType == 6) {
			nowHoseiList = enemyHoseiListRareLow;
		} else if (statusType == 7) {
			nowHoseiList = enemyHoseiListRareHigh;
		} else {
			nowHoseiList = enemyHoseiListNormal;
		}

		//計算式で計算
		for (int i = 0; i < statusList.Length; i++) {
			// Truncated toward zero; for example, level 10 with the normal table gives slot 0 =
			// 130.
			statusList [i] = (int)(level * nowHoseiList [i]);
		}

		CommonInit ();
	}

	//Initで共通の部分
	void CommonInit ()
	{
		// HP starts full at the max HP in slot 0.
		nowHp = statusList [0];
		// Slot 3 is capped at 99999 before the logarithm below.
		statusList [3] = Mathf.Min ((int)statusList [3], 99999);
		// Speed factor shrinks as slot 3 grows: 0 gives 1.2, 99 gives 1.2 − 2/5 = 0.8, and the cap
		// 99999 gives 1.2 − 5/5 = 0.2.
		speed = 1.2f - Mathf.Log10 (statusList [3] + 1) / 5.0f;

	}


}
