/*
 * Option menu panel. Start copies the saved BGM and sound-effect settings into the toggles. A
 * toggle change writes 1 or 0 to save data, passes it to SoundManager and saves. Other buttons
 * open or close the give-up and credit panels, and GameEnd deletes the save data.
 */
using UnityEngine;
using UnityEngine.UI;
public class OptionPanel : PanelParent
{
    public Toggle bgmToggle;
    public Toggle seToggle;

    public GameObject akirameruPanel;
    public GameObject creditPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Only the off state is copied, so when the saved value is not 0 the toggle keeps whatever
        // state the scene gave it.
        if (SavableSingleton<SaveData>.Instance.bgmBoolInt == 0)
        {
            bgmToggle.isOn = false;
        }
        if (SavableSingleton<SaveData>.Instance.seBoolInt == 0)
        {
            seToggle.isOn = false;
        }
    }

    public override void Init()
    {
        base.Init();
    }

    public void ChangeBGM()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
        if (bgmToggle.isOn) {
            // The stored value is 1 for on and 0 for off, the same integer passed to SetbgmMute.
            SavableSingleton<SaveData>.Instance.bgmBoolInt = 1;
        }
        else
        {
            SavableSingleton<SaveData>.Instance.bgmBoolInt = 0;
        }
        SoundManager.Instance.SetbgmMute(SavableSingleton<SaveData>.Instance.bgmBoolInt);
        SavableSingleton<SaveData>.Instance.Save();

    }

    public void ChangeSE()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
        if (seToggle.isOn)
        {
            SavableSingleton<SaveData>.Instance.seBoolInt = 1;
        }
        else
        {
            SavableSingleton<SaveData>.Instance.seBoolInt = 0;
        }
        SoundManager.Instance.SetseMute(SavableSingleton<SaveData>.Instance.seBoolInt);
        SavableSingleton<SaveData>.Instance.Save();
    }

    public void OpenAkirameruPanel()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
        akirameruPanel.SetActive(true);
    }
    public void OpenCreditPanel()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
        creditPanel.SetActive(true);
    }
    public void CloseAkirameruPanel()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.cancel9);
        akirameruPanel.SetActive(false);
    }
    public void CloseCreditPanel()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.cancel9);
        creditPanel.SetActive(false);
    }

    public void GameEnd()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
        // Deletes the save through TengokuCanvas, then closes the give-up panel, this panel and
        // the menu panel, in that order.
        TengokuCanvas.DeleteSaveData();
        akirameruPanel.SetActive(false);
        gameObject.SetActive(false);
        CommonCanvas.s_CommonCanvas.menuPanel.SelfClose();
    }

    public override void SelfClose()
    {
        base.SelfClose();
    }
}
