/*
 * Shows the ranking list. Init removes old rows, marks a panel as open, and requests data from
 * MbaasManager when none is cached. Update then polls until MbaasManager.s_rankingList is set and
 * builds one RankingContent row per entry, once.
 */
using UnityEngine;
using UnityEngine.UI;
public class RankingPanel : PanelParent
{
    public Transform contentBG;
    public RankingContent rankingContent;
    bool isShowRanking = false;

    private void Update()
    {
        if (MbaasManager.s_rankingList != null && !isShowRanking)
        {
            for (int i = 0; i < MbaasManager.s_rankingList.Count; i++)
            {
                RankingContent rc = Instantiate(rankingContent);
                rc.transform.SetParent(contentBG);
                rc.transform.localPosition = Vector3.zero;
                rc.transform.localScale = Vector3.one;
                rc.Init(i,MbaasManager.s_rankingList[i]);
            }

            Vector2 prevSize = contentBG.GetComponent<RectTransform>().sizeDelta;
            // Each row takes 53 units, plus 20 in total, so 10 entries give a content height of
            // 550.
            contentBG.GetComponent<RectTransform>().sizeDelta = new Vector2(prevSize.x, 53 * MbaasManager.s_rankingList.Count + 20);

            isShowRanking = true;
        }
    }


    public override void Init()
    {
        isShowRanking = false;
        foreach (Transform child in contentBG.transform)
        {
            Destroy(child.gameObject);
        }

        CommonCanvas.isSomeThingPanelOpen = true;

        // A cached list is reused, so reopening shows the rankings fetched earlier instead of
        // requesting new ones.
        if (MbaasManager.s_rankingList == null)
        {
            MbaasManager.GetRankingData();
        }

        
        base.Init();
    }

    public override void SelfClose()
    {
        CommonCanvas.isSomeThingPanelOpen = false;
        base.SelfClose();
    }

}
