/*
 * A pet fighter for BattleCharacter. Init loads the pet chosen by heroSaveData.petNumber, its wait
 * and attack sprites from Resources, and its size, speed and atkRate. Update advances the attack
 * timer. Atk hits the enemy with battleStatus.petAtk. Changer and AtkChanger move the sprite one
 * frame per call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pet : BattleCharacter
{
	private Image petImage;
	private int spriteNum;
	private int atkSpriteNum;
	/// <summary>
	/// Frame order 0,1,2,3,2,1 plays the wait loop forward and back, so at least four wait sprites
	/// must exist.
	/// </summary>
	private int[] intList = new int[6] { 0, 1, 2, 3, 2, 1 };
	private Sprite[] waitImageList;
	private Sprite[] attackImageList;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public int atkRate;
	[HideInInspector]
	public bool isAttack;

	private void Awake()
	{
	}

	public override void Init()
	{
		base.Init();
		gameObject.SetActive(true);
		PetMaster petMaster = CommonCanvas.s_CommonCanvas.petMasterTable.All[SavableSingleton<SaveData>.Instance.heroSaveData.petNumber];
		waitImageList = Resources.LoadAll<Sprite>("Pet/" + petMaster.ImageString + "/wait");
		attackImageList = Resources.LoadAll<Sprite>("Pet/" + petMaster.ImageString + "/attack");
		// 1.4 × the first wait sprite's width, capped at 150: width 100 gives 140, and width 120
		// gives 150.
		float size = Mathf.Min(waitImageList[0].textureRect.width * 1.4f, 150f);
		petImage = transform.Find("PetImage").GetComponent<Image>();
		petImage.rectTransform.sizeDelta = new Vector2(size, size);
		speed = petMaster.Speed;
		atkRate = petMaster.RateAtk;
		CalcSpeedBar();
	}

	private void Start()
	{
	}

	private void Update()
	{
		UpdateAtkTimer();
	}

	/// <summary>
	/// Gives the pet's own speed to BattleCharacter as its attack interval.
	/// </summary>
	protected override float AtkInterval()
	{
		return speed;
	}

	public override void Atk()
	{
		base.Atk();
		SoundManager.Instance.PlaySE(16);
		anim.SetBool("Attack", true);
		bool isCri;
		// Pet hits use the hero's critical chance and multiplier, so the hero's stats set the
		// pet's critical hits too.
		long damage = HitAmount(CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.petAtk, CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.heroCritical, CommonCanvas.s_CommonCanvas.battlePanel.battleStatus.heroCriRate, out isCri);
		CommonCanvas.s_CommonCanvas.battlePanel.bEnemy.Damage(isCri, damage);
	}

	/// <summary>
	/// The bar's x scale is atkTimer / speed, so 1.5 of 3 shows half. A timer at or past speed is
	/// clamped to speed and shows a full bar.
	/// </summary>
	public override void CalcSpeedBar()
	{
		if (atkTimer <= 0f)
		{
			speedBar.localScale = new Vector3(0f, 1f, 1f);
		}
		else if (atkTimer >= speed)
		{
			speedBar.localScale = Vector3.one;
			atkTimer = speed;
		}
		else
		{
			speedBar.localScale = new Vector3(atkTimer / speed, 1f, 1f);
		}
	}

	/// <summary>
	/// Shows the next attack sprite on each call; the call after the last sprite resets the index
	/// and clears Attack and isAttack.
	/// </summary>
	public void AtkChanger()
	{
		if (atkSpriteNum < attackImageList.Length)
		{
			petImage.sprite = attackImageList[atkSpriteNum];
			atkSpriteNum++;
		}
		else
		{
			atkSpriteNum = 0;
			anim.SetBool("Attack", false);
			isAttack = false;
		}
	}

	/// <summary>
	/// spriteNum cycles 0 to 5 through intList.
	/// </summary>
	public void Changer()
	{
		petImage.sprite = waitImageList[intList[spriteNum]];
		if (spriteNum < 5)
		{
			spriteNum++;
		}
		else
		{
			spriteNum = 0;
		}
	}
}
