/*
 * Awake copies the map rare settings into statics and collects the ChangeLine components on direct
 * children. At Start, Init sets up each ChangeLine and then each MugenChangeLine child, so their
 * sizes and rare rolls are set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LineCanvas : MonoBehaviour
{
    List<ChangeLine> lineList;

    public int mapRareNumber;
    public float mapRareRate;

    public static int s_mapRareNunber;
    public static float s_mapRareRate;

    void Awake()
    {
        s_mapRareNunber = mapRareNumber;
        s_mapRareRate = mapRareRate;

        lineList = new List<ChangeLine>();
        foreach (Transform child in transform)
        {
            if (child.GetComponent<ChangeLine>() != null)
            {
                lineList.Add(child.GetComponent<ChangeLine>());
            }
        }


    }

    private void Start()
    {
        Init();
    }

    /// <summary>
    /// Reads lineList, which Awake fills, so this must not run before Awake has.
    /// </summary>
    public virtual void Init()
    {
        for (int i = 0; i < lineList.Count; i++)
        {

            lineList[i].LineInit();
        }
        // The endless floor's zones are MugenChangeLine children.
        foreach (Transform child in transform)
            if (child.GetComponent<MugenChangeLine>() != null) child.GetComponent<MugenChangeLine>().LineInit();
    }
}
