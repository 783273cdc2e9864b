// Stand-in for the publisher's SDK ads: it never shows an ad, and the reward callback gets its answer on a later frame.
using System;
using Welletec.Singleton;

public class Welletec8ADS : SingletonMono<Welletec8ADS>
{
    public const string SUCCESS = "SUCCESS";

    // Only tests set this to SUCCESS.
    public string answer = "CANCEL";

    Action<string> rewardCallBack;
    bool videoRequested;

    // The PR ad at the title.
    public void DoPRADS()
    {
        Console.WriteLine("PR ad would show here");
    }

    public void setRewardCallBack(Action<string> callback)
    {
        rewardCallBack = callback;
    }

    public void ReadyVideoAdShow(bool show, Action<Welletec8VideoModel> callback)
    {
        videoRequested = show;
    }

    void Update()
    {
        if (!videoRequested) return;
        videoRequested = false;
        rewardCallBack(answer);
    }
}
