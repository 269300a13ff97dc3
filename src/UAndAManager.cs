/*
 * Bridges the game to Java methods on the current Android activity for ads, BI logging, sharing,
 * clipboard, WX login and the status bar. Awake publishes the component as a static Instance kept
 * across scenes. Start sets isShowAd, which most methods check first so that off Android they
 * return early, return false or an empty string, or run the caller's callback at once. Each ad
 * show stores a one-shot callback that the matching close method runs and clears. isPause is
 * cleared before shows, login, clipboard and H5 calls and toggled in OnApplicationPause, and it
 * decides when a splash ad appears on resume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 管理器： 广告，分享，设备信息等通过反射调用安卓的api。
/// </summary>
public class UAndAManager : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites it, so it points at the most recently awakened copy.
    /// </summary>
    public static UAndAManager Instance;

    /// <summary>
    /// One slot per ad kind: a new show call overwrites any callback still waiting, and the close
    /// handler runs it once and sets the field back to null.
    /// </summary>
    private UnityAction rewardCallBack;
    private UnityAction fullCallBack;
    private UnityAction interstitialCallBack;
    /// <summary>
    /// Per-key call counts that isShowInterstitial uses to try an interstitial on every max-th
    /// call.
    /// </summary>
    private Dictionary<string, int> interstitialData = new Dictionary<string, int>();

    /// <summary>
    /// True from Awake until Start turns it off on non-Android platforms; it is public and
    /// writable, so everything gated on it follows its current value.
    /// </summary>
    public bool isShowAd = true;
    private int adType = -1;        //判断广告类型

    /// <summary>
    /// Set by a resume that finds it clear; OnApplicationPause shows the splash ad on the next
    /// resume if it is still set.
    /// </summary>
    public bool isPause = false;

    #region 初始化
    private void Awake()
    {
        isShowAd = true;
        Instance = this;
        // DontDestroyOnLoad keeps this object, and the Instance it publishes, alive across scene
        // loads.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        // Only Android initialises the native service; every other platform turns isShowAd off,
        // which makes the bridge methods below return early.
        if (Application.platform == RuntimePlatform.Android)
        {
            UnityToAndroid("initYMBusinessService");
            // checkPermission runs only once a non-empty value is stored under the first-login
            // key, so a launch before that skips it.
            if (PlayerPrefs.GetString("Prefs_First_Login") != "")
            {
                UnityToAndroid("checkPermission");
            }
        }
        else
        {
            isShowAd = false;
        }

        if (isShowAd)
        {
            //广告初始化
            isPause = false;
        }
    }

    #endregion

    #region 激励视频
    /// <summary>
    /// Queries the activity's rewardVideoReady over JNI on every call; the using blocks release the
    /// Java references right after. Off Android it answers false without touching JNI.
    /// </summary>
    public bool isRewardReady()
    {
        if (!isShowAd)
        {
            return false;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return currentActivity.Call<bool>("rewardVideoReady");
            }
        }
    }
    /// <summary>
    /// Picks a tip text by adType: 1 to 5 and 7 each get their own text, while 6 and every other
    /// value give the default text.
    /// </summary>
    private string getAdToast()
    {
        string ad_toast = "观看完整视频可获得更多奖励哦！";
        if (adType == 1)
        {
            ad_toast = "看完整视频可领取大量钞票";
        }
        if (adType == 2)
        {
            ad_toast = "看完整视频开启自动服务哦！";
        }
        if (adType == 3)
        {
            ad_toast = "看完整视频可一次揽客15个客人";
        }
        if (adType == 4)
        {
            ad_toast = "看完整视频可获得特殊奖励";
        }
        if (adType == 5)
        {
            ad_toast = "观看完整视频可获得客人留下的礼物";
        }
        if (adType == 6)
        {
            ad_toast = "观看完整视频可获得更多奖励哦！";
        }
        if (adType == 7)
        {
            ad_toast = "观看完整视频可获得签到奖励哦！";
        }
        return ad_toast;
    }
    /// <summary>
    /// With ads off the callback runs at once and the call ends. Otherwise the callback is stored
    /// and later runs only through onCloseRewardAd with a non-empty ecpm, after the ecpm and
    /// game-info requests. When no ad is ready a tip is shown and the callback stays stored for a
    /// later close.
    /// </summary>
    public void showReward(bool win, string s = "", UnityAction fun = null,string scene="")
    {
        if (!isShowAd)
        {
            if (fun != null)
                fun();
            return;
        }
        rewardCallBack = fun;
        setBiLog2("ad_inventory", "reward", "ad_type");

        if (isRewardReady())
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    isPause = false;
                    if (win)
                    {
                        // A subject Id below 80 sends mode 2 with 100 minus the Id as text, e.g.
                        // Id 25 sends "75"; the under-30 and under-80 branches make the same call.
                        if (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id < 30)
                        {
                            currentActivity.CallStatic("showRewardVideo", 2, (100- MonoSingleton<UserManager>.Instance.Owner.uSubject.Id).ToString(),scene);
                        }
                        else if (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id < 80)
                        {
                            currentActivity.CallStatic("showRewardVideo", 2, (100 - MonoSingleton<UserManager>.Instance.Owner.uSubject.Id).ToString(),scene);
                        }
                        else if (PlayerInfo.Instance.redPacketNum < 3000000)
                        {
                            // Id 80 or more with redPacketNum under 3,000,000 sends mode 3 with
                            // the remaining amount in ten-thousands, rounded to two places and
                            // passed as a number: 2,500,000 gives 50, 2,987,654 gives 1.23.
                            currentActivity.CallStatic("showRewardVideo", 3, (System.Math.Round((3000000 - PlayerInfo.Instance.redPacketNum) / 10000f,2)), scene);
                        }
                        else
                        {
                            // Once that amount is reached it falls back to mode 0 with the default
                            // text, the same call made when win is false.
                            currentActivity.CallStatic("showRewardVideo", 0, "观看完整视频可获得更多奖励哦",scene);
                        }
                    }
                    else
                    {
                        currentActivity.CallStatic("showRewardVideo", 0, "观看完整视频可获得更多奖励哦",scene);
                    }

                }
            }
        }
        else
        {
            UIHelper.ShowTips("抱歉,暂无广告,请10秒后重试");
        }
    }
    #endregion

    #region 全屏视频
    public bool isFullReady()
    {
        if (!isShowAd)
        {
            return false;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return currentActivity.Call<bool>("fullAdReady");
            }
        }
    }
    /// <summary>
    /// Unlike showReward, ads being off drops the callback without running it. The log is sent and
    /// the callback stored before readiness is acted on, so a not-ready call still logs and leaves
    /// fullCallBack set.
    /// </summary>
    public void showFull(UnityAction fun = null)
    {
        if (!isShowAd)
        {
            return;
        }
        bool isFull = isFullReady();
        setBiLog2("ad_inventory", "int", "ad_type");
        fullCallBack = fun;
        if (isFull)
        {
            isPause = false;
            UnityToAndroid("showFullAd");
        }
        else
        {
            UIHelper.ShowTips("抱歉,暂无广告,请10秒后重试");
        }
    }
    #endregion

    #region 插屏视频
    public bool isInterstitialReady()
    {
        if (!isShowAd)
        {
            return false;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return currentActivity.Call<bool>("interstitialReady");
            }
        }
    }
    public bool hasInterstitial()
    {
        if (!isShowAd)
        {
            return false;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return currentActivity.Call<bool>("hasInterstitial");
            }
        }
    }
    public void initInterstitialAd()
    {
        if (!isShowAd)
        {
            return;
        }
        UnityToAndroid("initInterstitialAd");
    }
    public void loadInterstitial()
    {
        if (!isShowAd)
        {
            return;
        }
        UnityToAndroid("loadInterstitial");
    }
    /// <summary>
    /// The callback is stored even when no interstitial is ready; then nothing is shown, no tip
    /// appears, and the callback waits for the next onCloseInterstitial.
    /// </summary>
    public void showInterstitial(UnityAction fun = null)
    {
        if (!isShowAd)
        {
            if (fun != null)
                fun();
            return;
        }
        setBiLog2("ad_inventory", "nativeint", "ad_type");
        bool isReady = isInterstitialReady();
        interstitialCallBack = fun;
        if (isReady)
        {
            isPause = false;
            UnityToAndroid("showInterstitial");
        }
    }
    /// <summary>
    /// Counts calls per key and, on the max-th call, tries an interstitial and resets the count to
    /// 0 whether or not one was ready. With max 3, calls one and two do nothing, call three may
    /// show an ad, then the cycle restarts; max 1 or less makes every call try.
    /// </summary>
    public void isShowInterstitial(string key,int max=3)
    {
        if(interstitialData.ContainsKey(key)){
            interstitialData[key]++;
        }
        else
        {
            interstitialData.Add(key,1);
        }
        if (interstitialData[key] >= max)
        {
            if (isInterstitialReady())
                showInterstitial();
            interstitialData[key] = 0;
        }
    }
    #endregion

    #region 横幅
    /// <summary>
    /// The banner, splash and native calls rely on UnityToAndroid's own isShowAd check rather than
    /// checking it here.
    /// </summary>
    public void loadBanner()
    {
        UnityToAndroid("loadBanner");
    }
    public void showBanner()
    {
        setBiLog2("ad_inventory", "banner", "ad_type");
        UnityToAndroid("showBanner");
    }
    public void refreshBanner()
    {
        UnityToAndroid("refreshBanner");
    }
    public void hideBanner()
    {
        UnityToAndroid("hideBanner");
    }
    #endregion

    #region 开屏
    public void showSplash()
    {
        UnityToAndroid("showSplash");
    }
    #endregion

    #region 原生
    public void loadNative()
    {
        setBiLog2("ad_inventory", "native", "ad_type");
        UnityToAndroid("loadNative");
    }
    public void showNative()
    {
        UnityToAndroid("showNative");
    }
    public void hiddenNative()
    {
        UnityToAndroid("hiddenNative");
    }
    public void closeNative()
    {
        UnityToAndroid("closeNativeView");
    }
    #endregion
    
    /// <summary>
    /// Like the other on... handlers below, it takes one string, the form a UnitySendMessage call
    /// from Java can target by method name; this one does nothing with it.
    /// </summary>
    public void onRewardAd(string str)
    {
    }
    /// <summary>
    /// Reports a task check first. A non-empty ecpm is then recorded and starts the ecpm upload
    /// whose callback chain ends by running the stored reward callback; with an empty ecpm that
    /// callback is not run from here.
    /// </summary>
    public void onCloseRewardAd(string ecpm)
    {
        MonoSingleton<HttpManager>.Instance.RequestCheckFinishTask(27,1);
        if (ecpm != "")
        {
            // At ten entries the oldest is removed before the append, so the list holds the last
            // ten values: an eleventh pushes out the first.
            if (PlayerInfo.Instance.ecpmList.Count == 10)
            {
                PlayerInfo.Instance.ecpmList.RemoveAt(0);
            }
            // Android sends the figure with a dot, so it is read in the invariant culture; malformed
            // input throws, which would also skip the tips and the follow-up interstitial.
            float tmpEcpm = (float)System.Math.Round(float.Parse(ecpm, System.Globalization.CultureInfo.InvariantCulture), 2);
            // The value was rounded to two places above, so "3.14159" goes in as 3.14.
            PlayerInfo.Instance.ecpmList.Add(tmpEcpm);
            MonoSingleton<HttpManager>.Instance.RequestUserEcpm(updateGameInfo);
        }
        // adType only picks a tip here; the follow-up interstitial below is scheduled on every
        // close.
        if (adType == 2)
        {
            UIHelper.ShowTips("开启自动服务300s!");
        }
        if(adType == 6){
            UIHelper.ShowTips("收益翻倍增加300s!");
        }
        // Invoke finds showIntAd by this name string, so renaming that method without changing the
        // text stops the follow-up interstitial; the 0.8 s delay starts after this handler
        // returns.
        Invoke("showIntAd",0.8f);
    }
    /// <summary>
    /// Passes no callback, so with ads on any interstitial callback stored earlier is replaced with
    /// null.
    /// </summary>
    private void showIntAd(){
        showInterstitial();
    }
    /// <summary>
    /// Chains a game-info refresh after the ecpm upload and runs the stored reward callback only
    /// when that refresh answers, clearing it so it runs once.
    /// </summary>
    void updateGameInfo(string str)
    {
        MonoSingleton<HttpManager>.Instance.RequestGameInfo((s) => {
            if (rewardCallBack != null)
            {
                rewardCallBack();
                rewardCallBack = null;
            }
        });
    }
    /// <summary>
    /// Runs the full-screen callback at most once per show; a close with nothing stored does
    /// nothing.
    /// </summary>
    public void onCloseFull(string str)
    {
        if (fullCallBack != null)
        {
            fullCallBack();
            fullCallBack = null;
        }
    }
    public void onCloseInterstitial(string str)
    {
        if (interstitialCallBack != null)
        {
            interstitialCallBack();
            interstitialCallBack = null;
        }
    }
    /// <summary>
    /// Load results go out as notifications rather than callbacks, so any listener can react.
    /// </summary>
    public void onInterstitialAdLoadFail(string str){
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.interstitialAd_loadFail);
    }
    public void onInterstitialAdLoadFinish(string str){
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.interstitialAd_loadFinish);
    }
    /// <summary>
    /// setBiLog calls an instance method on the activity, while setBiLog2 calls the static BILog2
    /// on the activity's class.
    /// </summary>
    public void setBiLog(string s1,string s2)
    {
        if (!isShowAd)
        {
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("BILog", s1, s2);
            }
        }
    }
    public void setBiLog2(string s1, string s2,string s3)
    {
        if (!isShowAd)
        {
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.CallStatic("BILog2", s1, s2, s3);
            }
        }
    }
    public void copyText(string txt)
    {
        if (!isShowAd)
        {
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("copyText", txt);
            }
        }
    }
    public void saveImage(string txt)
    {
        if (!isShowAd)
        {
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("saveImage", txt);
            }
        }
    }
    /// <summary>
    /// Only shows a fixed tip; with ads off it stays silent.
    /// </summary>
    public void saveImageFinish(string txt)
    {
        if (!isShowAd)
        {
            return;
        }
        UIHelper.ShowTips( "截图已保存手机相册，请打开微信，分享给好友！");
    }
    public bool isWXAppInstalled()
    {
        if (!isShowAd)
        {
            return false;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return currentActivity.Call<bool>("isWXAppInstalled");
            }
        }
    }
    /// <summary>
    /// Clearing isPause means the next resume, such as after the login flow, only sets the flag
    /// instead of showing the splash ad.
    /// </summary>
    public void wxLogin()
    {
        if (!isShowAd)
        {
            return;
        }
        isPause = false;
        UnityToAndroid("wxLogin");
    }
    public void shareImage(string path)
    {
        if (!isShowAd)
        {
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("shareImage", path);
            }
        }
    }
    public void shareText(string txt)
    {
        if (!isShowAd)
        {
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("shareText", txt);
            }
        }
    }

    /// <summary>
    /// Parses the token JSON, reads openid, access_token and unionid, and starts the user-info
    /// request with bindSuccess as its callback; setOpenId then gets the openid whatever the bind
    /// result.
    /// </summary>
    public void Json_AcToken(string str)
    {
        LitJson.JsonData acToken = LitJson.JsonMapper.ToObject(str);
        Debug.Log("Json_AcToken received");

        string openid = acToken["openid"].ToString();
        string access_token = acToken["access_token"].ToString();
        string unionid = acToken["unionid"].ToString();
        Debug.Log("openid为：" + openid + " unionid为: " + unionid);

        MonoSingleton<HttpManager>.Instance.RequestUserInfo(openid, unionid, access_token, bindSuccess);

        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("setOpenId", openid);
            }
        }
    }
    /// <summary>
    /// Checks run in order: error_code -1 shows a failure tip, error_code 208 or a missing openId
    /// shows the already-bound tip. Only then are openId, head image and name copied, each only if
    /// present, before the wx_bind notification; int.Parse throws on a non-numeric error_code.
    /// </summary>
    void bindSuccess(string jsonStr)
    {
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(jsonStr);
        // The IDictionary view supplies the key test used below; each Contains is checked before
        // the value is read.
        IDictionary jsonDict = jsonData;
        if (jsonDict.Contains("error_code") && int.Parse(jsonData["error_code"].ToString()) == -1)
        {
            UIHelper.ShowTips("绑定失败!");
            return;
        }
        else if (jsonDict.Contains("error_code") && int.Parse(jsonData["error_code"].ToString()) == 208)
        {
            UIHelper.ShowTips("已绑定过其他账号，请更换微信重新绑定！");
            return;
        }
        else if (!jsonDict.Contains("openId"))
        {
            UIHelper.ShowTips("已绑定过其他账号，请更换微信重新绑定！");
            return;
        }
        if (jsonDict.Contains("openId"))
            PlayerInfo.Instance.wxopenId = jsonData["openId"].ToString();
        if (jsonDict.Contains("headImgUrl"))
            PlayerInfo.Instance.wxImgUrl = jsonData["headImgUrl"].ToString();
        if (jsonDict.Contains("fullName"))
            PlayerInfo.Instance.fullName = jsonData["fullName"].ToString();
        UIHelper.ShowTips("微信绑定成功!");
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.wx_bind);
    }

    /// <summary>
    /// Keeps the raw string as given; no parsing happens here.
    /// </summary>
    public void checkReally(string str)
    {
        PlayerInfo.Instance.reallyData = str;
    }
    /// <summary>
    /// Returns an empty string with ads off, which callers cannot tell apart from an empty
    /// clipboard.
    /// </summary>
    public string getClipboard()
    {
        if (!isShowAd) {
            return "";
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<string>("getClipboard");
            }
        }
    }
    public void clearClipboard()
    {
        if (!isShowAd)
        {
            return;
        }
        isPause = false;
        UnityToAndroid("clearClipboard");
    }
    /// <summary>
    /// The shared path for the no-argument actions: it resolves the current activity through
    /// UnityPlayer on every call and calls the named instance method with no arguments.
    /// </summary>
    public void UnityToAndroid(string funcName, params string[] parms)
    {
        if (!isShowAd)
        {
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call(funcName);
            }
        }
    }
    #region 显示状态栏


    public void Show()
    {
        // Passes 2048 through setStatusBarValue, where it serves as both the flags and the mask.
        setStatusBarValue(2048);
    }

    /// <summary>
    /// Holds the value for the UI-thread runnable, which takes no arguments; a second call before
    /// the runnable runs overwrites it.
    /// </summary>
    private int newStatusBarValue;
    /// <summary>
    /// Android window changes belong on the UI thread, so the flag is handed to runOnUiThread
    /// instead of being set from Unity's thread. Unlike most methods here it does not check
    /// isShowAd.
    /// </summary>
    void setStatusBarValue(int value)
    {
        newStatusBarValue = value;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(setStatusBarValueInThread));
            }
        }
    }
    void setStatusBarValueInThread()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject window = currentActivity.Call<AndroidJavaObject>("getWindow"))
                {
                    // Passing the value as both flags and mask sets exactly those bits and leaves
                    // all other window flags as they were.
                    window.Call("setFlags", newStatusBarValue, newStatusBarValue);
                }
            }
        }
    }

    #endregion
    /// <summary>
    /// Unity passes true when the app pauses and false when it resumes, so this acts on resume
    /// despite the parameter's name. A resume with isPause set shows the splash and clears it; one
    /// without sets it. Two plain resumes therefore show the splash on the second, but an ad,
    /// login, clipboard or H5 call between them clears the flag and restarts the count.
    /// </summary>
    void OnApplicationPause(bool focus)
    {
        if (!focus)
        {//暂停应用
            if (isPause)
            {
                showSplash();
                isPause = false;
            }
            else
            {
                isPause = true;
            }
        }
    }
    /// <summary>
    /// Builds a local asset page address carrying a fixed app id and the player's tokenId as query
    /// values, clears isPause, and asks the activity to open it.
    /// </summary>
    public void openH5()
    {
        if (!isShowAd)
        {
            return;
        }
        string url = "file:///android_asset/forum/index.html?path=postList&appId=" + 111 + "&token=" + PlayerInfo.Instance.tokenId;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                isPause = false;
                currentActivity.Call("openH5ByUrl", url, "postList");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
