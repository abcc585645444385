/*
 * Acts as the single persistent ad hub: game code asks it for interstitials, banners and rewarded
 * videos, and it forwards each request as a static call on the Java class named by calssl.
 * Requests are gated by the ad strategy ggtype (read from the current activity, forced to 3 when
 * not domestic), the "pay_noad" PlayerPrefs flag and an interstitial cooldown. Video results come
 * back through the public onVideo* methods, which dispatch to whichever callback the last
 * showVideo call stored. Update runs the cooldown, the optional automatic interstitial and the
 * setTimeOut one-shot timers, all on unscaled time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ADManager : MonoBehaviour
{
    /// <summary>
    /// One-shot delayed callbacks keyed by the delegate itself, with seconds left as the value;
    /// registering the same delegate again replaces its time instead of adding a second entry.
    /// </summary>
    private Dictionary<System.Action, float> times = new Dictionary<System.Action, float>();
    [HideInInspector]
    public string calssl = "com.game.common.UnityMainActivity";
    public enum gnhw { EN, CN }
    [Tooltip("勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除")]
    public bool cleanData;
    /// <summary>
    /// 0 turns ads off: showInsert and showBanner return, and showVideo grants the reward at once.
    /// Start overwrites this with getGGType().
    /// </summary>
    [Tooltip("广告策略，海外版会自动设置固定3")]
    public int ggtype = 0;
    /// <summary>
    /// InertEnable compares its shared enable count against this and requests an interstitial only
    /// once the count is greater.
    /// </summary>
    [HideInInspector]
    public int startAdtime = 0;
    [Tooltip("是否开启自动弹插屏")]
    public bool hasInsert_Seconds = true;

    [Tooltip("自动弹插屏的间隔设置秒")]
    public int hasInsert_Seconds_time = 30;
    [Tooltip("国家地区，cn：国内，en：海外")]
    public gnhw Locale_area;
    [HideInInspector]
    public bool isGuoNei = false;
    private float bannertimejg = 15;
    private float inserttime = 60;
    public static ADManager _instance;
    private System.Action action;
    private System.Action falsecb;
    /// <summary>
    /// Seconds of interstitial cooldown left; showInsert refuses while it is above 0.
    /// </summary>
    private float insertTimeCount;
    /// <summary>
    /// Set in Start from ggtype (1 gives 60, 2 gives 20, 3 gives 1); any other value leaves it 0,
    /// so there is no cooldown.
    /// </summary>
    private int insertTimeLimit;
    GameObject logoimg;
    float bjgcount;
    float insertcount;

    GameObject insertobj;
    GameObject banerobj;
    GameObject videoobj;
    GameObject entergameCenter;
    #region common
    System.Action acbb;
    float timet;
    void Awake()
    {
        print("===awake==");
        // The first instance becomes the singleton; cleanData wipes all PlayerPrefs, including
        // pay_noad and unlockedLevelIndex.
        if (_instance == null)
        {
            _instance = this;
            if (cleanData) PlayerPrefs.DeleteAll();
        } else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // isGuoNei is set here in Awake because getGGType, called from Start, reads it.
        if (Locale_area == gnhw.EN)
        {
            isGuoNei = false;
        }else if(Locale_area == gnhw.CN)
        {
            isGuoNei = true;
        }
    }
    void Start()
    {
        print("===Start==");

        // For example, an EN build always ends with ggtype 3 and a 1 second cooldown, whatever the
        // activity returns.
        ggtype = getGGType();
        if (ggtype == 1)
        {
            insertTimeLimit = 60;
        }else if (ggtype == 2)
        {
            insertTimeLimit = 20;
        }else if (ggtype == 3)
        {
            insertTimeLimit = 1;
        }
        // These children must exist under this object; if one is missing, Find returns null and
        // reading .gameObject throws.
        logoimg = transform.Find("Canvas").Find("Image").gameObject;
        insertobj = transform.Find("Canvas").Find("ADTest").Find("InsertTest").gameObject;
        banerobj = transform.Find("Canvas").Find("ADTest").Find("bannerTest").gameObject;
        videoobj = transform.Find("Canvas").Find("ADTest").Find("videoTest").gameObject;
        entergameCenter = transform.Find("Canvas").Find("ADTest").Find("gameCenterDialog").gameObject;

        float bh = banerobj.GetComponent<RectTransform>().rect.height;
        // Sets the banner placeholder's y to half its rect height, so with a centered pivot its
        // bottom edge sits at y 0 (a height of 100 gives y 50).
        banerobj.transform.position = new Vector3(banerobj.transform.position.x, 0+bh/2, banerobj.transform.position.z);

        if (isGuoNei)
        {
            logoimg.SetActive(true);
            Invoke("logo", 2.5f);
        }
        else
        {
            logoimg.SetActive(false);
        }
    }
    public void setTimeOut(System.Action acb,float time)
    {
        times[acb] = time;
    }
    void logo()
    {
        logoimg.SetActive(false);
    }

    void Update()
    {
        // Unscaled time keeps every timer running while Uimanager has Time.timeScale at 0.
        if(insertTimeCount>0) insertTimeCount-= Time.unscaledDeltaTime;

        bjgcount += Time.unscaledDeltaTime;
        if(bjgcount>= bannertimejg)
        {
            bjgcount = 0;
        }

        // Automatic interstitials are only for overseas builds. The counter resets even when
        // showInsert then refuses because of cooldown, pay_noad or ggtype.
        if (!isGuoNei && hasInsert_Seconds)
        {
            insertcount += Time.unscaledDeltaTime;
            if (insertcount >= hasInsert_Seconds_time)
            {
                insertcount = 0;
                showInsert();
            }
        }

        // Keys are copied because entries are removed during the loop. Each entry is removed
        // before it is invoked, so a callback can call setTimeOut to schedule itself again.
        List<System.Action> list = new List<System.Action>(times.Keys);


        for (int i = 0; i < list.Count; i++)
        {
            System.Action ac = list[i];
            times[ac] -= Time.unscaledDeltaTime;
            if (times[list[i]] <= 0)
            {
                times.Remove(list[i]);
                list[i].Invoke();
            }
        }
    }
    System.Action evgcsuccb;
    ADCallback adcallback;
    int ADIndex;
    System.Action exitcb;
    int lianxfailedtime;
    public void enterVivoGameCenter(System.Action succcb)
    {
        // Runs later, when enterVivoGameCenterSucccess is called.
        evgcsuccb = succcb;
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("enterVivoGameCenter");
    }
    public void enterVivoGameCenterSucccess()
    {

        if (evgcsuccb != null) evgcsuccb();
    }
    public void showInsert()
    {
        if (PlayerPrefs.GetInt("pay_noad") == 1)//等于1已经购买去广告
        {
            print("==haspaynoad==");
            return;
        }
        if (ggtype == 0)
        {
            print("==ggtype == 0==");
            return;
        }
        if (insertTimeCount > 0)
        {
            print("==插屏间隔未到=="+insertTimeCount);
            return;
        }
        // The cooldown starts when the request is sent, and only when all three checks above have
        // passed.
        insertTimeCount = insertTimeLimit;
        print("==showInsert==");
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("showInsert");
    }

    public void showBanner()
    {
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)//等于1已经购买去广告
        {
            print("==haspaynoad==");
            return;
        }
        print("==showBanner==");
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("showBanner");
    }
    public void showVideo(ADCallback adc, int index)
    {
        // This overload clears the delegate callbacks, so only the ADCallback hears the result,
        // tagged with index.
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
        if (PlayerPrefs.GetInt("pay_noad") == 1)//等于1已经购买去广告
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("showVideo");
    }
    public void yizc()
    {
        print("==yszc==");
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("yszc");
    }

    public void more()
    {
        print("==more==");
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("more");
    }
    public void showVideo(System.Action action1, System.Action falsecb = null)
    {
        action = action1;
        this.falsecb = falsecb;
        // This overload clears adcallback; falsecb runs on both failure and early close.
        adcallback = null;

        if (ggtype == 0)
        {
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)//等于1已经购买去广告
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        print("==showVideo==");

        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("showVideo");
    }
    public void unityExitGame()
    {
        print("==unityExitGame==");
        if(exitcb!=null) exitcb();
    }
    public void reigstExitCb(System.Action ecb)
    {
        exitcb = ecb;
    }
    public void exitGame()
    {
        // The interstitial request is still subject to its usual checks before the Java exit call.
        showInsert();
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("exitGame");
    }
    #endregion

    #region android
    public int getGGType()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Besides returning it, this also writes the ggtype field.
                ggtype = jo.Call<int>("getGGtype");
            }
        }
        if (!isGuoNei)
        {
            ggtype = 3;
        }
        print("==ggtype=="+ggtype);
        return ggtype;
    }
    #endregion
    #region IOS

    public void androidToast(string str)
    {
        AndroidJavaClass clz = new AndroidJavaClass(calssl);
        clz.CallStatic("androidToast",str);
    }

    #endregion
    public void onVideoComplete()
    {
        // No reward is given unless a GameObject named exactly "ADManager" is found.
        if(GameObject.Find("ADManager") == null)
        {
            print("ADManager");
            return;
        }
        print("==onVideoComplete==");
        // A delegate set by showVideo takes priority; adcallback is used only when there is none.
        // The reward toast is shown even when the ad was skipped because ggtype was 0 or pay_noad
        // was set.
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
}
