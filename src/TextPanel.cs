/*
 * Runs a modal text box that steps through talk lines and can end on a separate message. ShowText
 * resets the panel, shows the first line and sets count to the next one. Each PressBoxButton shows
 * the next line; once the lines run out, it shows the message or closes. ShowMsgText clears both
 * the list and the message, so the press after the message closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextPanel : PanelParent
{
    public Text talkText;
    public Text msgText;

    /// <summary>
    /// count is the index of the next talk line to show.
    /// </summary>
    string[] gotMsgList;
    string msgString;
    int count;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void TextInit()
    {
        // Clears whatever a previous use left behind.
        gotMsgList = null;
        msgString = null;

        talkText.text = string.Empty;
        msgText.text = string.Empty;
        count = 0;

        SoundManager.Instance.PlaySE(14);

        gameObject.SetActive(true);
        CommonCanvas.isSomeThingPanelOpen = true;
    }

    public void ShowText(string[] talkList, string msg)
    {
        TextInit();

        msgString = msg;

        talkText.gameObject.SetActive(true);
        msgText.gameObject.SetActive(false);

        gotMsgList = talkList;
        // A null talkList skips straight to the message, or to closing, through PressBoxButton.
        if (gotMsgList != null)
        {
            talkText.text = gotMsgList[count];
        }
        else
        {
            PressBoxButton();
        }

        count += 1;
    }

    public void ShowMsgText(string msg)
    {
        talkText.gameObject.SetActive(false);
        gotMsgList = null;

        msgText.gameObject.SetActive(true);
        msgText.text = msg;

        // With both cleared, the next PressBoxButton takes the null path and closes.
        msgString = null;
    }

    public void PressBoxButton()
    {
        SoundManager.Instance.PlaySE(14);

        // Reading Length serves as the null check; the catch runs after ShowMsgText or for a null
        // talkList.
        try
        {
            int lineCount = gotMsgList.Length;
        }
        catch (System.NullReferenceException)
        {
            if(msgString != null)
            {
                // Sound 15 plays only on this path, after sound 14 above.
                SoundManager.Instance.PlaySE(15);
                ShowMsgText(msgString);
            }
            else
            {
                SelfClose();
            }
            return;
        }

        // For example, with two lines count reaches 2 after the second line, so the next press
        // lands here.
        if (count >= gotMsgList.Length)
        {
            if(msgString != null)
            {
                ShowMsgText(msgString);
            }
            else
            {
                SelfClose();
                return;
            }
        }
        else
        {
            talkText.text = gotMsgList[count];
            count += 1;
        }
    }

    public override void SelfClose()
    {
        gameObject.SetActive(false);
        CommonCanvas.isSomeThingPanelOpen = false;
    }
}
