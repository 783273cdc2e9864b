/*
 * Runs a single battle screen. Init sets up a normal or boss encounter, and MbaasInit sets up a
 * versus match from a TourokuHeroData. Both prepare the enemy and pet, derive combat values in
 * battleStatus, set the flee cost and save. BattleStart marks the fight as active. Win, Lose and
 * Nigeru each update save data and the message, run the shared CloseEvent, then use Invoke to
 * continue after a delay: to BattleWin, to BattleLose, or to SelfClose. The static flags are read
 * by Init and BattleWin, and s_isTaisen makes every step skip the endCount, battleLimit and gold
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattlePanel : PanelParent
{
	public BattleHero bHero;
	public BattleEnemy bEnemy;
	public Pet pet;
	public BattleLose battleLose;
	public BattleWin battleWin;
	public BattleText battleText;
	public GameObject battleStartButton;
	public Button nigeruButton;
	public Text nigeruCostText;
	public Text gekirareText;
	/// <summary>
	/// Gold paid by Nigeru. Init sets it to a tenth of current gold by integer division, so 1,234
	/// gold gives 123; a versus match sets it to zero.
	/// </summary>
	private long nigeruCost;
	[HideInInspector]
	public BattleStatus battleStatus;
	public Pool textPool;
	public Pool criTextPool;
	public Pool hitEffectPool;
	public GameObject deathEffect;
	[HideInInspector]
	public bool isBattling;
	[HideInInspector]
	public bool isBossBool;
	[HideInInspector]
	public BossObject bossObject;
	/// <summary>
	/// When true, Init uses s_gekirareEnemyNumber as the enemy, and BattleWin raises the crystal
	/// chance from 1.8% to 30%.
	/// </summary>
	public static bool s_gekirareBool = false;
	public static int s_gekirareEnemyNumber = 0;
	/// <summary>
	/// Set true only by MbaasInit and cleared by Init; it switches every method here into versus
	/// behaviour.
	/// </summary>
	public static bool s_isTaisen = false;
	/// <summary>
	/// BGM that SelfClose resumes when the panel closes.
	/// </summary>
	public static int s_backBGMNumber;

	private void Start()
	{
	}

	public void Win()
	{
		deathEffect.transform.localPosition = bEnemy.transform.localPosition;
		deathEffect.SetActive(true);
		bEnemy.gameObject.SetActive(false);
		SavableSingleton<SaveData>.Instance.playerSaveData.totalEnemyCount++;
		if (isBossBool)
		{
			if (BossObject.isMugenBoss)
			{
				SavableSingleton<SaveData>.Instance.mugenBossGekihaBoolInt = 1;
			}
			// A boss adds its table PlusCount back to endCount and is marked beaten in
			// bossGekihaList by its table index.
			SavableSingleton<SaveData>.Instance.heroSaveData.endCount += CommonCanvas.s_CommonCanvas.bossMasterTable.All[bossObject.bossTableNumber].PlusCount;
			SavableSingleton<SaveData>.Instance.bossGekihaList[bossObject.bossTableNumber] = 1;
			SavableSingleton<SaveData>.Instance.heroSaveData.bossCount++;
			SavableSingleton<SaveData>.Instance.playerSaveData.totalBossCount++;
			bossObject.gameObject.SetActive(false);
		}
		SavableSingleton<SaveData>.Instance.moneyData.gold += bEnemy.goldAmount;
		SavableSingleton<SaveData>.Instance.heroSaveData.totalExp += bEnemy.expAmount;
		// The level is read before CalcHeroLevel adds the new exp, so MakeResultWinText can show
		// the gain; level 5 rising to 7 shows 2Lv.
		int level = Hero.s_hero.status.level;
		Hero.s_hero.CalcHeroLevel();
		// Keeps the highest level ever reached, so a lower current level never lowers it.
		SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel = Mathf.Max(Hero.s_hero.status.level, SavableSingleton<SaveData>.Instance.playerSaveData.maxLevel);
		Header.s_header.SetMoneyText();
		battleText.SetText(MakeResultWinText(level));
		CloseEvent();
		// The 1.5 s delay lets the death effect show before WaitWin. Invoke finds the method by
		// this string, so a rename must update it.
		Invoke("WaitWin", 1.5f);
	}

	/// <summary>
	/// Runs after Win's delay, hides the death effect and hands over to BattleWin.Init, which
	/// grants and shows any drop or crystal.
	/// </summary>
	public void WaitWin()
	{
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlaySE(7);
		deathEffect.SetActive(false);
		battleWin.Init();
	}

	public void Lose()
	{
		bHero.gameObject.SetActive(false);
		deathEffect.transform.localPosition = bHero.transform.localPosition;
		deathEffect.SetActive(true);
		if (s_isTaisen)
		{
			string[] spellTextChange = new string[4] { "对战失败。", "We lost the match.", "我们输掉了比赛。", "대전에 패배했다." };
			battleText.SetText(LocalizeTextBox.SetLanguage(spellTextChange));
		}
		else
		{
			// A loss costs 2 endCount; Hukkatu returns exactly these 2 if the player revives.
			SavableSingleton<SaveData>.Instance.heroSaveData.endCount -= 2;
			SavableSingleton<SaveData>.Instance.heroSaveData.loseCount++;
			battleText.SetText(MakeResultLoseText());
			// MakeResultLoseText has already read CalcEndCount after the penalty, so the days
			// shown match this check.
			if (CommonCanvas.s_CommonCanvas.CalcEndCount() <= 0)
			{
				CommonCanvas.s_CommonCanvas.SetSceneData("Tengoku");
			}
		}
		CloseEvent();
		Invoke("WaitLose", 1.5f);
	}

	public void WaitLose()
	{
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlaySE(8);
		deathEffect.SetActive(false);
		battleLose.Init();
	}

	/// <summary>
	/// The end step shared by Win, Lose and Nigeru. It clears isBattling, hides the flee button,
	/// shows the message and saves.
	/// </summary>
	private void CloseEvent()
	{
		if (!s_isTaisen)
		{
			SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit = 100f;
		}
		isBattling = false;
		nigeruButton.gameObject.SetActive(false);
		battleText.gameObject.SetActive(true);
		SavableSingleton<SaveData>.Instance.Save();
		// FindObjectOfType returns null in a scene with no GameMaster, and the caught
		// NullReferenceException keeps that from stopping the close.
		try
		{
			Object.FindObjectOfType<GameMaster>().GirlListInit();
		}
		catch (System.NullReferenceException)
		{
		}
	}

	/// <summary>
	/// Refreshes the status panel only while statusPanelBoolInt is 1.
	/// </summary>
	public void PressWinCloseButton()
	{
		if (SavableSingleton<SaveData>.Instance.statusPanelBoolInt == 1)
		{
			CommonCanvas.s_CommonCanvas.menuPanel.statusPanel.Init();
		}
	}

	/// <summary>
	/// Builds the message as win line, level line, gold line, then remaining-days line. The level
	/// and days lines are filled only outside versus. LocalizeTextBox.SetLanguage picks one string
	/// from each four-entry array.
	/// </summary>
	private string MakeResultWinText(int beforeLevel)
	{
		string levelText = string.Empty;
		string leftCountText = string.Empty;
		if (!s_isTaisen)
		{
			int gainedLevels = Hero.s_hero.status.level - beforeLevel;
			string[] spellTextChange = new string[4]
			{
				"\n经验值" + bEnemy.expAmount + "入手了，<color=orange>" + gainedLevels + "Lv</color>提升了！！",
				"\nExp +" + bEnemy.expAmount + " <color=orange>" + gainedLevels + "Lv</color>UP!!",
				"\nExp +" + bEnemy.expAmount + " <color=orange>" + gainedLevels + "Lv</color>UP!!",
				"\nExp +" + bEnemy.expAmount + " <color=orange>" + gainedLevels + "Lv</color>UP!!"
			};
			levelText = LocalizeTextBox.SetLanguage(spellTextChange);
			int leftDays = CommonCanvas.s_CommonCanvas.CalcEndCount();
			string[] spellTextChange2 = new string[4]
			{
				"\n剩余寿命<color=red>" + leftDays + "</color>日。",
				"\n Remaining life expectancy<color=red>" + leftDays + "</color> Day.",
				"\n 剩余寿命<color=red>" + leftDays + "</color> 日期",
				"\n 남은 수명<color=red>" + leftDays + "</color> 날짜"
			};
			leftCountText = LocalizeTextBox.SetLanguage(spellTextChange2);
		}
		string expText = "战斗<color=orange>获胜</color>。";
		string moneyText = "\n金钱<color=orange>" + bEnemy.goldAmount + "</color>入手了！！";
		return expText + levelText + moneyText + leftCountText;
	}

	/// <summary>
	/// Called only on the non-versus loss path, after endCount has been lowered, so the days shown
	/// include the loss penalty.
	/// </summary>
	private string MakeResultLoseText()
	{
		string[] spellTextChange = new string[4] { "战斗失败。", "Lose...", "败", "패배" };
		string loseText = LocalizeTextBox.SetLanguage(spellTextChange);
		int leftDays = CommonCanvas.s_CommonCanvas.CalcEndCount();
		string[] spellTextChange2 = new string[4]
		{
			"\n剩余寿命<color=red>" + leftDays + "</color>日。",
			"\n Remaining life expectancy<color=red>" + leftDays + "</color> Day.",
			"\n 剩余寿命<color=red>" + leftDays + "</color> 日期",
			"\n 남은 수명<color=red>" + leftDays + "</color> 날짜"
		};
		string leftCountText = LocalizeTextBox.SetLanguage(spellTextChange2);
		return loseText + leftCountText;
	}

	/// <summary>
	/// Must run after the enemy and pet are initialised because it reads their stats and
	/// pet.atkRate.
	/// </summary>
	public void BattleStatusInit()
	{
		battleStatus = new BattleStatus();
		// The opponent's statusList[2] is subtracted from statusList[1], but the cut is capped at
		// 80%, so at least a fifth remains. With 1,000 against 5,000 the result is 200; with 1,000
		// against 300 it is 700.
		battleStatus.heroAtk = bHero.status.statusList[1] - (int)Mathf.Min(bHero.status.statusList[1] * 0.8f, bEnemy.status.statusList[2]);
		battleStatus.enemyAtk = bEnemy.status.statusList[1] - (int)Mathf.Min(bEnemy.status.statusList[1] * 0.8f, bHero.status.statusList[2]);
		// Integer math on the hero's value: heroAtk 700 with atkRate 30 gives 210.
		battleStatus.petAtk = battleStatus.heroAtk * pet.atkRate / 100L;
		// Adding 1 keeps a zero stat at log 0 instead of negative infinity.
		float heroLuckLog = Mathf.Log10(bHero.status.statusList[4] + 1L);
		float enemyLuckLog = Mathf.Log10(bEnemy.status.statusList[4] + 1L);
		// The chance is 4 × log + 1, capped at 50. A stat of 0 gives 1 and a stat of 999 gives 13;
		// the cap is reached once the log reaches 12.25.
		battleStatus.heroCritical = Mathf.Min(heroLuckLog * 4f + 1f, 50f);
		battleStatus.enemyCritical = Mathf.Min(enemyLuckLog * 4f + 1f, 50f);
		// The crit multiplier is never below 1.3x. It grows above that only once the log exceeds
		// 2.6, so log 4 gives 2.
		battleStatus.heroCriRate = Mathf.Max(heroLuckLog / 2f, 1.3f);
		battleStatus.enemyCriRate = Mathf.Max(enemyLuckLog / 2f, 1.3f);
	}

	/// <summary>
	/// Takes an instance from textPool and puts it under the pool's transform at the world
	/// position. The scale is reset to one afterwards, because reparenting can leave a changed
	/// local scale.
	/// </summary>
	public void ShowDamageText(Vector3 pos, string amountString)
	{
		GameObject instance = textPool.GetInstance();
		instance.GetComponent<DamageTextObject>().SetText(amountString);
		instance.transform.SetParent(textPool.transform);
		instance.transform.position = pos;
		instance.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Same steps as ShowDamageText, but uses the critical-hit text pool.
	/// </summary>
	public void ShowCriDamageText(Vector3 pos, string amountString)
	{
		GameObject instance = criTextPool.GetInstance();
		instance.GetComponent<DamageTextObject>().SetText(amountString);
		instance.transform.SetParent(criTextPool.transform);
		instance.transform.position = pos;
		instance.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// The Vector2 position becomes a Vector3 with z at 0.
	/// </summary>
	public void ShowHitEffect(Vector2 pos)
	{
		GameObject instance = hitEffectPool.GetInstance();
		instance.transform.SetParent(hitEffectPool.transform);
		instance.transform.position = pos;
		instance.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Sets up a normal or boss battle, then counts it, lowers endCount by 1, stores the hero's map
	/// position and saves before showing the panel.
	/// </summary>
	public override void Init()
	{
		s_isTaisen = false;
		isBattling = false;
		battleLose.gameObject.SetActive(false);
		battleWin.gameObject.SetActive(false);
		bEnemy.gameObject.SetActive(true);
		bHero.gameObject.SetActive(true);
		bHero.Init();
		if (!isBossBool)
		{
			SoundManager.Instance.PlayBGM(9);
			int enemyNumber = 0;
			if (s_gekirareBool)
			{
				enemyNumber = s_gekirareEnemyNumber;
				gekirareText.text = "超稀有！！！";
				string[] spellTextChange = new string[4] { "超稀有！！！", "ExRare!", "ExRare!", "ExRare!" };
				gekirareText.text = LocalizeTextBox.SetLanguage(spellTextChange);
				gekirareText.gameObject.SetActive(true);
			}
			else
			{
				// The int overload returns 0 to 99, so a s_mapRareRate of 5 gives the rare enemy 5
				// times in 100.
				float rareRoll = UnityEngine.Random.Range(0, 100);
				if (rareRoll < LineCanvas.s_mapRareRate)
				{
					gekirareText.gameObject.SetActive(true);
					string[] spellTextChange2 = new string[4] { "有些稀有！", "Rare!", "Rare!", "Rare!" };
					gekirareText.text = LocalizeTextBox.SetLanguage(spellTextChange2);
					enemyNumber = LineCanvas.s_mapRareNunber;
				}
				else
				{
					gekirareText.gameObject.SetActive(false);
					// The int Range excludes its maximum, and the +1 makes maxSelectEnemyNum
					// selectable.
					enemyNumber = UnityEngine.Random.Range(SavableSingleton<SaveData>.Instance.minSelectEnemyNum, SavableSingleton<SaveData>.Instance.maxSelectEnemyNum + 1);
				}
			}
			bEnemy.EnemyInit(enemyNumber, SavableSingleton<SaveData>.Instance.nowEnemyLevel);
			battleText.SetText("Lv." + SavableSingleton<SaveData>.Instance.nowEnemyLevel + "的敌人出现了！！\n点击屏幕开始战斗。");
		}
		else
		{
			SoundManager.Instance.PlayBGM(10);
			gekirareText.gameObject.SetActive(false);
			bEnemy.BossInit(bossObject.bossTableNumber, SavableSingleton<SaveData>.Instance.nowEnemyLevel, bossObject.bossRate);
			battleText.SetText("强敌出现了！！！\n点击屏幕开始战斗。");
		}
		if (SavableSingleton<SaveData>.Instance.heroSaveData.petNumber >= 0)
		{
			pet.Init();
		}
		else
		{
			pet.gameObject.SetActive(false);
		}
		// Runs after the enemy and pet are set up, since it reads both.
		BattleStatusInit();
		battleStartButton.SetActive(true);
		nigeruButton.gameObject.SetActive(false);
		nigeruCost = SavableSingleton<SaveData>.Instance.moneyData.gold / 10;
		nigeruCostText.text = "x " + nigeruCost;
		battleText.gameObject.SetActive(true);
		SavableSingleton<SaveData>.Instance.playerSaveData.totalBattleCount++;
		SavableSingleton<SaveData>.Instance.heroSaveData.battleCount++;
		// Every encounter costs 1 endCount, whether it is won, lost or fled.
		SavableSingleton<SaveData>.Instance.heroSaveData.endCount--;
		if (CommonCanvas.s_CommonCanvas.CalcEndCount() <= 0)
		{
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = Hero.s_hero.transform.position.x;
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = Hero.s_hero.transform.position.y;
		}
		else
		{
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = Hero.s_hero.transform.position.x;
			SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = Hero.s_hero.transform.position.y;
		}
		SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit = 100f;
		SavableSingleton<SaveData>.Instance.Save();
		gameObject.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
	}

	/// <summary>
	/// Starts a versus match. Hero counters and endCount are left unchanged, the flee cost is zero,
	/// and taisenBoolInt is set to 1 before saving.
	/// </summary>
	public void MbaasInit(TourokuHeroData d)
	{
		SoundManager.Instance.PlayBGM(10);
		s_isTaisen = true;
		isBattling = false;
		isBossBool = false;
		battleLose.gameObject.SetActive(false);
		battleWin.gameObject.SetActive(false);
		bEnemy.gameObject.SetActive(true);
		bHero.gameObject.SetActive(true);
		bHero.Init();
		gekirareText.gameObject.SetActive(false);
		bEnemy.TaisenInit(d);
		battleText.SetText("Lv." + d.level + "的\n「 " + d.heroName + " 」对战开始！！\n点击屏幕开始战斗。");
		if (SavableSingleton<SaveData>.Instance.heroSaveData.petNumber >= 0)
		{
			pet.Init();
		}
		else
		{
			pet.gameObject.SetActive(false);
		}
		BattleStatusInit();
		battleStartButton.SetActive(true);
		nigeruButton.gameObject.SetActive(false);
		if (s_isTaisen)
		{
			nigeruCost = 0L;
			nigeruCostText.text = "x " + nigeruCost;
		}
		else
		{
			nigeruCost = SavableSingleton<SaveData>.Instance.moneyData.gold / 10;
			nigeruCostText.text = "x " + nigeruCost;
		}
		battleText.gameObject.SetActive(true);
		SavableSingleton<SaveData>.Instance.taisenBoolInt = 1;
		SavableSingleton<SaveData>.Instance.Save();
		gameObject.SetActive(true);
		CommonCanvas.isSomeThingPanelOpen = true;
	}

	/// <summary>
	/// Outside versus, refreshes the header and map, recalculates plus amounts, and opens the game
	/// end panel once CalcEndCount reaches zero or below.
	/// </summary>
	public override void SelfClose()
	{
		SoundManager.Instance.StopSE();
		SoundManager.Instance.PlayBGM(s_backBGMNumber);
		CommonCanvas.isSomeThingPanelOpen = false;
		if (!s_isTaisen)
		{
			Header.s_header.SetBattleLimitText(SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit);
			Header.s_header.SetEndCountText();
			Object.FindObjectOfType<LineCanvas>().Init();
			CommonCanvas.s_CommonCanvas.CalcPlusAmountData();
			if (CommonCanvas.s_CommonCanvas.CalcEndCount() <= 0)
			{
				CommonCanvas.s_CommonCanvas.OpenGameEndPanel();
			}
		}
		Header.s_header.SetMoneyText();
		Hero.s_hero.touchPoint.DefaultNextPoint();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Fleeing takes the nigeruCost fixed in Init, not a tenth of the current gold. It runs
	/// CloseEvent right away and SelfClose 2 s later through NigeruEvent.
	/// </summary>
	public void Nigeru()
	{
		SoundManager.Instance.PlaySE((int)SoundObject.SeName.decision2);
		if (s_isTaisen)
		{
			battleText.SetText("放弃对战！！");
		}
		else
		{
			battleText.SetText(nigeruCost + "G的金钱换来了敌人的原谅。\n战斗次数减少了1次。\n即将结束战斗。");
			SavableSingleton<SaveData>.Instance.moneyData.gold -= nigeruCost;
		}
		isBattling = false;
		battleText.gameObject.SetActive(true);
		CloseEvent();
		Invoke("NigeruEvent", 2f);
	}

	public void NigeruEvent()
	{
		SelfClose();
	}

	/// <summary>
	/// Called when the battle starts; it swaps the start button for the flee button and hides the
	/// message.
	/// </summary>
	public void BattleStart()
	{
		isBattling = true;
		battleStartButton.SetActive(false);
		nigeruButton.gameObject.SetActive(true);
		battleText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Spends one crystal to revive the hero in the same battle without calling Init, so the enemy
	/// and battleStatus are kept. Outside versus it gives back the 2 endCount that Lose took.
	/// </summary>
	public void Hukkatu()
	{
		SavableSingleton<SaveData>.Instance.moneyData.crystal--;
		if (s_isTaisen)
		{
			SoundManager.Instance.PlayBGM(10);
		}
		else
		{
			if (isBossBool)
			{
				SoundManager.Instance.PlayBGM(10);
			}
			else
			{
				SoundManager.Instance.PlayBGM(9);
			}
			SavableSingleton<SaveData>.Instance.heroSaveData.endCount += 2;
		}
		Header.s_header.SetMoneyText();
		bHero.Init();
		bHero.gameObject.SetActive(true);
		isBattling = true;
		battleLose.gameObject.SetActive(false);
		nigeruButton.gameObject.SetActive(true);
		battleText.gameObject.SetActive(false);
		SavableSingleton<SaveData>.Instance.Save();
	}
}
