using UnityEngine;
using UnityEngine.UI;

public class BattleCharacter : MonoBehaviour
{
	[HideInInspector]
	public float atkTimer;
	public Transform speedBar;
	[HideInInspector]
	public Animator anim;

	public virtual void Init()
	{
		atkTimer = 0f;
		anim = GetComponent<Animator>();
	}

	public virtual void Atk()
	{
		anim.SetTrigger("Atk");
	}

	public virtual void CalcSpeedBar()
	{
		speedBar.localScale = new Vector3(Mathf.Min(atkTimer / AtkInterval(), 1f), 1f, 1f);
	}

	/// <summary>
	/// The seconds between attacks. The hero and the enemy take it from status.speed, the pet from
	/// its speed.
	/// </summary>
	protected virtual float AtkInterval()
	{
		return 1f;
	}

	/// <summary>
	/// The fighters' timer: while the fight goes on, and not on the start, win and lose screens,
	/// they attack every AtkInterval.
	/// </summary>
	protected void UpdateAtkTimer()
	{
		if (CommonCanvas.s_CommonCanvas.battlePanel.isBattling)
		{
			atkTimer += Time.deltaTime;
			CalcSpeedBar();
			if (atkTimer >= AtkInterval())
			{
				atkTimer = 0f;
				Atk();
			}
		}
	}

	/// <summary>
	/// A hit of any fighter: a critical by the percent chance multiplies it by criRate, then it
	/// varies from x1 to x1.2. A float Range excludes nothing, so 100 gives 100 to 120.
	/// </summary>
	protected static long HitAmount(long atk, float critical, float criRate, out bool isCri)
	{
		isCri = UnityEngine.Random.Range(0f, 100f) <= critical;
		if (isCri)
		{
			atk = (long)(atk * criRate);
		}
		return (long)UnityEngine.Random.Range(atk, atk * 1.2f);
	}

	/// <summary>
	/// Lowers HP and shows the damage. True when this hit ends the fight.
	/// </summary>
	protected bool TakeDamage(CharaStatus status, Text hpText, bool isCri, long amount)
	{
		BattlePanel battlePanel = CommonCanvas.s_CommonCanvas.battlePanel;
		status.nowHp = System.Math.Max(0L, status.nowHp - amount);
		if (isCri)
		{
			battlePanel.ShowCriDamageText(transform.position, amount.ToString());
		}
		else
		{
			battlePanel.ShowDamageText(transform.position, amount.ToString());
		}
		battlePanel.ShowHitEffect(transform.position);
		SoundManager.Instance.PlaySE(isCri ? 6 : 5);
		ShowHp(status, hpText);
		return status.nowHp <= 0 && battlePanel.isBattling;
	}

	protected static void ShowHp(CharaStatus status, Text hpText)
	{
		hpText.text = "HP " + status.nowHp + "/" + status.statusList[0];
	}
}
