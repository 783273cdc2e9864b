/*
 * Sells crystal packs and grants reward-video crystals through an Android pay bridge and an ad
 * bridge, writing results into the shared SaveData singleton and refreshing the header money text.
 * PressKakin records the chosen product name in the static inbuy and starts a purchase; the
 * bridge's callback reaches ProcessPurchase(string, string), which looks up inbuy in kakinItemList
 * and grants that slot's crystals, plus a present for two slots. The class also implements Unity
 * IAP's IStoreListener, but its IAP callbacks grant nothing.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using Welletec.Singleton;
using LitJson;

//公式↓
//http://docs.unity3d.com/jp/current/Manual/UnityIAP.html
// Deriving the Store allows us to receive store callbacks
public class NewKakinManager : MonoBehaviour, IStoreListener {

    // Unity IAP objects
    private IStoreController m_Controller;
    /// <summary>
    /// True from a purchase request until the pay callback or OnPurchaseFailed runs; while set,
    /// PressKakin ignores presses.
    /// </summary>
    private bool m_PurchaseInProgress;

    private Selectable m_InteractableSelectable;    // Utility to store the currently selected selectable for keybaord navigation
    private bool m_IsSamsungAppsStoreSelected;

    public KakinItem[] kakinItemList;
    private int m_SelectedItemIndex = -1;   // -1 == no product
    public static NewKakinManager intst;
    /// <summary>
    /// Product name of the last purchase started; ProcessPurchase matches this, not the id the
    /// bridge returns, to pick the slot.
    /// </summary>
    public static string inbuy;
    /// <summary>
    /// Presents granted along with the purchases in kakinItemList slots 3 and 4.
    /// </summary>
    public PresentItem present3;
    public PresentItem present4;

    /// <summary>
    /// Keeps the controller, logs each product available to buy and selects the first one if any
    /// exist.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;

        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID
                    }));
            }
        }

        // Since we don't support configuration, start purchasing with the first (and only) item
        if (m_Controller.products.all.Length > 0)
        {
            m_SelectedItemIndex = 0;
        }
    }



    /// <summary>
    /// selectNum indexes kakinItemList directly, so it must be in range.
    /// </summary>
    public void PressKakin(int selectNum)
    {
        if (m_PurchaseInProgress == true)
        {
            return;
        }



        Welletec8Product p = new Welletec8Product();
        p.name = "获得水晶";
        p.purchaseID = kakinItemList[selectNum].productName;
        p.isConsumable = true;
        inbuy = kakinItemList[selectNum].productName;
        Debug.Log("welletec8 enter buy" + selectNum + "   " + inbuy);
        // The callback is re-registered on every press and routes the bridge's result string and
        // product id into ProcessPurchase.
        Welletec8PayAndroidBridge.Instance.setBuyMessageCallBack(result =>
        {
            this.ProcessPurchase(result.success, result.produceid);
        });
        Welletec8PayAndroidBridge.Instance.DoPurchase(p);

        intst = this;
        m_PurchaseInProgress = true;


    }

    /// <summary>
    /// syurui 0 picks the buki list, 1 the bougu list and any other value the akuse list, with num
    /// as the index. The first grant sets the entry's got flag to 1 and each later one adds one to
    /// plusAmount, so two grants of a new item leave the flag at 1 and plusAmount up by one.
    /// Nothing is saved here; ProcessPurchase saves afterwards.
    /// </summary>
    private void SavePresentData(PresentItem p)
    {
        if (p.syurui == 0)
        {
            if (SavableSingleton<SaveData>.Instance.bukiSaveDataList[p.num].getBoolInt == 0)
            {
                SavableSingleton<SaveData>.Instance.bukiSaveDataList[p.num].getBoolInt = 1;
            }
            else
            {
                SavableSingleton<SaveData>.Instance.bukiSaveDataList[p.num].plusAmount++;
            }
        }
        else if (p.syurui == 1)
        {
            if (SavableSingleton<SaveData>.Instance.bouguSaveDataList[p.num].getBoolInt == 0)
            {
                SavableSingleton<SaveData>.Instance.bouguSaveDataList[p.num].getBoolInt = 1;
            }
            else
            {
                SavableSingleton<SaveData>.Instance.bouguSaveDataList[p.num].plusAmount++;
            }
        }
        else
        {
            if (SavableSingleton<SaveData>.Instance.akuseSaveDataList[p.num].getBoolInt == 0)
            {
                SavableSingleton<SaveData>.Instance.akuseSaveDataList[p.num].getBoolInt = 1;
            }
            else
            {
                SavableSingleton<SaveData>.Instance.akuseSaveDataList[p.num].plusAmount++;
            }
        }
    }


    public void ProcessPurchase(String su, String produceid)
    {
        Debug.Log("Purchase OK: " + produceid);

        // Cleared before the result check so a failed or cancelled purchase lets the player press
        // again.
        m_PurchaseInProgress = false;
        // Anything but the exact, case-sensitive SUCCESS grants nothing.
        if (!String.Equals(su, "SUCCESS", StringComparison.Ordinal))
        {
            return;
        }

        for (int i = 0; i < kakinItemList.Length; i++)
        {
            // Only the first matching slot pays out; if inbuy matches none, nothing is granted or
            // saved.
            if (String.Equals(inbuy, kakinItemList[i].productName, StringComparison.Ordinal))
            {
                if (i == 3)
                {
                    SavePresentData(present3);
                }
                else if (i == 4)
                {
                    SavePresentData(present4);
                }

                // 購入したquantity個払い出し
                SavableSingleton<SaveData>.Instance.moneyData.crystal += kakinItemList[i].amount;
                // One save covers both the present and the crystals.
                SavableSingleton<SaveData>.Instance.Save();
                Header.s_header.SetMoneyText();
                break;
            }
        }

    }

    /// <summary>
    /// On a successful reward video it adds one crystal, stores today's date as a string and sets
    /// dougaGetBoolInt to 1, then saves.
    /// </summary>
    public void afterad(String kk)
    {
        if (!kk.Equals(Welletec8ADS.SUCCESS))
        {
            return;
        }
        SavableSingleton<SaveData>.Instance.moneyData.crystal += 1;
        SavableSingleton<SaveData>.Instance.dougaGetDate = System.DateTime.Today.ToString();
        SavableSingleton<SaveData>.Instance.dougaGetBoolInt = 1;
        SavableSingleton<SaveData>.Instance.Save();
        Header.s_header.SetMoneyText();
    }
    public void showad()
    {
        // The reward callback is set before the video is requested so its result reaches afterad.
        Welletec8ADS.Instance.setRewardCallBack(this.afterad);
        Welletec8ADS.Instance.ReadyVideoAdShow(true, null);
    }


    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);
        // Clears the flag so another purchase can start.
        m_PurchaseInProgress = false;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");
        // Reasons not listed get only the generic line above.
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    public void Awake()
    {
        // Asks the pay bridge for prices as soon as the object loads; results go to
        // ShopPanel.priceCallback.
        Welletec8PayAndroidBridge.Instance.QueryPrices(ShopPanel.priceCallback);
    }

    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    /// <summary>
    /// Marks Unity IAP purchases complete at once; crystals come only from the string overload
    /// above.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        return PurchaseProcessingResult.Complete;
    }
}
