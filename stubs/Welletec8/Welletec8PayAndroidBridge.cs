// Stand-in for the publisher's SDK billing bridge: no store is reached; purchases answer unpaid and prices are fixed, on a later frame.
using System;
using Welletec.Singleton;

public class Welletec8PayAndroidBridge : SingletonMono<Welletec8PayAndroidBridge>
{
    // Only tests set this to SUCCESS.
    public string answer = "FAIL";

    static readonly string[] keys = { "crystal10", "crystal33", "crystal120", "crystal333", "crystal777" };
    static readonly string[] prices = { "6", "18", "68", "168", "328" };

    Action<Welletec8PayResult> buyCallBack;
    Action<Welletec8MapData> priceCallBack;
    string pendingProduct;

    public void setBuyMessageCallBack(Action<Welletec8PayResult> callback)
    {
        buyCallBack = callback;
    }

    public void DoPurchase(Welletec8Product p)
    {
        pendingProduct = p.purchaseID;
    }

    public void QueryPrices(Action<Welletec8MapData> callback)
    {
        priceCallBack = callback;
    }

    void Update()
    {
        if (priceCallBack != null)
        {
            var data = new Welletec8MapData();
            for (int i = 0; i < keys.Length; i++) data.maplist.Add(new Welletec8MapEntry { key = keys[i], value = prices[i] });
            var callback = priceCallBack;
            priceCallBack = null;
            callback(data);
        }
        if (pendingProduct != null)
        {
            var result = new Welletec8PayResult { success = answer, produceid = pendingProduct };
            pendingProduct = null;
            buyCallBack(result);
        }
    }
}
