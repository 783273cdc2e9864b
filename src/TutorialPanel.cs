/*
 * Shows a numbered, localized tutorial title with its text, adding 10 crystal and saving each time
 * TutorialInit runs. CloseAnimation fires the Close trigger and calls SelfClose 0.5 seconds later,
 * which clears CommonCanvas.isSomeThingPanelOpen.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialPanel : PanelParent
{
    [SerializeField]
    Text titleText;
    [SerializeField]
    Text discText;

    [SerializeField]
    Animator anim;

    public void TutorialInit(int tutorialNum , string disc)
    {
        string[] tutoTitle = new string[] { "教学" + tutorialNum, "Tutorial" + tutorialNum, "教程" + tutorialNum, "튜토리얼" + tutorialNum };
        titleText.text = LocalizeTextBox.SetLanguage(tutoTitle);
        discText.text = disc;
        SavableSingleton<SaveData>.Instance.moneyData.crystal += 10;
        SavableSingleton<SaveData>.Instance.Save();
        Header.s_header.SetMoneyText();
        base.Init();
    }

    public void CloseAnimation()
    {
        anim.SetTrigger("Close");
        // Invoke finds SelfClose by name, so that method must keep its name.
        Invoke("SelfClose", 0.5f);
    }

    public override void SelfClose()
    {
        CommonCanvas.isSomeThingPanelOpen = false;
        base.SelfClose();
    }
}
