using UnityEngine;

/// <summary>
/// The fade into a battle, kept across scenes.
/// </summary>
public class FadeCanvas : MonoBehaviour
{
    public static FadeCanvas s_FadeCanvas;
    public GameObject fadeImage;

    // The opponent of a match, or null for a normal battle.
    private TourokuHeroData taisenData;

    void Awake()
    {
        s_FadeCanvas = this;
        DontDestroyOnLoad(gameObject);
    }

    public void FadeBattle()
    {
        StartFade(null);
    }

    public void FadeTaisenBattle(TourokuHeroData opponent)
    {
        StartFade(opponent);
    }

    /// <summary>
    /// Marks a panel open at once, so the walk stops and no second fade starts.
    /// </summary>
    private void StartFade(TourokuHeroData opponent)
    {
        taisenData = opponent;
        CommonCanvas.isSomeThingPanelOpen = true;
        fadeImage.SetActive(true);
        Invoke("EndFade", 0.5f);
    }

    private void EndFade()
    {
        fadeImage.SetActive(false);
        if (taisenData == null)
        {
            CommonCanvas.s_CommonCanvas.battlePanel.Init();
        }
        else
        {
            CommonCanvas.s_CommonCanvas.battlePanel.MbaasInit(taisenData);
        }
    }
}
