/*
 * Runs an equipment draw. GatyaPanelInit sorts each item of the three master tables into a bucket
 * by star rating, fills gatyaList from a normal or rare tier set, prepares one card per result and
 * saves. After a short delay, ShowGatya reveals the cards one by one through the ShowContent
 * coroutine. PressGatyaButton highlights a tapped card and shows its description, and SelfClose
 * clears the results and hides the cards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GatyaPanel : PanelParent
{
    public GameObject TextParent;


    public Text resultText;
    public Button closeButton;
    public GameObject gatyaBigEffect;
    public GatyaContent[] gatyaContentList;
    Gatya[] gatyaList;

    int nowShowNumber = -1;
    List<List<int>> bukiRateList = new List<List<int>>();
    List<List<int>> bouguRateList = new List<List<int>>();
    List<List<int>> akuseRateList = new List<List<int>>();

    /// <summary>
    /// Builds five buckets per table, indices 0 to 4 for StarRate 1 to 5, each holding the table
    /// indices of items with that rating; a StarRate outside 1 to 5 would index past the buckets.
    /// </summary>
    private void StarRateFuriwake()
    {
        for (int i = 0; i < 5; i++)
        {
            List<int> bukiList = new List<int>();
            bukiRateList.Add(bukiList);
        }
        for (int i = 0; i < CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count; i++)
        {
            int starNum = CommonCanvas.s_CommonCanvas.bukiMasterTable.All[i].StarRate - 1;
            bukiRateList[starNum].Add(i);
        }

        for (int i = 0; i < 5; i++)
        {
            List<int> bouuList = new List<int>();
            bouguRateList.Add(bouuList);
        }
        for (int i = 0; i < CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count; i++)
        {
            int starNum = CommonCanvas.s_CommonCanvas.bouguMasterTable.All[i].StarRate - 1;
            bouguRateList[starNum].Add(i);
        }

        for (int i = 0; i < 5; i++)
        {
            List<int> akuseList = new List<int>();
            akuseRateList.Add(akuseList);
        }
        for (int i = 0; i < CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count; i++)
        {
            int starNum = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[i].StarRate - 1;
            akuseRateList[starNum].Add(i);
        }

    }

    /// <summary>
    /// 抽選回数と割合リストの初期化
    /// </summary>
    /// <param name="gatyaCount">抽選回数</param>
    /// <param name="isRare">レア確定かどうか</param>
    public void GatyaPanelInit(int gatyaCount,bool isRare)
    {
        StarRateFuriwake();

        // gatyaContentList needs at least gatyaCount cards, since each result is shown on the card
        // with the same index.
        gatyaList = new Gatya[gatyaCount];

        float invokeSec;
        if (isRare)
        {
            // Rare draws wait 1.2 seconds before the reveal while the big effect plays; ordinary
            // draws wait 0.4 seconds.
            invokeSec = 1.2f;
            gatyaBigEffect.SetActive(true);

            SelectRareGatya(gatyaCount);
        }
        else
        {
            // A float roll from 0 to 100 that lands at or below 2.2 turns an ordinary draw into a
            // rare one, about 2.2 percent of the time.
            float gatyaGekiletsuRate = Random.Range(0f, 100f);//激レア抽選

            if (gatyaGekiletsuRate <= 2.2f)
            {
                invokeSec = 1.2f;
                gatyaBigEffect.SetActive(true);

                SelectRareGatya(gatyaCount);
            }
            else
            {
                invokeSec = 0.4f;

                SelectGatya(gatyaCount);
            }
        }
        

        for (int i = 0; i < gatyaList.Length; i++)
        {
            gatyaContentList[i].Init(gatyaList[i]);
            gatyaContentList[i].outline.enabled = false;
            gatyaContentList[i].gameObject.SetActive(false);
        }
        // The cards have unlocked the items and raised their plus amounts.
        SavableSingleton<SaveData>.Instance.Save();
        string[] gatyaTextList = new string[] { "抽選中...", "In lottery...", "在彩票...", "추첨 중..." };
        resultText.text = LocalizeTextBox.SetLanguage(gatyaTextList);

        resultText.gameObject.SetActive(true);
        // The close button stays hidden until ShowContent has revealed every card.
        closeButton.gameObject.SetActive(false);


        base.Init();
        // Invoke finds ShowGatya by name, so renaming that method stops the reveal.
        Invoke("ShowGatya", invokeSec);
    }

    public void ShowGatya()
    {
        gatyaBigEffect.SetActive(false);

        StartCoroutine(ShowContent());
    }

    public IEnumerator ShowContent()
    {
        // Cards appear 0.3 seconds apart, each with a sound, so a ten-card draw takes 3 seconds,
        // plus 0.5 before the result text and close button appear.
        for (int i = 0; i < gatyaList.Length; i++)
        {
            gatyaContentList[i].gameObject.SetActive(true);
            SoundManager.Instance.PlaySE((int)SoundObject.SeName.boon013264_ok7);
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(0.5f);

        string[] sList = new string[] { "抽取结果！\n点击图片查看详情！", "For more information displayed on the tap", "对于水龙头显示更多信息", "자세한 내용은 탭으로 표시" };
        resultText.text = LocalizeTextBox.SetLanguage(sList);

        closeButton.gameObject.SetActive(true);



    }

    public override void SelfClose()
    {
        // -1 means no card is highlighted, which PressGatyaButton checks before clearing an old
        // outline.
        nowShowNumber = -1;
        gatyaList = null;
        for (int i = 0; i < gatyaContentList.Length; i++)
        {
            gatyaContentList[i].gameObject.SetActive(false);
        }
        // The cards have unlocked the items and raised their plus amounts.
        SavableSingleton<SaveData>.Instance.Save();

        gatyaBigEffect.SetActive(false);
        base.SelfClose();
    }

    private void SelectGatya(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Gatya g = new Gatya();
            // Int Random.Range excludes the upper bound, so syurui is 0, 1 or 2 and selects the
            // buki, bougu or akuse buckets.
            g.syurui = Random.Range(0, 3);

            int rateSelect = 0;
            // Below 5 picks bucket 2 (about 5 percent), 5 to 20 picks bucket 1 (about 15 percent),
            // and anything else picks bucket 0 (about 80 percent); the chosen bucket must not be
            // empty, or indexing it fails.
            float starRateNum = Random.Range(0f, 100f);
            if (starRateNum < 5)
            {
                rateSelect = 2;
            }
            else if(starRateNum <= 20 && starRateNum >= 5)
            {
                rateSelect = 1;
            }
            else
            {
                rateSelect = 0;
            }

            if (g.syurui == 0)
            {
                int indexNum = Random.Range(0, bukiRateList[rateSelect].Count);//星で武器確定
                g.indexNumber = bukiRateList[rateSelect][indexNum];
            }
            else if (g.syurui == 1)
            {
                int indexNum = Random.Range(0, bouguRateList[rateSelect].Count);//星で武器確定
                g.indexNumber = bouguRateList[rateSelect][indexNum];
            }
            else if (g.syurui == 2)
            {
                int indexNum = Random.Range(0, akuseRateList[rateSelect].Count);//星で武器確定
                g.indexNumber = akuseRateList[rateSelect][indexNum];
            }

            gatyaList[i] = g;
        }
    }

    private void SelectRareGatya(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Gatya g = new Gatya();
            g.syurui = Random.Range(0, 3);

            // Same split as SelectGatya, shifted up two tiers: about 5 percent bucket 4, 15
            // percent bucket 3 and 80 percent bucket 2.
            int rareStarSelect = 2;
            float starRateNum = Random.Range(0f, 100f);
            if (starRateNum < 5)
            {
                rareStarSelect = 4;
            }
            else if (starRateNum <= 20 && starRateNum >= 5)
            {
                rareStarSelect = 3;
            }
            else
            {
                rareStarSelect = 2;
            }

            if (g.syurui == 0)
            {
                int indexNum = Random.Range(0, bukiRateList[rareStarSelect].Count);//星で武器確定
                g.indexNumber = bukiRateList[rareStarSelect][indexNum];
            }
            else if (g.syurui == 1)
            {
                int indexNum = Random.Range(0, bouguRateList[rareStarSelect].Count);//星で武器確定
                g.indexNumber = bouguRateList[rareStarSelect][indexNum];
            }
            else if (g.syurui == 2)
            {
                int indexNum = Random.Range(0, akuseRateList[rareStarSelect].Count);//星で武器確定
                g.indexNumber = akuseRateList[rareStarSelect][indexNum];
            }

            gatyaList[i] = g;
        }
    }

    public void PressGatyaButton(int listNum)
    {
        SoundManager.Instance.PlaySE((int)SoundObject.SeName.decision2);
        // Only one card carries an outline at a time: the previous one is cleared before the
        // tapped card's outline is enabled.
        if(nowShowNumber >= 0)
        {
            gatyaContentList[nowShowNumber].outline.enabled = false;
        }
        gatyaContentList[listNum].outline.enabled = true;
        nowShowNumber = listNum;
        resultText.text = gatyaContentList[listNum].disc;
    }

}
