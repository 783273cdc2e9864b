using UnityEngine;

/// <summary>
/// The base of the panels. Top panels clear CommonCanvas.isSomeThingPanelOpen themselves.
/// </summary>
public class PanelParent : MonoBehaviour
{
    public virtual void Init()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.label1);
        gameObject.SetActive(true);
        CommonCanvas.isSomeThingPanelOpen = true;
    }

    public virtual void SelfClose()
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.cancel9);
        gameObject.SetActive(false);
    }
}
