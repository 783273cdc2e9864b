/*
 * Shows five store prices that arrive through the static priceCallback. The callback maps each
 * entry's key to one of five slots and stores the text in pricetext, then asks refreshPrices to
 * copy it into the price labels. refreshPrices exists only after Start has run, so prices that
 * arrive earlier are kept and applied by Start's own call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ShopPanel : PanelParent
{
    /// <summary>
    /// Needs at least five labels, matched by position to the five keys handled in priceCallback.
    /// </summary>
    public Text[] price;
    public static string[] pricetext;
    public static Action refreshPrices;

    private void Start()
    {
        refreshPrices = () =>
        {
            if (pricetext != null)
            {
                // Nothing is copied unless the array has exactly five slots, which is the size
                // priceCallback allocates.
                if (pricetext.Length == 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Debug.Log("dornerex   price " + i + "   " + pricetext[i]);
                        price[i].text = pricetext[i];
                    }
                }

            }
            return;
        };
        refreshPrices.Invoke();
    }

    public static void priceCallback(Welletec8MapData map)
    {
        // A fresh array is made on every call: keys missing from the map leave their slot null,
        // and unknown keys are ignored.
        pricetext = new string[5];
        for (int i = 0; i < map.maplist.Count; i++)
        {
            var data = map.maplist[i];
            Debug.Log("dornerex   " + i + "   " + data.key + "  " + data.value);

            switch (data.key)
            {
                case "crystal10":
                    pricetext[0] = data.value + "元";
                    break;

                case "crystal33":
                    pricetext[1] = data.value + "元";
                    break;

                case "crystal120":
                    pricetext[2] = data.value + "元";
                    break;

                case "crystal333":
                    pricetext[3] = data.value + "元";
                    break;

                case "crystal777":
                    pricetext[4] = data.value + "元";


                    break;
            }
        }
        // Any exception thrown while updating the labels is caught here, so the callback still
        // returns normally.
        try
        {
            if (refreshPrices != null)
            {
                refreshPrices.Invoke();
            }
        }
        catch (Exception)
        {

        }
    }


    public override void Init()
    {

        base.Init();
    }

    public override void SelfClose()
    {
        // Refreshes the header's money text before the base close.
        Header.s_header.SetMoneyText();
        base.SelfClose();
    }
}
