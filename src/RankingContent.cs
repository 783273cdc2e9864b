/*
 * Fills one ranking row from a TourokuHeroData entry with the hero image, localized place, name
 * and level, and tints the row red when the entry's userId is the player's own.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingContent : MonoBehaviour
{
    [SerializeField]
    Text noText;
    [SerializeField]
    Text nameText;
    [SerializeField]
    Text levelText;
    [SerializeField]
    Image characterImage;

    public void Init(int no,TourokuHeroData d)
    {
        characterImage.sprite = Resources.Load<Sprite>("Hero/" + d.girlNumber);
        if(d.userId == SavableSingleton<SaveData>.Instance.playerSaveData.userId)
        {
            GetComponent<Image>().color = new Color32(255, 60, 60, 255);
        }
        // no is zero-based, so the first entry shows as 1.
        string[] noList = new string[] { (no + 1).ToString() + "名", (no + 1).ToString(), (no + 1).ToString(), (no + 1).ToString() };
        noText.text = LocalizeTextBox.SetLanguage(noList);
        nameText.text = d.heroName;
        levelText.text = "Lv." + d.level;
    }
}
