/*
 * Builds one EnemyHeroContent row for each entry in TengokuCanvas.dList, shows the player's gold,
 * and sizes the content container to fit the rows. Init destroys the old rows before creating new
 * ones, so reopening the panel does not stack duplicate rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHeroPanel : PanelParent
{
    public Transform contentParent;
    public EnemyHeroContent content;

    public Text goldText;

    private int count;
    // The scene's height, kept from the first open so fewer rows bring it back.
    private float defaultHeight = -1f;

    public override void Init()
    {

        ChildDestroy();

        // dList must be non-null here; TengokuCanvas sets it to null on Start until data arrives.
        count = TengokuCanvas.dList.Count;

        for (int i = 0; i < count; i++)
        {
            EnemyHeroContent ehc = Instantiate(content);
            ehc.transform.SetParent(contentParent);
            // SetParent keeps the world scale by default, so the local scale is reset to one.
            ehc.transform.localScale = Vector3.one;
            ehc.Init(i);
        }


        goldText.text = "GOLD: " + SavableSingleton<SaveData>.Instance.moneyData.gold + "G";

        SetParentHeight();

        base.Init();
    }

    public override void SelfClose()
    {
        CommonCanvas.isSomeThingPanelOpen = false;
        base.SelfClose();
    }

    void SetParentHeight()
    {

        Vector2 prevSize = contentParent.GetComponent<RectTransform>().sizeDelta;
        if (defaultHeight < 0f) defaultHeight = prevSize.y;

        if (count <= 6)
        {
            contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(prevSize.x, defaultHeight);
        }
        else
        {
            // Ten rows give 92*10+40 = 960; six rows or fewer use the height recorded on the first
            // call.
            contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(prevSize.x, 92* count+40);
        }
    }

    void ChildDestroy()
    {
        foreach (Transform child in contentParent.transform)
        {
            // Destroy is deferred to the end of the frame, so the old children still exist while
            // the new ones are being added.
            Destroy(child.gameObject);
        }
    }
}
