/*
 * The base class for map NPCs. Awake hides the NPC until the round game count reaches
 * tojyoEventRank, then loads its sprite set from Resources. When the Hero-tagged object collides
 * with it, it turns to face the hero and stops the hero's movement. It then calls HitedHero, which
 * subclasses override and which shows normalTalkList by default. Changer steps the walking
 * animation.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
	public int tojyoEventRank;
	public string npcImageName;
	public int defaultStateNumber;
	[Multiline] public string [] normalTalkList;
	[Multiline] public string [] engNormalList;
	[Multiline] public string [] chuNormalList;
	[Multiline] public string [] kanNormalList;

	protected bool isHitedHero = false;
	protected SpriteRenderer sp;
	protected int spriteNum;
	protected int stateNumber;
	protected int boolInt;
	protected Sprite [] charaImageList = new Sprite [12];
	protected readonly int [] intList = new int [] {
		1,0,1,2
	};

	protected string imagePassName = "NPC/";

	public virtual void Awake ()
	{
		// Rank 3 stays hidden until roundGameCount is at least 3.
		if (tojyoEventRank > SavableSingleton<SaveData>.Instance.playerSaveData.roundGameCount) {
			gameObject.SetActive (false);
			return;
		} else {
			gameObject.SetActive (true);
		}
		sp = transform.Find ("NPCImage").GetComponent<SpriteRenderer> ();
		// An empty name falls back to the sprite set named "0".
		if (npcImageName == string.Empty) {
			npcImageName = "0";
		}
		charaImageList = Resources.LoadAll<Sprite> (imagePassName + npcImageName);
		Init ();
	}

	void Init ()
	{
		stateNumber = defaultStateNumber;
	}

	public virtual void HitedHero ()
	{
		CommonCanvas.s_CommonCanvas.textPanel.ShowText (normalTalkList, null);
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		//さわったよぉぉお
		if (col.gameObject.tag == "Hero") {
			float aim = GetAim (transform.position, Hero.s_hero.transform.position);
			// The angle runs from the NPC to the hero, in degrees from −180 to 180. Hero below
			// gives 0, left gives 3, above gives 9 and right gives 6. Exactly −45 counts as right
			// and exactly 135 counts as left.
			if (aim < -45 && aim > -135) {
				stateNumber = 0;
			} else if (aim <= -135 || aim >= 135) {
				stateNumber = 3;
			} else if (aim > 45 && aim < 135) {
				stateNumber = 9;
			} else if (aim <= 45 && aim >= -45) {
				stateNumber = 6;
			}


			// Setting the hero's target to its current position stops it against the NPC.
			Hero.s_hero.touchPoint.DefaultNextPoint ();

			HitedHero ();
		}
	}

	public float GetAim (Vector2 p1, Vector2 p2)
	{
		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;
		float rad = Mathf.Atan2 (dy, dx);
		return rad * Mathf.Rad2Deg;
	}

	public void Changer ()
	{
		//画像変更
		sp.sprite = charaImageList [intList [spriteNum] + stateNumber];
		if (spriteNum < 3) {
			spriteNum++;
		} else {
			spriteNum = 0;
		}
	}
}
