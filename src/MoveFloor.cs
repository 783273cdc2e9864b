using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveFloor : MonoBehaviour
{
    public string nextFloorName;
    public int nextFloorPointNum;


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            SoundManager.Instance.PlaySE((int)SoundObject.SeName.enter);
            // The start point index must exist in the next scene's GameMaster.startPointList.
            // The next floor starts at its start point, not where the last battle began.
            SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX = 0;
            SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY = 0;
            CommonCanvas.s_CommonCanvas.SetSceneData(nextFloorName);
            GameMaster.s_StartPointNumber = nextFloorPointNum;
            SceneManager.LoadScene(nextFloorName);
        }
    }
}
