/*
 * Checks ADManager through the call log that AndroidJavaObject records. Each test loads the Menu
 * scene to create the manager, drives it with scene loads, elapsed time and direct calls, then
 * compares the log's entries or counts. The cases cover the single instance and banner,
 * interstitial throttling, video callbacks with per-region toasts, calls passed through to the
 * phone, and ad-only objects removed in the CN region when the phone reports ad type 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>
    /// One frame after loading lets the manager's start-up calls reach the log before it is
    /// returned.
    /// </summary>
    static ADManager Menu()
    {
        Host.Load("Menu");
        Host.Frame();
        return ADManager._instance;
    }

    /// <summary>
    /// Counts exact matches only, so an entry with arguments such as "showNative:1,2,3" is not
    /// counted under the bare name.
    /// </summary>
    static int Calls(string call) { return AndroidJavaObject.calls.Count(c => c == call); }

    [Fact]
    public void StartsOnceAndShowsBanner()
    {
        ADManager ad = Menu();
        Assert.Equal(3, ad.ggtype);
        Assert.Equal(new[] { "getGGtype", "showBanner" }, AndroidJavaObject.calls);
        // A scene change and 30 s of play keep the same instance and ask for the ad type only
        // once, while the banner is requested a second time.
        Host.Load("GamePlay");
        Host.Run(30f);
        Assert.Same(ad, ADManager._instance);
        Assert.Equal(1, Calls("getGGtype"));
        Assert.Equal(2, Calls("showBanner"));

        Host.Reset();
        // With pay_noad set, a video gives its reward toast at once and no banner is requested.
        PlayerPrefs.SetInt("pay_noad", 1);
        Menu().showVideo(null, null);
        Assert.Equal(new[] { "getGGtype", "androidToast:Reward for success" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void InterstitialsHeldBackUntilIntervalPasses()
    {
        ADManager ad = Menu();
        ad.showInsert();
        ad.showInsert();
        Assert.Equal(1, Calls("showInsert"));
        // A 1.1 s gap passes the throttle that blocked the back-to-back call; the 0.3 s delay then
        // fires between 0.25 s and 0.35 s.
        Host.Run(1.1f);
        ad.ShowInsertDelay(0.3f);
        Host.Run(0.25f);
        Assert.Equal(1, Calls("showInsert"));
        Host.Run(0.1f);
        Assert.Equal(2, Calls("showInsert"));
        Host.Run(1.1f);
        // Adding an Insert or an InertEnable component each requests one interstitial, bringing
        // the count to 4.
        new GameObject("Insert").AddComponent<Insert>();
        Host.Run(1.1f);
        new GameObject("InertEnable").AddComponent<InertEnable>();
        Assert.Equal(4, Calls("showInsert"));
        Host.Run(60f);
        Assert.Equal(5, Calls("showInsert"));
        // With ggtype at 0, showInsert adds nothing even after the gap.
        ad.ggtype = 0;
        Host.Run(1.1f);
        ad.showInsert();
        Assert.Equal(5, Calls("showInsert"));
    }

    class Callback : ADCallback
    {
        public string log = "";
        public void onVideoComplete(int i) { log += "complete" + i; }
        public void onVideoFailed(int i) { log += " failed" + i; }
        public void onVideoClose(int i) { log += " close" + i; }
        public void onVideoShow(int i) { log += " show" + i; }
    }

    [Fact]
    public void VideoCallbacksAndToastsPerRegion()
    {
        ADManager ad = Menu();
        var callback = new Callback();
        // complete7 is logged during showVideo itself; the toasts then follow the show, failed and
        // close events in order.
        ad.showVideo(callback, 7);
        GameObject.Find("ADManager").SendMessage("onVideoShow");
        ad.onVideoFailed();
        ad.onVideoClose();
        Assert.Equal("complete7 show7 failed7 close7", callback.log);
        Assert.Equal(new[] { "Reward for success", "Watch the full video for a reward", "No advertising for the time being",
            "No reward for not watching full video" }, AndroidJavaObject.calls.Where(c => c.StartsWith("androidToast")).Select(c => c.Substring(13)));
        int rewards = 0, failures = 0;
        // The delegates replace the callback object, whose log stays unchanged; this round ends at
        // one reward and one failure.
        ad.showVideo(() => rewards++, () => failures++);
        ad.onVideoClose();
        Assert.Equal((1, 1), (rewards, failures));
        Assert.Equal("complete7 show7 failed7 close7", callback.log);
        // A later showVideo with a callback object drops the delegates, so its failure changes
        // neither count.
        ad.showVideo(callback, 8);
        ad.onVideoFailed();
        Assert.Equal((1, 1), (rewards, failures));

        Host.Reset();
        Scenes.Region = ADManager.gnhw.CN;
        ad = Menu();
        // In the CN region the toasts are the Chinese texts, again in the order of the events.
        ad.showVideo(() => rewards++);
        ad.onVideoFailed();
        ad.onVideoClose();
        ad.onVideoShow();
        Assert.Equal(2, rewards);
        Assert.Equal(new[] { "成功获得奖励", "暂时无广告", "未观看完整视频无法获得奖励", "观看完整视频可获得奖励" },
            AndroidJavaObject.calls.Where(c => c.StartsWith("androidToast")).Select(c => c.Substring(13)));
    }

    [Fact]
    public void OtherCallsReachPhone()
    {
        ADManager ad = Menu();
        int fired = 0;
        bool exited = false, center = false;
        // The 0.5 s timer has not fired at 0.45 s and has fired exactly once by 1.45 s.
        ad.setTimeOut(() => fired++, 0.5f);
        Host.Run(0.45f);
        Assert.Equal(0, fired);
        Host.Run(1f);
        Assert.Equal(1, fired);
        ad.reigstExitCb(() => exited = true);
        ad.unityExitGame();
        Assert.True(exited);
        AndroidJavaObject.calls.Clear();
        // exitGame logs showInsert before exitGame, yizc logs "yszc", and the success call that
        // runs the game-centre callback logs nothing.
        ad.exitGame();
        ad.showNative(1, 2, 3);
        ad.hideNative();
        ad.more();
        ad.yizc();
        ad.enterVivoGameCenter(() => center = true);
        ad.enterVivoGameCenterSucccess();
        Assert.True(center);
        Assert.Equal(new[] { "showInsert", "exitGame", "showNative:1,2,3", "hideNative", "more", "yszc", "enterVivoGameCenter" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void AdOnlyObjectsHiddenWithoutAds()
    {
        Scenes.Region = ADManager.gnhw.CN;
        AndroidJavaObject.adType = 0;
        ADManager ad = Menu();
        Host.Frame();
        Assert.Equal(0, ad.ggtype);
        Assert.False(GameObject.Find("ShowADS"));
        Assert.True(GameObject.Find("Image"));
        Host.Run(3f);
        Assert.False(GameObject.Find("Image"));
        Assert.Equal(new[] { "getGGtype" }, AndroidJavaObject.calls);

        Host.Reset();
        Scenes.Region = ADManager.gnhw.EN;
        Menu();
        Host.Frame();
        Assert.True(GameObject.Find("ShowADS"));
    }
}
