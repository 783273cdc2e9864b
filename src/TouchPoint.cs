/*
 * Moves the hero toward the last touched world point while the camera follows. LateUpdate reads a
 * held press, sets the target, shows the marker and picks a facing. FixedUpdate moves toward that
 * target and eases the camera. Both do nothing while a panel is open. Moving drains the battle
 * limit at rate 10 and holding the screen drains it at rate 40. Changer animates from the sprite
 * set taken in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TouchPoint : MonoBehaviour
{
	public Camera mainCamera;
	public GameObject nextPoint;
	public Transform cameraPoint;

	Vector2 vec;
	[HideInInspector]
		public int stateNumber;

	SpriteRenderer sp;
	int spriteNum;
	Sprite[] charaImageList;

	//勇者の速さ
	private float speed = 9.0f;

	//勇者の画像えらぶやつ
	readonly int [] intList = new int [] {
		1,0,1,2
	};



	/* ✪ プライベート メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ *
	 * ✪ プライベート メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ *
	 * ✪ プライベート メソッド ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ ✪ */

	void Awake ()
	{
		Init ();
	}

	void Start ()
	{
		//onEnableにするとロゴアニメーションが始まらない
		SetHeroImage ();
	}

	public void SetHeroImage ()
	{
		// Takes the sprite array currently held by CommonCanvas; Changer indexes it.
		charaImageList = CommonCanvas.s_CommonCanvas.nowGirlImageList;
	}

	public void Init ()
	{
		sp = transform.Find ("CharaImage").GetComponent<SpriteRenderer> ();

		DefaultNextPoint ();
			
		// The marker and camera are kept across scene loads together with the persistent hero.
		DontDestroyOnLoad (nextPoint);
		DontDestroyOnLoad (mainCamera);
	}

	void FixedUpdate ()
	{
		if (!CommonCanvas.isSomeThingPanelOpen) {
			mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, cameraPoint.position, 7f * Time.deltaTime);

			// Each physics step advances at most speed/100, that is 0.09 units.
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 (vec.x, vec.y), speed / 100);

			//そこについたって事でいいのかな？
			if (Vector2.Distance (transform.position, vec) < 0.12f) {
				nextPoint.SetActive (false);
			} else {
				Hero.s_hero.CalcBattleLimit (10);
			}
		}
	}

	void LateUpdate ()
	{
		if (Input.GetMouseButton (0) && !CommonCanvas.isSomeThingPanelOpen) {
			// Each frame the screen is held drains the limit at the faster rate, 40.
			Hero.s_hero.CalcBattleLimit (40);

			//タッチされた位置取得
			vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			//次の場所をタッチされた位置にセット
			nextPoint.transform.position = vec;
			//次の場所を表示
			nextPoint.SetActive (true);

			//その場所からの角度取得
			float aim = GetAim (transform.position, vec);
			// The facing quadrants match NPC.OnCollisionEnter2D: 0 down, 3 left, 9 up, 6 right.
			if (aim < -45 && aim > -135) {
				stateNumber = 0;
			} else if (aim <= -135 || aim >= 135) {
				stateNumber = 3;
			} else if (aim > 45 && aim < 135) {
				stateNumber = 9;
			} else if (aim <= 45 && aim >= -45) {
				stateNumber = 6;
			}
		}
	}

	public void WaitHero ()
	{
		StartCoroutine ("WaitHeroCol");
	}

	IEnumerator WaitHeroCol ()
	{
		yield return new WaitForSeconds (0.2f);
	}

	public void DefaultNextPoint ()
	{
		//次ポイント初期化
		vec = transform.position;
		nextPoint.transform.position = vec;
		nextPoint.SetActive (false);
	}

	//stateNumber指定するための公式見たいなやつ
	public float GetAim (Vector2 p1, Vector2 p2)
	{
		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;
		float rad = Mathf.Atan2 (dy, dx);
		return rad * Mathf.Rad2Deg;
	}

	public void Changer ()
	{
		//勇者画像変更
		sp.sprite = charaImageList [intList [spriteNum] + stateNumber];
		if (spriteNum < 3) {
			spriteNum++;
		} else {
			spriteNum = 0;
		}
	}
}
