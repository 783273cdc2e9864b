/*
 * Moves the hero and the main camera to the saved hero position, or to this start point when the
 * saved position is exactly (0, 0), then calls DefaultNextPoint on the hero's touchPoint.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour
{

    public void SetPoint()
    {
        float posX = SavableSingleton<SaveData>.Instance.heroSaveData.heroPosX;
        float posY = SavableSingleton<SaveData>.Instance.heroSaveData.heroPosY;
        // (0, 0) stands for no saved position, which the floor-moving triggers write before
        // loading; a hero saved exactly at the origin also lands here.
        if(posX == 0 && posY == 0)
        {
            Hero.s_hero.transform.position = this.transform.position;
            Vector3 save = Camera.main.transform.position;
            Camera.main.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, save.z);

        }
        else
        {
            Hero.s_hero.transform.position = new Vector3(posX, posY,0);
            Vector3 save = Camera.main.transform.position;
            Camera.main.transform.position = new Vector3(posX, posY, save.z);
        }
        
        

        Hero.s_hero.touchPoint.DefaultNextPoint();
    }
}
