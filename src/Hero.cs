/*
 * A persistent singleton for the player character: the first instance survives scene loads and
 * later copies destroy themselves. Awake works out the level from saved experience, and Start
 * builds the CharaStatus. CalcBattleLimit drains a timer that starts a non-boss battle when it
 * runs out; TouchPoint calls it while the hero moves or the screen is held. AddHeroExp reruns the
 * level calculation when total experience crosses the stored threshold.
 */
using UnityEngine;

public class Hero : MonoBehaviour
{
	public static Hero s_hero;
	public CharaStatus status;

	//次のレベルまでの経験値
	long nextExp;
	//次のレベルまでのすべての経験値
	long nextTotalExp;

	//.....HeroのAttackの計算用変数
	//レベルから計算した必要経験値の公式の固定されている値
	const long KOTEI_EXP = 17;

	//勇者からしたら次のレベルまで何ポイント必要か
	[HideInInspector]
		public long nextLevelAmount;


	float atkWaitTime = 0;

	//画像の子供
	GameObject childImage;
	//この画像のアニメーター
	Animator imageAnim;
	[HideInInspector]
		public TouchPoint touchPoint;

	/* ✪ パブリック　メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪  *
	 * ✪ パブリック　メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪  *
	 * ✪ パブリック　メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪  */
	//一試行をやり直す

	public void Reset ()
	{
		SavableSingleton<SaveData>.Instance.Reset ();
	}
	//一試行をやり直す　終わり

	/* ✪ プライベート メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ *
	 * ✪ プライベート メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ *
	 * ✪ プライベート メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ */

	void Awake ()
	{
		// A second Hero from a reloaded scene removes itself, so s_hero keeps pointing at the
		// first one.
		if (s_hero != null) {
			Destroy (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			s_hero = this;

			//メンバ変数
			//枠組み作る
			status = new CharaStatus ();
			//自分の子供の画像
			childImage = transform.Find ("CharaImage").gameObject;
			touchPoint = GetComponent<TouchPoint> ();
			//自分のアニメータ
			imageAnim = childImage.GetComponent<Animator> ();
			touchPoint.Init ();

			/*スタート処理的なもの*/

			//レベル計算
			CalcHeroLevel ();
		}
	}

	/// <summary>
	/// Stats are computed here, and one battle-limit tick is applied at rate 40.
	/// </summary>
	void Start ()
	{
		//ステータス計算
		status.HeroStatusInit ();

		//戦闘制限計算
		CalcBattleLimit (40);
	}

	/// <summary>
	/// Outside the Tengoku scene, each call drains deltaTime × rate, so a 0.02 s frame at rate 40
	/// removes 0.8. Once the limit reaches zero, a non-boss battle starts.
	/// </summary>
	public void CalcBattleLimit (float rate)
	{
		if (!CommonCanvas.isTengoku) {
			if (SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit <= 0) {
				CommonCanvas.s_CommonCanvas.battlePanel.isBossBool = false;
				FadeCanvas.s_FadeCanvas.FadeBattle ();
				// Clamped so that a frame that overshoots does not leave a negative limit.
				SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit = 0;
			} else {
				SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit -= Time.deltaTime * rate;
				Header.s_header.SetBattleLimitText (SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit);
			}
		}
	}

	public void AttackCalc ()
	{
	}


	public void DamageCalc ()
	{
	}


	public void SetReStart ()
	{
	}


	//ダメージ
	public void DamageEffect ()
	{
		// The flash is skipped while an iTween is still on the image, so hits do not stack
		// effects.
		if (!childImage.GetComponent<iTween> ()) {
			iTween.ColorFrom (childImage, iTween.Hash ("color", new Color (255f, 0f, 0f), "time", 0.5f, "delay", 0.01f));
		}

	}

	//レベルがいくつか計算して出す
	//レベルをもとに　次のレベルに必要な経験値を計算する
	//何レベルか　その今までの経験値で決める
	public void CalcHeroLevel ()
	{
		//全ての経験値
		long allExp = SavableSingleton<SaveData>.Instance.heroSaveData.totalExp;
		//次のレベルまでの経験値
		nextTotalExp = SavableSingleton<SaveData>.Instance.heroSaveData.nextTotalExp;
		//セーブデータからレベル取得
		status.level = SavableSingleton<SaveData>.Instance.heroSaveData.saveLevel;

		//最初なら
		if (nextTotalExp == 0 || allExp == 0) {
			//初期化
			status.level = 1;
			// With no experience or no stored threshold, the hero restarts at level 1 with a
			// threshold of 17.
			nextTotalExp = KOTEI_EXP;
			nextExp = KOTEI_EXP;
		}

		// Each crossed threshold adds a level, and the step is (int)(level/7.7 + 17). With 40
		// experience from level 1: level 2 with threshold 34, then level 3 with threshold 51, and
		// the loop stops.
		while (allExp >= nextTotalExp) {
			status.level++;
			nextExp = (int)(status.level / 7.7f + KOTEI_EXP);
			nextTotalExp += nextExp;
		}
		//それを代入
		SavableSingleton<SaveData>.Instance.heroSaveData.saveLevel = status.level;
		SavableSingleton<SaveData>.Instance.heroSaveData.nextTotalExp = nextTotalExp;

		int spentPoints = 0;
		for (int i = 0; i < SavableSingleton<SaveData>.Instance.heroSaveData.pointList.Length; i++) {
			spentPoints += SavableSingleton<SaveData>.Instance.heroSaveData.pointList [i];
		}
		// Five points per level after the first, minus those already allocated: level 3 with 4
		// spent leaves 15 − 5 − 4 = 6.
		SavableSingleton<SaveData>.Instance.heroSaveData.furiwakePoint = status.level * 5 - 5 - spentPoints;

		//次のレベルまでの必要経験値＝＝　全ての経験値 - 前の経験値
		nextLevelAmount = nextTotalExp - allExp;

		Header.s_header.SetLevelText (status.level);
	}

	public void AddHeroExp (int addExp)
	{
		// totalExp is cumulative; the threshold is compared against this running total.
		SavableSingleton<SaveData>.Instance.heroSaveData.totalExp += addExp;
		//最初　＝＝　nextExp　　二回目　＝＝nLevel-1 = nextExp + nextyOneExp
		//両方とも　nextExp以下　＝＝　次にいかない
		if (SavableSingleton<SaveData>.Instance.heroSaveData.totalExp >= nextTotalExp) {
			//レベルアップの書き込みがたまにされなかったので
			CalcHeroLevel ();
			// Saved right after a level-up so the new level and threshold persist.
			SavableSingleton<SaveData>.Instance.Save ();
		}
	}
}
