/*
 * Sends the hero to the next endless floor scene on contact. It raises the saved floor number by
 * addAmount, clears the endless boss defeated flag so BossObject shows that boss again, saves, and
 * then loads the scene at the chosen start point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MugenMoveFloor : MonoBehaviour
{
    public string nextFloorName;
    public int nextFloorPointNum;

    [SerializeField]
    int addAmount = 1;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            SoundManager.Instance.PlaySE((int)SoundObject.SeName.enter);

            // With addAmount 1, floor 3 becomes floor 4, which raises every MugenChangeLine level
            // by 15000.
            SavableSingleton<SaveData>.Instance.nowMugenFloorNumber += addAmount;
            SavableSingleton<SaveData>.Instance.mugenBossGekihaBoolInt = 0;
            SavableSingleton<SaveData>.Instance.Save();

            // The next floor starts at its start point, not where the last battle began.
            SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = 0;
            SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = 0;
            CommonCanvas.s_CommonCanvas.SetSceneData(nextFloorName);
            GameMaster.s_StartPointNumber = nextFloorPointNum;
            SceneManager.LoadScene(nextFloorName);
        }
    }
}
