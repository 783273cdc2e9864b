/*
 * The hero's side of a battle: Init starts a new status at the overworld hero's level, and Update
 * keeps the attack timer running. Each attack hits the panel's enemy using the hero values in
 * battleStatus, and when TakeDamage returns true the battle stops and Lose is called.
 */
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
		ShowHp(status, hpText);
	}

	private void Update()
	{
		UpdateAtkTimer();
	}

	public override void Atk()
	{
		base.Atk();
		bool isCri;
		long damage = HitAmount(battlePanel.battleStatus.heroAtk, battlePanel.battleStatus.heroCritical, battlePanel.battleStatus.heroCriRate, out isCri);
		battlePanel.bEnemy.Damage(isCri, damage);
	}

	public void Damage(bool isCri, long amount)
	{
		Hero.s_hero.DamageEffect();
		if (TakeDamage(status, hpText, isCri, amount))
		{
			battlePanel.isBattling = false;
			battlePanel.Lose();
		}
	}

	protected override float AtkInterval()
	{
		return status.speed;
	}
}
