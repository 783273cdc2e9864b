using UnityEngine;
using UnityEngine.UI;

public class BattleEnemy : BattleCharacter
{
	public CharaStatus status = new CharaStatus();
	public BattlePanel battlePanel;
	public Image enemyImage;
	public Text hpText;
	[HideInInspector]
	public long goldAmount;
	[HideInInspector]
	public long expAmount;
	public bool isDrop;
	public int dropSyurui;
	public int dropNumber;

	public void EnemyInit(int enemyNumber, int level)
	{
		Init();
		EnemyMaster enemyMaster = CommonCanvas.s_CommonCanvas.enemyMasterTable.All[enemyNumber];
		status.EnemyStatusInit(level, enemyMaster.StatusType);
		enemyImage.sprite = Resources.Load<Sprite>("teki/" + enemyMaster.ImageString);
		SetReward(level, 1);
		// The drop comes from the zone the hero last entered.
		isDrop = UnityEngine.Random.Range(0f, 100f) < ChangeLine.s_dropRate;
		dropSyurui = ChangeLine.s_soubiSyurui;
		dropNumber = ChangeLine.s_soubiNum;
		CalcSpeedBar();
		ShowHp(status, hpText);
	}

	public void BossInit(int table, int level, float rate)
	{
		Init();
		BossMaster bossMaster = CommonCanvas.s_CommonCanvas.bossMasterTable.All[table];
		status.EnemyStatusInit(level, bossMaster.StatusType);
		for (int i = 0; i < status.statusList.Length; i++)
		{
			status.statusList[i] = (long)(status.statusList[i] * rate);
		}
		status.nowHp = status.statusList[0];
		enemyImage.sprite = Resources.Load<Sprite>("teki/" + bossMaster.ImageString);
		SetReward(level, 5);
		isDrop = false;
		CalcSpeedBar();
		ShowHp(status, hpText);
	}

	public void TaisenInit(TourokuHeroData d)
	{
		Init();
		status.TourokuStatusInit(d);
		status.level = d.level;
		enemyImage.sprite = Resources.Load<Sprite>("Hero/" + d.girlNumber);
		goldAmount = d.gold;
		expAmount = 0L;
		isDrop = false;
		CalcSpeedBar();
		ShowHp(status, hpText);
	}

	/// <summary>
	/// Level 1 gives 6 exp, so a level-1 hero reaches level 2 (17 exp) after 3 fights. The
	/// accessories add their EXP and gold percent.
	/// </summary>
	private void SetReward(int level, int rate)
	{
		expAmount = (long)level * 6L * rate * (CommonCanvas.s_CommonCanvas.akuseAbility.addExpRate + 100) / 100;
		goldAmount = (long)level * 5L * rate * (CommonCanvas.s_CommonCanvas.akuseAbility.addGoldRate + 100) / 100;
	}

	private void Update()
	{
		UpdateAtkTimer();
	}

	public override void Atk()
	{
		base.Atk();
		bool isCri;
		long damage = HitAmount(battlePanel.battleStatus.enemyAtk, battlePanel.battleStatus.enemyCritical, battlePanel.battleStatus.enemyCriRate, out isCri);
		battlePanel.bHero.Damage(isCri, damage);
	}

	public void Damage(bool isCri, long amount)
	{
		if (TakeDamage(status, hpText, isCri, amount))
		{
			battlePanel.isBattling = false;
			battlePanel.Win();
		}
	}

	protected override float AtkInterval()
	{
		return status.speed;
	}
}
