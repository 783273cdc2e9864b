/*
 * Controls a boss placed on the map. At Start it hides itself if save data marks it as defeated;
 * otherwise it loads and shows its sprite. When it touches the hero, it flags a boss battle on the
 * shared battle panel, hands itself over, and fades into battle.
 */
using UnityEngine;

public class BossObject : MonoBehaviour
{
    public int bossTableNumber;
    [SerializeField]
    bool isMugen;
    public SpriteRenderer bossImage;
    /// <summary>
    /// All bosses share this field, and each one's Start overwrites it, so with several bosses it
    /// holds the value of whichever started last.
    /// </summary>
    public static bool isMugenBoss = false;
    public float bossRate = 1f;

    void Awake()
    {
        
    }

    void Start()
    {
        
        
        if (isMugen)
        {
            isMugenBoss = true;
            if (SavableSingleton<SaveData>.Instance.mugenBossGekihaBoolInt == 1)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            isMugenBoss = false;
            if (SavableSingleton<SaveData>.Instance.bossGekihaList[bossTableNumber] != 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                bossImage.sprite = Resources.Load<Sprite>("teki/" + CommonCanvas.s_CommonCanvas.bossMasterTable.All[bossTableNumber].ImageString);
                gameObject.SetActive(true);
            }
        }


    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Hero")
        {
            CommonCanvas.s_CommonCanvas.battlePanel.isBossBool = true;

            CommonCanvas.s_CommonCanvas.battlePanel.bossObject = this;

            FadeCanvas.s_FadeCanvas.FadeBattle();

        }
    }
}
