/*
 * Drives one row of a point-allocation panel for a single status index. All rows share a pool
 * through the statics StatusPanel.s_nokoriPoint (remaining) and s_usePoint (spent); nowPoint holds
 * this row's share. Every press moves points between the pool and the row, then asks statusPanel
 * to refresh its text and buttons. Holding a plus or minus button repeats the press from Update
 * after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusPanelContent : MonoBehaviour
{
    public StatusPanel statusPanel;

    /// <summary>
    /// Index into both statusList and pointList, set by Init.
    /// </summary>
    [HideInInspector] public int statusNumber;
    /// <summary>
    /// Points this row has taken from the shared pool since Init reset it to zero.
    /// </summary>
    [HideInInspector] public int nowPoint;

    public Text totalText;
    public Text statusText;
    public Text addText;

    public Button mainasuButton;
    public Button halfButton;
    public Button allButton;
    public Button plusButton;

    /// <summary>
    /// push means a button is down, isPlus gives the direction, and isNagaoshi marks the repeat
    /// phase.
    /// </summary>
    bool isNagaoshi;
    bool push;
    bool isPlus;
    float buttonTimer;

    void Update()
    {
        if (push)
        {
            buttonTimer += Time.deltaTime;

            if (buttonTimer > 0.6f)
            {
                isNagaoshi = true;
            }

            // The timer resets after each repeat, so the first repeat comes just past 0.6 s and
            // later ones come about every 0.03 s, limited by frame time.
            if (buttonTimer > 0.03f && isNagaoshi)
            {
                buttonTimer = 0.0f;

                if (isPlus)
                {
                    // Repeats stop when the pool is empty, or for minus when this row has nothing
                    // left to return.
                    if (StatusPanel.s_nokoriPoint > 0)
                    {
                        PressPlusButton();
                    }
                }
                else
                {
                    if (nowPoint > 0)
                    {
                        PressMainasuButton();
                    }
                }
            }
        }
    }

    public void PushDown()
    {
        isPlus = true;
        push = true;
    }

    /// <summary>
    /// Both release handlers clear the same hold state, so either one ends a repeat.
    /// </summary>
    public void PushUp()
    {
        isNagaoshi = false;
        push = false;
        buttonTimer = 0.0f;
    }

    public void PushDownMainasu()
    {
        isPlus = false;
        push = true;
    }

    public void PushUpMainasu()
    {
        isNagaoshi = false;
        push = false;
        buttonTimer = 0.0f;
    }

    public void Init( int index )
    {
        statusNumber = index;
        nowPoint = 0;

        totalText.text = Hero.s_hero.status.statusList[statusNumber].ToString();
        statusText.text = "" + SavableSingleton<SaveData>.Instance.heroSaveData.pointList[statusNumber];
        addText.text = "" + string.Empty;

        // Minus starts disabled because nowPoint was just reset to zero.
        mainasuButton.interactable = false;

        CheckPlusButton();
    }

    public void PressPlusButton()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);

        // Each press moves one point, keeping s_nokoriPoint + s_usePoint constant.
        StatusPanel.s_nokoriPoint--;

        StatusPanel.s_usePoint++;
        nowPoint++;

        addText.text = "+" + nowPoint;
        mainasuButton.interactable = true;

        statusPanel.SetFuriwakeText();
        statusPanel.CheckButtons();
    }

    public void AllPlusButton()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);

        // Moves the whole remaining pool into this row and leaves it at zero.
        StatusPanel.s_usePoint += StatusPanel.s_nokoriPoint;

        nowPoint += StatusPanel.s_nokoriPoint;

        StatusPanel.s_nokoriPoint = 0;

        addText.text = "+" + nowPoint;
        mainasuButton.interactable = true;

        statusPanel.SetFuriwakeText();
        statusPanel.CheckButtons();
    }

    public void HalfPlusButton()
    {
        // Half is rounded down but never below 1: 7 remaining gives 3, and 1 remaining gives 1
        // instead of 0.
        int half = StatusPanel.s_nokoriPoint / 2;

        if(half == 0)
        {
            half = 1;
        }

        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);

        StatusPanel.s_usePoint += half;

        nowPoint += half;

        StatusPanel.s_nokoriPoint -= half;

        addText.text = "+" + nowPoint;
        mainasuButton.interactable = true;

        statusPanel.SetFuriwakeText();
        statusPanel.CheckButtons();
    }

    public void PressMainasuButton()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);

        StatusPanel.s_nokoriPoint++;
        StatusPanel.s_usePoint--;

        nowPoint--;

        // Once the row is back to zero, the label clears and minus is disabled.
        if(nowPoint <= 0)
        {
            addText.text = string.Empty;
        }
        else
        {
            addText.text = "+" + nowPoint;
        }

        if (nowPoint <= 0)
        {
            mainasuButton.interactable = false;
        }

        statusPanel.SetFuriwakeText();
        statusPanel.CheckButtons();
    }

    public void CheckPlusButton()
    {
        // Plus, half and all are enabled only while the shared pool is positive.
        if(StatusPanel.s_nokoriPoint <= 0)
        {
            halfButton.interactable = false;
            allButton.interactable = false;
            plusButton.interactable = false;
        }
        else
        {
            halfButton.interactable = true;
            allButton.interactable = true;
            plusButton.interactable = true;
        }
    }
}
