using UnityEngine;
using UnityEngine.UI;

public class BattleHero : BattleCharacter
{
	public CharaStatus status;
	public BattlePanel battlePanel;
	public Text hpText;

	public override void Init()
	{
		base.Init();
		status = new CharaStatus();
		status.level = Hero.s_hero.status.level;
		// Starts at full HP, so a revive through Hukkatu heals completely.
		status.HeroStatusInit();
		CalcSpeedBar();
		SetHpText();
	}

	private void Update()
	{
		if (battlePanel.isBattling)
		{
			atkTimer += Time.deltaTime;
			CalcSpeedBar();
			if (atkTimer >= status.speed)
			{
				atkTimer = 0f;
				Atk();
			}
		}
	}

	public override void Atk()
	{
		base.Atk();
		long num = battlePanel.battleStatus.heroAtk;
		bool isCri = false;
		if (UnityEngine.Random.Range(0f, 100f) <= battlePanel.battleStatus.heroCritical)
		{
			isCri = true;
			num = (long)((float)num * battlePanel.battleStatus.heroCriRate);
		}
		num = (long)UnityEngine.Random.Range((float)num, (float)num * 1.2f);
		battlePanel.bEnemy.Damage(isCri, num);
	}

	public void Damage(bool isCri, long amount)
	{
		status.nowHp = System.Math.Max(0L, status.nowHp - amount);
		if (isCri)
		{
			battlePanel.ShowCriDamageText(base.transform.position, amount.ToString());
		}
		else
		{
			battlePanel.ShowDamageText(base.transform.position, amount.ToString());
		}
		battlePanel.ShowHitEffect(base.transform.position);
		Hero.s_hero.DamageEffect();
		SoundManager.Instance.PlaySE(isCri ? 6 : 5);
		SetHpText();
		if (status.nowHp <= 0 && battlePanel.isBattling)
		{
			battlePanel.isBattling = false;
			battlePanel.Lose();
		}
	}

	protected override float AtkInterval()
	{
		return status.speed;
	}

	private void SetHpText()
	{
		hpText.text = "HP " + status.nowHp + "/" + status.statusList[0];
	}
}
