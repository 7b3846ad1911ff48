/*
 * Wraps a native Android ad layer behind a persistent singleton: each show method checks the
 * purchased no-ads flag and the ad strategy ggtype, then calls a static method on the Java class
 * named by calssl. Start reads the strategy from the current activity and picks the interstitial
 * cooldown. Update drives three clocks on unscaled time: the cooldown, a banner refresh every 30
 * seconds and, outside the CN locale, an automatic interstitial every 60 seconds. Rewarded video
 * results come back through the public onVideo methods, which route to whichever callbacks the
 * last showVideo overload stored, and Update also fires one-shot timers registered with
 * setTimeOut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 广告封装系统
/// 设置插页式一键开关
/// </summary>
public class ADManager : MonoBehaviour
{
    [Tooltip("勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除")]
    public bool cleanData = false;//是否删除数据

    /// <summary>
    /// Overwritten in Start by getGGType; 0 blocks banners, interstitials and native ads and makes
    /// showVideo grant the reward at once.
    /// </summary>
    [Tooltip("广告策略，海外版会自动设置固定3")]
    public int ggtype = 0;//0，没有广告 1加插屏 2强插屏 3 组合

    /// <summary>
    /// InertEnable compares its shared enable count against this, so its interstitials start only
    /// after this many enables.
    /// </summary>
    [HideInInspector]
    public int startAdtime = 0;//初始化第几次插屏

    [Tooltip("是否开启自动弹插屏")]
    public bool hasInsert_Seconds = true;

    [Tooltip("自动弹插屏的间隔设置秒")]
    public int hasInsert_Seconds_time = 30;//多长时间弹插屏
    /// <summary>
    /// Seconds between banner refreshes, counted by bjgcount in Update.
    /// </summary>
    float bannertimejg = 30; //30s创新展示banner的时间
    /// <summary>
    /// Seconds between automatic interstitials, used only when isGuoNei is false and
    /// hasInsert_Seconds is on.
    /// </summary>
    float inserttime = 60;//60s间隔
    public enum gnhw
    {
        EN, CN
    }
    [Tooltip("国家地区，cn：国内，en：海外")]
    public gnhw Locale_area;
    [HideInInspector]
    public bool isGuoNei = false;



    public static ADManager _instance;

    //广告回调
    System.Action action;
    System.Action falsecb;
    /// <summary>
    /// Remaining interstitial cooldown in seconds; showInsert refuses while it is above zero and
    /// otherwise resets it to insertTimeLimit.
    /// </summary>
    float insertTimeCount = 0;
    int insertTimeLimit;
    void Awake()
    {
        print("===awake==");
        // The first instance becomes the global one; a later copy destroys its own GameObject.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        if (Locale_area == gnhw.EN)
        {
            isGuoNei = false;
        }
        else if (Locale_area == gnhw.CN)
        {
            isGuoNei = true;
        }
    }
    /// <summary>
    /// One-shot timers keyed by the callback itself, so one delegate can be pending only once:
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    Dictionary<System.Action, float> times = new Dictionary<System.Action, float>();
    [HideInInspector]
    public string calssl = "com.game.common.UnityMainActivity";


    GameObject logoimg;
    void Start()
    {
        print("===Start==");
        // Picks the cooldown per strategy: 1 gives 60 s, 2 gives 20 s, 3 gives 1 s; any other
        // value leaves insertTimeLimit at 0, so no cooldown applies.
        ggtype = getGGType();
        if (ggtype == 1)
        {
            insertTimeLimit = 60;
        }
        else if (ggtype == 2)
        {
            insertTimeLimit = 20;
        }
        else if (ggtype == 3)
        {
            insertTimeLimit = 1;
        }

        // These Find chains need the children Canvas/Image and Canvas/ADTest/...; a missing child
        // makes the .gameObject access throw a NullReferenceException.
        logoimg = transform.Find("Canvas").Find("Image").gameObject;
        insertobj = transform.Find("Canvas").Find("ADTest").Find("InsertTest").gameObject;
        banerobj = transform.Find("Canvas").Find("ADTest").Find("bannerTest").gameObject;
        videoobj = transform.Find("Canvas").Find("ADTest").Find("videoTest").gameObject;
        entergameCenter = transform.Find("Canvas").Find("ADTest").Find("gameCenterDialog").gameObject;
        var bannerh = banerobj.GetComponent<RectTransform>().rect.height;
        // Sets the banner placeholder's y to half its rect height, e.g. height 100 gives y 50, so
        // a centre-pivoted rect rests on y = 0.
        banerobj.transform.position = new Vector3(banerobj.transform.position.x, 0 + bannerh / 2, banerobj.transform.position.z);
        // In the CN locale the logo image shows for 2.5 seconds; logo then hides it and queues an
        // interstitial.
        if (isGuoNei)
        {
            logoimg.SetActive(true);
            Invoke("logo", 2.5f);
        }
        else
        {
            logoimg.SetActive(false);
        }
        showBanner();
    }
    float bjgcount = 0;
    float insertcount = 0;
    /// <summary>
    /// Runs acb once after time seconds of unscaled time, checked in Update; a time of 0 or less
    /// fires on the next Update.
    /// </summary>
    public void setTimeOut(System.Action acb, float time)
    {
        times.Add(acb, time);
    }
    private void logo()
    {
        logoimg.SetActive(false);
        ShowInsertDelay(0.3f);
    }

    void Update()
    {
        // Unscaled delta keeps every clock here running while Time.timeScale is 0.
        if (insertTimeCount > 0)
        {
            insertTimeCount -= Time.unscaledDeltaTime;
        }
        bjgcount += Time.unscaledDeltaTime;
        if (bjgcount >= bannertimejg)
        {
            bjgcount = 0;
            showBanner();
        }
        if (!isGuoNei)
        {
            if (hasInsert_Seconds)
            {
                insertcount += Time.unscaledDeltaTime;
                if (insertcount >= inserttime)
                {
                    insertcount = 0;
                    showInsert();
                }
            }
        }

        // Keys are copied first because removing entries while enumerating the dictionary's keys
        // would throw. Each callback fires before its entry is removed, so re-registering the same
        // delegate from inside it throws.
        List<System.Action> timeacblist = new List<System.Action>(times.Keys);
        for (int i = 0; i < timeacblist.Count; i++)
        {
            System.Action ac = timeacblist[i];
            times[ac] -= Time.unscaledDeltaTime;
            if (times[timeacblist[i]] <= 0)
            {
                timeacblist[i].Invoke();
                times.Remove(timeacblist[i]);
            }
        }
    }
    GameObject insertobj;
    GameObject banerobj;
    GameObject videoobj;
    //无尽版v2专属
    GameObject entergameCenter;

    /// <summary>
    /// 无尽版2 进入游戏中心v5.4版本
    /// </summary>
    public void enterVivoGameCenter(System.Action succcb)
    {
        // Stores the callback that enterVivoGameCenterSucccess invokes later; a second call
        // replaces an earlier pending one.
        evgcsuccb = succcb;
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("enterVivoGameCenter");
    }

    System.Action evgcsuccb;
    public void enterVivoGameCenterSucccess()
    {
        if (evgcsuccb != null)
        {
            evgcsuccb();
        }
    }
    GameObject native;
    /// <summary>
    /// Same gating as showBanner with no cooldown; x, y and size are passed unchanged to the native
    /// showNative.
    /// </summary>
    public void showNative(int x, int y, int size)
    {

        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }

        if (ggtype == 0)
        {
            print("==ggtype == 0==");
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showNative", x, y, size);
    }
    /// <summary>
    /// No gating here, so a hide request reaches the native side even when ads are off.
    /// </summary>
    public void hideNative()
    {
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("hideNative");
    }

    public void showInsert()
    {
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }

        if (ggtype == 0)
        {
            print("==ggtype == 0==");
            return;
        }
        // Example with ggtype 2: a shown interstitial sets the cooldown to 20, so calls in the
        // next 20 seconds return here. The cooldown is set before the native call, whether or not
        // an ad actually appears.
        if (insertTimeCount > 0)
        {
            print("==插屏间隔未到==" + insertTimeCount);
            return;
        }
        insertTimeCount = insertTimeLimit;
        print("==showInsert==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showInsert");

    }

    public void showBanner()
    {
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }
        print("==showBanner==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showBanner");
    }
    ADCallback adcallback = null;
    int ADIndex = 0;
    /// <summary>
    /// Clears the Action pair so results go to adc along with index, which identifies the request.
    /// With ggtype 0 or the no-ads purchase the reward is granted at once through onVideoComplete.
    /// </summary>
    public void showVideo(ADCallback adc, int index)
    {
        action = null;
        falsecb = null;
        print("==showVideo==");
        ADIndex = index;
        adcallback = adc;
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");
        //回调 onVideoComplete onVideoFailed onVideoClose 同时 adc 不为null， 3个回调内的方法也会执行，可选处理
    }
    /// <summary>
    /// Clears adcallback so only action1 and falsecb receive results; falsecb runs on failure and
    /// on early close alike.
    /// </summary>
    public void showVideo(System.Action action1, System.Action falsecb = null)
    {
        action = action1;
        this.falsecb = falsecb;
        adcallback = null;
        if (ggtype == 0)
        {
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        print("==showVideo==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");

    }
    int lianxfailedtime = 0;
    /// <summary>
    /// Runs the exit callback registered with reigstExitCb; nothing happens when none is
    /// registered.
    /// </summary>
    public void unityExitGame()
    {
        print("==unityExitGame==");
        if (exitcb != null) exitcb();
    }
    System.Action exitcb;
    /// <summary>
    /// Only one exit callback is kept; each call replaces the previous one.
    /// </summary>
    public void reigstExitCb(System.Action ecb)
    {
        exitcb = ecb;
    }
    /// <summary>
    /// Requests an interstitial first, subject to its gating and cooldown, then asks the native
    /// side to exit.
    /// </summary>
    public void exitGame()
    {
        showInsert();
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("exitGame");
    }
    public void yizc()
    {
        print("==yszc==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("yszc");
    }
    public void more()
    {
        print("==more==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("more");
    }
    /// <summary>
    /// Reads the strategy from an instance method on Unity's current activity rather than from the
    /// calssl class, and assigns it to ggtype as well as returning it. Outside the CN locale the
    /// native value is discarded and 3 is used.
    /// </summary>
    public int getGGType()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ggtype = jo.Call<int>("getGGtype");
            }
        }
        if (!isGuoNei)
        {
            ggtype = 3;
        }

        print("==ggtype==" + ggtype);
        return ggtype;
    }
    public void androidToast(string str)
    {
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("androidToast", str);
    }
    public void onVideoComplete()
    {
        // Completion is ignored unless a GameObject named exactly ADManager is active in the
        // scene.
        if (GameObject.Find("ADManager") == null)
        {
            print("ADManager");
            return;
        }
        print("==onVideoComplete==");
        // The Action overload takes priority; adcallback is used only when no action is stored.
        // Neither is cleared here; they stay set until the next showVideo replaces them.
        if (action != null)
        {
            action();
        }
        else
        {
            if (adcallback != null)
            {
                adcallback.onVideoComplete(ADIndex);
            }
        }
        // The toast language follows the locale chosen in Awake.
        if (isGuoNei)
        {
            androidToast("成功获得奖励");
        }
        else
        {
            androidToast("Reward for success");
        }


    }
    public void onVideoFailed()
    {
        print("==onVideoFailed==");
        // Failure notifies both adcallback and falsecb, but at most one is non-null because each
        // showVideo overload clears the other's fields.
        if (adcallback != null)
        {
            adcallback.onVideoFailed(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            androidToast("暂时无广告");
        }
        else
        {
            androidToast("No advertising for the time being");
        }
    }
    public void onVideoClose()
    {
        print("==onVideoClose==");
        // Closing before the end counts as failure for the Action overload, so falsecb runs here
        // too.
        if (adcallback != null)
        {
            adcallback.onVideoClose(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            androidToast("未观看完整视频无法获得奖励");
        }
        else
        {
            androidToast("No reward for not watching full video");
        }
    }


    public void onVideoShow()
    {
        print("==onVideoShow==");
        if (adcallback != null)
        {
            adcallback.onVideoShow(ADIndex);
        }
        if (isGuoNei)
        {
            androidToast("观看完整视频可获得奖励");
        }
        else
        {
            androidToast("Watch the full video for a reward");
        }
    }

    public void ShowInsertDelay(float delay)
    {
        Debug.Log(" 调用延时显示插屏 ");
        StartCoroutine(DelayShowInsert(delay));
    }

    /// <summary>
    /// Polls real time at each frame end, so the delay ignores Time.timeScale; a delay of 0.3 fires
    /// at the first frame end at least 0.3 real seconds after the call. The coroutine runs on this
    /// persistent object, so it survives scene loads.
    /// </summary>
    IEnumerator DelayShowInsert(float delay)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < delay)
        {
            yield return new WaitForEndOfFrame();
        }
        showInsert();

    }

}
