/*
 * Shows a tutorial once. Awake hides the trigger if its tutorialBoolInt entry is already nonzero.
 * When the hero touches it, it opens the tutorial panel with discString, sets the entry to 1,
 * saves and hides itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialLine : MonoBehaviour
{
    [SerializeField]
    int tutorialNum;

    [SerializeField,Multiline]
    public string discString;
    [SerializeField, Multiline]
    public string engString;
    [SerializeField, Multiline]
    public string chuString;
    [SerializeField, Multiline]
    public string kanString;

    private void Awake()
    {
        if (SavableSingleton<SaveData>.Instance.tutorialBoolInt[tutorialNum] != 0)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero")
        {
            CommonCanvas.s_CommonCanvas.tutorialPanel.TutorialInit(tutorialNum, discString);
            SavableSingleton<SaveData>.Instance.tutorialBoolInt[tutorialNum] = 1;
            // Saving at once keeps the tutorial from appearing again after a reload.
            SavableSingleton<SaveData>.Instance.Save();

            gameObject.SetActive(false);
        }
    }

    
}
