using UnityEngine;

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
	/// The seconds between attacks. The hero and the enemy take it from status.speed.
	/// </summary>
	protected virtual float AtkInterval()
	{
		return 1f;
	}
}
