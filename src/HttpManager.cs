/*
 * Wraps the client's calls to the game's HTTP backend. Each RequestX method builds either a string
 * form dictionary or a LitJson body, looks up its URL by key through HttpURLManager, and passes
 * both to HttpDriver along with a matching success and failure handler. Login is a chain of these
 * handlers: find or register by device ID, get a token, authenticate, load game info, then on the
 * first pass load config, start a 300-second ping loop and load user props before the login
 * callback fires. Results are written mostly into PlayerInfo. Prop add and cost calls share one
 * 3-second window; calls inside it are queued and sent in batches from Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// Derives from MonoSingleton so that Update and the coroutines run on it; other code reaches it
/// through Instance. Most success handlers only log or parse. The ones that change state write into
/// PlayerInfo, into the two prop queues, or into isInit and cbLogin.
/// </summary>
public class HttpManager : MonoSingleton<HttpManager>
{
    /// <summary>
    /// Prop-add bodies held back by the window check in RequestAddProp. RequestAddPropList merges
    /// entries that share a propId, sends them as one JSON array and then clears this list.
    /// </summary>
    List<JsonData> addPropRequestList = new List<JsonData>();
    /// <summary>
    /// Prop-cost bodies held back by RequestCostProp. RequestCostPropList sends them unmerged and
    /// in queue order, then replaces this list with a new empty one.
    /// </summary>
    List<JsonData> costPropRequestList = new List<JsonData>();

    /// <summary>
    /// Set by the first successful game-info response, so the ecpm parsing, the config request and
    /// the two coroutines happen once per instance. Later game-info responses only refresh the
    /// plain fields.
    /// </summary>
    bool isInit = false;

    /// <summary>
    /// Time.time of the last send on any of the four prop paths (single add, single cost, add
    /// batch, cost batch), so all four share one window. It starts at 0, so prop calls made in the
    /// first 3 seconds of play are queued rather than sent.
    /// </summary>
    float lastRequestAddPropTime = 0f;
    /// <summary>
    /// Seconds. The senders queue while elapsed &lt; 3 and Update flushes only when elapsed &gt; 3.
    /// At exactly 3 seconds a single request goes out, but Update does not flush yet.
    /// </summary>
    const float REQUEST_ADD_PROP_INTERVAL = 3f;


    /// <summary>
    /// Calls base.Awake first so the singleton setup runs before anything here. The debug flag and
    /// the device ID are read only on Android. On other platforms this class leaves
    /// PlayerInfo.divceID as it was, and the login requests send that value.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (Application.platform == RuntimePlatform.Android)
        {
            // The value logged on the next line is the one just read from the activity.
            Debuger.EnableLog = isApkDebugable();
            Debug.Log("EnableLog:" + Debuger.EnableLog.ToString());
            // GetDivceID also fills PlayerInfo.appVersion as a side effect; RequestUserFind later
            // sends that value twice.
            PlayerInfo.Instance.divceID = GetDivceID();
        }
    }

    /// <summary>
    /// Runs every frame. Once more than 3 seconds have passed since the last prop send, both
    /// flushes are tried. Each returns at once on an empty queue without touching
    /// lastRequestAddPropTime, so with nothing queued the check stays true and the two calls repeat
    /// every frame. The cost flush still runs in the same frame after the add flush has just sent
    /// and reset the timer, because both calls sit in one branch.
    /// </summary>
    void Update()
    {
        if (Time.time - lastRequestAddPropTime > REQUEST_ADD_PROP_INTERVAL)
        {
            RequestAddPropList();
            RequestCostPropList();
        }
    }

    /// <summary>
    /// Reaches the current Unity player activity through JNI and calls its isApkDebugable method,
    /// which must return a Java boolean. The using blocks release both Java references once the
    /// value is read.
    /// </summary>
    bool isApkDebugable()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<bool>("isApkDebugable");
            }
        }
    }


    /// <summary>
    /// Reads the Android ID and the app version name from the activity. A non-empty PlayerPrefs
    /// value under restaurant_divceID then overrides the ID. PlayerPrefs.GetString returns an empty
    /// string for a missing key, so the override applies only when a value has been stored.
    /// Example: Android ID "a1" with stored "b2" gives "b2"; with nothing stored it gives "a1".
    /// </summary>
    string GetDivceID()
    {
        string divceID = "";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                divceID = jo.Call<string>("GetAndroidID");
                // appVersion is set here, inside Awake, so it is in place before any login request
                // reads it.
                PlayerInfo.Instance.appVersion = jo.Call<string>("GetAppVersionName");
            }
        }

        // Read after the JNI calls, so a stored ID wins even when the activity returned one.
        string localDiveID = PlayerPrefs.GetString("restaurant_divceID");
        if (localDiveID != "")
        {
            divceID = localDiveID;
        }
        Debuger.Log("deviceID" + divceID);
        return divceID;
    }
    /// <summary>
    /// Stored by StartLogin and invoked in RequestUserPropSuccess, the last step of the login
    /// chain. Every later RequestUserProp response invokes it again.
    /// </summary>
    public UnityEngine.Events.UnityAction cbLogin;
    /// <summary>
    /// Entry point of the login chain. The callback fires only after find or register, token, auth,
    /// game info and user props have all succeeded. Every failure handler on that path only logs,
    /// and a token response without access_token also stops the chain, so in those cases the
    /// callback is never called.
    /// </summary>
    public void StartLogin(UnityEngine.Events.UnityAction callback)
    {
        cbLogin = callback;
        RequestUserFind();
    }

    /// <summary>
    /// Sends appId under both the channelId and the appId field; concatenating with an empty string
    /// turns it into text for the string dictionary.
    /// </summary>
    public void RequestVersion(UnityEngine.Events.UnityAction<string> callback = null)
    {
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("channelId", "" + PlayerInfo.Instance.appId);
        postData.Add("appId", "" + PlayerInfo.Instance.appId);
        string url = HttpURLManager.Instance.GetHttpURL("versionInfo");
        Debuger.Log("url:" + url);
        // This is the form-style Request overload with a string dictionary. Most calls further
        // down use JsonDataRequest with a LitJson body instead.
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestVersionSuccess, RequestVersionFailed, postData,10,callback);
    }
    /// <summary>
    /// Accepts either a bare object or one wrapped in "data", unwrapping first. An error_code of
    /// "-1" stops here. When downloadUrl is present it is stored and any version field is ignored.
    /// Only a response without downloadUrl updates PlayerInfo.appVersion.
    /// </summary>
    void RequestVersionSuccess(string jsonStr)
    {
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        Debuger.Log("RequestVersionSuccess:" + jsonStr);
        if (((IDictionary)jsonData).Contains("data"))
        {
            jsonData = jsonData["data"];
        }
        // The comparison is on the string form, so a numeric -1 and a quoted "-1" both match.
        if (((IDictionary)jsonData).Contains("error_code") && jsonData["error_code"].ToString() == "-1")
        {
            return;
        }
        if (((IDictionary)jsonData).Contains("downloadUrl"))
        {
            PlayerInfo.Instance.downloadUrl = jsonData["downloadUrl"].ToString();
        }
        else if (((IDictionary)jsonData).Contains("version"))
        {
            PlayerInfo.Instance.appVersion = jsonData["version"].ToString();
        }


    }
    void RequestVersionFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestVersionFailed");
    }


    /// <summary>
    /// Looks the user up by device ID. The same app version string goes out as both clientVersion
    /// and appVersion.
    /// </summary>
    public void RequestUserFind(UnityEngine.Events.UnityAction<string> callback=null)
    {
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("userName", PlayerInfo.Instance.divceID);
        postData.Add("clientVersion", PlayerInfo.Instance.appVersion);
        postData.Add("appVersion", PlayerInfo.Instance.appVersion);

        string url = HttpURLManager.Instance.GetHttpURL("user_find");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestUserFindSuccess, RequestUserFindFailed, postData, 10, callback);
    }

    /// <summary>
    /// An error_code of "-1" is taken as "no such user" and switches to registration, which reaches
    /// RequestGetToken on its own. Any other response copies whichever profile fields are present
    /// into PlayerInfo and goes straight on to the token request. Fields that are absent keep their
    /// previous values.
    /// </summary>
    void RequestUserFindSuccess(string jsonStr)
    {
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        Debuger.Log("RequestUserFindSuccess:" + jsonStr);
        if (((IDictionary)jsonData).Contains("error_code") && jsonData["error_code"].ToString() == "-1")
        {
            // The return matters: without it this handler would also request a token for a user
            // that does not exist yet, racing the registration.
            RequestUserRegister();
            return;
        }

        if (((IDictionary)jsonData).Contains("fullName"))
        {
            PlayerInfo.Instance.fullName = jsonData["fullName"].ToString();
        }

        if (((IDictionary)jsonData).Contains("uid"))
        {
            PlayerInfo.Instance.user_uid = jsonData["uid"].ToString();
        }
        if (((IDictionary)jsonData).Contains("uuid"))
        {
            PlayerInfo.Instance.user_uuid = jsonData["uuid"].ToString();
        }

        if (((IDictionary)jsonData).Contains("phone"))
        {
            PlayerInfo.Instance.userPhone = jsonData["phone"].ToString();
        }
        if (((IDictionary)jsonData).Contains("openId"))
        {
            PlayerInfo.Instance.wxopenId = jsonData["openId"].ToString();
        }
        if (((IDictionary)jsonData).Contains("imgUrl"))
        {
            PlayerInfo.Instance.wxImgUrl = jsonData["imgUrl"].ToString();
        }
        // The server's clientVersion overwrites the local appVersion read in GetDivceID.
        if (((IDictionary)jsonData).Contains("clientVersion"))
        {
            PlayerInfo.Instance.appVersion = jsonData["clientVersion"].ToString();
        }

        RequestGetToken();
    }
    void RequestUserFindFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestUserFindFailed");
    }

    /// <summary>
    /// Registers with the device ID as both user name and password. RequestGetToken relies on this
    /// when it logs in with the same pair. The display name is a fixed prefix plus the last 8
    /// digits of the current UTC tick count. Example: ticks ending in ...12345678 give the prefix
    /// followed by 12345678.
    /// </summary>
    public void RequestUserRegister()
    {
        string strtil = System.DateTime.UtcNow.Ticks.ToString();
        // Substring(Length - 8, 8) needs at least 8 digits, which the tick count of a current UTC
        // time has.
        strtil = strtil.Substring(strtil.Length - 8, 8);
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("userName", PlayerInfo.Instance.divceID);
        postData.Add("password", PlayerInfo.Instance.divceID);
        postData.Add("fullName", "游客" + strtil);

        string url = HttpURLManager.Instance.GetHttpURL("user_register");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestUserRegisterSuccess, RequestUserRegisterFailed, postData);
    }
    /// <summary>
    /// Copies the returned name and ids and sets PlayerInfo.isRegister, which only this path sets
    /// in this class. It then continues to the token step exactly as an existing user does.
    /// </summary>
    void RequestUserRegisterSuccess(string jsonStr)
    {
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        Debuger.Log("RequestUserRegisterSuccess:" + jsonStr);

        if (((IDictionary)jsonData).Contains("fullName"))
        {
            PlayerInfo.Instance.fullName = jsonData["fullName"].ToString();
        }

        if (((IDictionary)jsonData).Contains("uid"))
        {
            PlayerInfo.Instance.user_uid = jsonData["uid"].ToString();
        }
        if (((IDictionary)jsonData).Contains("uuid"))
        {
            PlayerInfo.Instance.user_uuid = jsonData["uuid"].ToString();
        }
        PlayerInfo.Instance.isRegister = true;
        RequestGetToken();
    }
    void RequestUserRegisterFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestUserRegisterFailed");
    }

    /// <summary>
    /// Form-encoded password grant that uses the device ID for both username and password, matching
    /// what registration stored.
    /// </summary>
    public void RequestGetToken()
    {
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("username", PlayerInfo.Instance.divceID);
        postData.Add("password", PlayerInfo.Instance.divceID);
        postData.Add("grant_type", "password");

        string url = HttpURLManager.Instance.GetHttpURL("user_token");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestGetTokenSuccess, RequestGetTokenFailed, postData);
    }

    /// <summary>
    /// Only a response carrying access_token moves on. The token is kept in PlayerInfo.tokenId and
    /// sent by RequestUserAuth, RequestUserInfo, RequestUserPing and RequestGameInfo. Without it
    /// the handler logs and the login chain ends there.
    /// </summary>
    void RequestGetTokenSuccess(string jsonStr)
    {
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        Debuger.Log("RequestGetTokenSuccess");

        if (((IDictionary)jsonData).Contains("access_token"))
        {
            PlayerInfo.Instance.tokenId = jsonData["access_token"].ToString();
            RequestUserAuth();
        }
        else
        {
            Debuger.Log("账户异常！！！");
        }
    }
    void RequestGetTokenFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestGetTokenFailed");
    }

    /// <summary>
    /// Reads OAID and IMEI from the activity on each call. Each is added only when non-empty, so
    /// the server may receive neither, one or both alongside the token.
    /// </summary>
    public void RequestUserAuth()
    {
        string oaid = "";
        string imeid = "";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                oaid = jo.Call<string>("GetOAId");
                imeid = jo.Call<string>("GetIMEI");
            }
        }
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("access_token", PlayerInfo.Instance.tokenId);
        if (oaid != "")
        {
            postData.Add("oaId", oaid);
        }
        if (imeid != "")
        {
            postData.Add("imeiId", imeid);
        }

        string url = HttpURLManager.Instance.GetHttpURL("user_auth");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestUserAuthSuccess, RequestUserAuthFailed, postData);
    }

    /// <summary>
    /// The body is only logged; reaching this handler is enough to move the chain on to
    /// RequestGameInfo.
    /// </summary>
    void RequestUserAuthSuccess(string jsonStr)
    {
        Debuger.Log("RequestUserAuthSuccess:" + jsonStr);
        RequestGameInfo();
    }
    void RequestUserAuthFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestUserAuthFailed");
    }

    /// <summary>
    /// Sends the stored token together with the caller's openId, unionId and wx_access_token as a
    /// JSON body.
    /// </summary>
    public void RequestUserInfo(string openId, string unionId, string wx_access_token, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["access_token"] = PlayerInfo.Instance.tokenId;
        jsonData["openId"] = openId;
        jsonData["unionId"] = unionId;
        jsonData["wx_access_token"] = wx_access_token;
        string url = HttpURLManager.Instance.GetHttpURL("user_info");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestUserInfoSuccess, RequestUserInfoFailed, jsonData,10,true,callback);
    }

    /// <summary>
    /// Any error_code, -1 or otherwise, returns before PlayerInfo is touched. Otherwise fullName,
    /// openId and imgUrl are each copied when present.
    /// </summary>
    void RequestUserInfoSuccess(string jsonStr)
    {
        Debuger.Log("RequestUserInfoSuccess:" + jsonStr);

        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        if (((IDictionary)jsonData).Contains("error_code"))
        {
            // int.Parse on the string form accepts a numeric or a quoted code; both branches
            // return.
            int errorCode = int.Parse(jsonData["error_code"].ToString());
            if (errorCode == -1)
            { 
                return;
            }
            else
            {
                return;
            }
            
        }

        if (((IDictionary)jsonData).Contains("fullName"))
        {
            PlayerInfo.Instance.fullName = jsonData["fullName"].ToString();
        }


        if (((IDictionary)jsonData).Contains("openId"))
        {
            PlayerInfo.Instance.wxopenId = jsonData["openId"].ToString();
        }
        if (((IDictionary)jsonData).Contains("imgUrl"))
        {
            PlayerInfo.Instance.wxImgUrl = jsonData["imgUrl"].ToString();
        }

    }
    void RequestUserInfoFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestUserInfoFailed");
    }

    /// <summary>
    /// Sends only the token. userPing calls it at once and then every 300 seconds.
    /// </summary>
    public void RequestUserPing()
    {
        JsonData jsonData = new JsonData();
        jsonData["access_token"] = PlayerInfo.Instance.tokenId;

        string url = HttpURLManager.Instance.GetHttpURL("user_ping");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestUserPingSuccess, RequestUserPingFailed, jsonData);
    }

    void RequestUserPingSuccess(string jsonStr)
    {
        Debuger.Log("RequestUserPingSuccess:" + jsonStr);
    }
    void RequestUserPingFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestUserPingFailed");
    }

    /// <summary>
    /// Last request in the login chain before props. The form body carries only the token.
    /// </summary>
    public void RequestGameInfo(UnityEngine.Events.UnityAction<string> callback = null)
    {
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("access_token", PlayerInfo.Instance.tokenId);

        string url = HttpURLManager.Instance.GetHttpURL("game_info");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestGameInfoSuccess, RequestGameInfoFailed, postData,10,callback);
    }

    /// <summary>
    /// Expects a "data" object and stores it whole as PlayerInfo.userInfo before copying single
    /// fields. The fields missing from data keep their old PlayerInfo values.
    /// </summary>
    void RequestGameInfoSuccess(string jsonStr)
    {
        Debuger.Log("RequestGameInfoSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        // Indexing "data" without a check means a response lacking it fails here, before any field
        // is copied.
        PlayerInfo.Instance.userInfo = jsonData["data"];

        if (((IDictionary)jsonData["data"]).Contains("income"))
        {
            PlayerInfo.Instance.gold = float.Parse(jsonData["data"]["income"].ToString());
        }
        if (((IDictionary)jsonData["data"]).Contains("ecpmRate"))
        {
            // ecpmRate arrives scaled by 100. Example: 150 becomes 1.5.
            PlayerInfo.Instance.ecpmRate = float.Parse(jsonData["data"]["ecpmRate"].ToString()) / 100.0f;
        }
        if (((IDictionary)jsonData["data"]).Contains("createTime"))
        {
            // createTime must be set before RequestGetTimeSuccess runs, which needs it for the day
            // count. The config request below, which leads to that time request, is only sent
            // after this line.
            PlayerInfo.Instance.createTime = jsonData["data"]["createTime"].ToString();
        }

        if (((IDictionary)jsonData["data"]).Contains("reward"))
        {
            // reward is applied through PlayerInfo.updatePower rather than written to a field
            // directly.
            PlayerInfo.Instance.updatePower(int.Parse(jsonData["data"]["reward"].ToString()));
        }


        // Runs once. ecpmList is appended to, not replaced, so a second pass would add its values
        // again; isInit prevents that.
        if (!isInit)
        {
            if (((IDictionary)jsonData["data"]).Contains("ecpm"))
            {

                // ecpm is one comma-separated string. Each part is parsed and rounded to 2
                // decimals. Example: "1.234,5.678" adds 1.23 and 5.68.
                string[] ecpmListStr = jsonData["data"]["ecpm"].ToString().Split(',');
                for (int i = 0; i < ecpmListStr.Length; i++)
                {
                    float g = (float)Math.Round(float.Parse(ecpmListStr.GetValue(i).ToString()), 2);
                    PlayerInfo.Instance.ecpmList.Add(g);
                }
            }
            // Config, and the time request that follows it, is sent first. User props are loaded 2
            // seconds later by UserProp, and that response asks for config again.
            RequestGameConfig();

            StartCoroutine(userPing());
            StartCoroutine(UserProp());

            // Set after the coroutines are started, so a later game-info response cannot start a
            // second ping loop.
            isInit = true;
        }
    }
    /// <summary>
    /// Waits 2 seconds of scaled game time, then loads user props. Their success handler completes
    /// the login.
    /// </summary>
    IEnumerator UserProp()
    {
        yield return new WaitForSeconds(2f);


        RequestUserProp();
    }
    /// <summary>
    /// Pings at once, then every 300 seconds of scaled time. It has no exit condition of its own
    /// and runs as long as its host object keeps it alive.
    /// </summary>
    IEnumerator userPing()
    {
        while (true)
        {
            RequestUserPing();
            yield return new WaitForSeconds(300);
        }

    }
    void RequestGameInfoFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestGameInfoFailed");
    }

    /// <summary>
    /// Sends the amount as reward with a fresh timestamp seed. The response is parsed but not
    /// applied.
    /// </summary>
    public void RequestAddVitality(int vitality)
    {
        JsonData jsonData = new JsonData();
        jsonData["reward"] = vitality;
        jsonData["seed"] = GetTimeStamp();

        string url = HttpURLManager.Instance.GetHttpURL("update_vitality");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestAddVitalitySuccess, RequestAddVitalityFailed, jsonData);
    }

    void RequestAddVitalitySuccess(string jsonStr)
    {
        Debuger.Log("RequestAddVitalitySuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestAddVitalityFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestAddVitalityFailed");
    }
    /// <summary>
    /// Uses the config URL with /time appended and an empty JSON object as the body.
    /// </summary>
    public void RequestGetGameTime(UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("game_config") + "/time";
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestGetGameTimeSuccess, RequestGetGameTimeFailed, jsonData,10,true,callback);
    }

    /// <summary>
    /// When "data" is present it becomes currentTime, and CurrentDateTime is set to its date part.
    /// Formatting with "d" and parsing back drops the time of day. The day count below runs even
    /// without data, from whatever currentTime already held.
    /// </summary>
    void RequestGetGameTimeSuccess(string jsonStr)
    {
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        // 根据服务器返回的数据当前时间
        if (((IDictionary)jsonData).Contains("data"))
        {
            PlayerInfo.Instance.currentTime = jsonData["data"].ToString();
            PlayerInfo.Instance.CurrentDateTime = Convert.ToDateTime(Convert.ToDateTime(PlayerInfo.Instance.currentTime).ToString("d"));
        }

        DateTime currentime = Convert.ToDateTime(Convert.ToDateTime(PlayerInfo.Instance.currentTime).ToString("d"));
        DateTime createtime = Convert.ToDateTime(Convert.ToDateTime(PlayerInfo.Instance.createTime).ToString("d"));
        TimeSpan ts = currentime.Subtract(createtime);
        // Counts both ends. An account created today gives 1; one created yesterday gives 2.
        PlayerInfo.Instance.openServeDay = ts.Days + 1;
        Debuger.Log("RequestGetGameTimeSuccess:" + jsonStr);
    }
    void RequestGetGameTimeFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestGetGameTimeFailed");
    }

    /// <summary>
    /// Called once from the first game-info response and again after each user-prop response.
    /// </summary>
    public void RequestGameConfig()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("game_config");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestGameConfigSuccess, RequestGameConfigFailed, jsonData);
    }

    /// <summary>
    /// The "data" field holds JSON as a string, so it is parsed a second time into an object. That
    /// object is stored as gameCfg before getRedPacketNum and SetGameCfg run. The time request is
    /// sent from here, so the day count is refreshed after every config load.
    /// </summary>
    void RequestGameConfigSuccess(string jsonStr)
    {
        JsonData jsonData = JsonMapper.ToObject(JsonMapper.ToObject(jsonStr)["data"].ToString());

        PlayerInfo.Instance.gameCfg = jsonData;
        RequestGetGameTime();
        PlayerInfo.Instance.getRedPacketNum();
        PlayerInfo.Instance.SetGameCfg(jsonData);
        Debuger.Log("RequestGameConfigSuccess:" + jsonStr);
    }
    void RequestGameConfigFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestGameConfigFailed");
    }

    /// <summary>
    /// A type of 0 or less keeps the base URL; a positive type is appended as a path segment.
    /// Example: 3 gives base/3.
    /// </summary>
    public void RequestADList(int type=0)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("ad_list");
        if (type>0)
        {
            url += "/" + type;
        }
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestADListSuccess, RequestADListFailed, jsonData);
    }

    void RequestADListSuccess(string jsonStr)
    {
        Debuger.Log("RequestADListSuccess:" + jsonStr);
    }
    void RequestADListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestADListFailed");
    }

    /// <summary>
    /// Empty JSON object body; the response is only logged.
    /// </summary>
    public void RequestADFinish()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("ad_finish");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestADFinishSuccess, RequestADFinishFailed, jsonData);
    }

    void RequestADFinishSuccess(string jsonStr)
    {
        Debuger.Log("RequestADFinishSuccess:" + jsonStr);
    }
    void RequestADFinishFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestADFinishFailed");
    }

    /// <summary>
    /// Empty JSON object body; the response is only logged.
    /// </summary>
    public void RequestADH5()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("ad_h5");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestADH5Success, RequestADH5Failed, jsonData);
    }

    void RequestADH5Success(string jsonStr)
    {
        Debuger.Log("RequestADH5Success:" + jsonStr);
    }
    void RequestADH5Failed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestADH5Failed");
    }



    /// <summary>
    /// currencyId is appended to the URL with no separator. Example: base "x/" with id 2 gives
    /// "x/2".
    /// </summary>
    public void RequestFindAccount(int currencyId, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("userAccount_findAccount") + currencyId;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestFindAccountSuccess, RequestFindAccountFailed, jsonData,10,true,callback);
    }

    /// <summary>
    /// One timestamp serves as both relationId and seed, and choose is always 0 here. changeType
    /// and currencyId are passed through unchanged.
    /// </summary>
    public void RequestChangeAccount(int changeAmount, int changeType, int currencyId, UnityEngine.Events.UnityAction<string> callback = null)
    {
        string timeSeed = GetTimeStamp();
        JsonData jsonData = new JsonData();
        jsonData["changeAmount"] = changeAmount;
        jsonData["changeType"] = changeType;
        jsonData["choose"] = 0;
        jsonData["currencyId"] = currencyId;
        jsonData["relationId"] = timeSeed;
        jsonData["seed"] = timeSeed;
        string url = HttpURLManager.Instance.GetHttpURL("userAccount_changeAmount");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestChangeAccountSuccess, RequestChangeAccountFailed, jsonData, 10, true, callback);
    }

    void RequestFindAccountSuccess(string jsonStr)
    {
        Debuger.Log("RequestFindAccountSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestFindAccountFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestFindAccountFailed");
    }


    void RequestChangeAccountSuccess(string jsonStr)
    {
        Debuger.Log("RequestChangeAccountSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestChangeAccountFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestChangeAccountFailed");
    }




    /// <summary>
    /// Empty JSON object body. The success handler takes the "data" field but applies nothing from
    /// it.
    /// </summary>
    public void RequestWithDrawRecord(UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("withdraw_list");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestWithDrawRecordSuccess, RequestWithDrawRecordFailed, jsonData,10,true,callback);
    }

    void RequestWithDrawRecordSuccess(string jsonStr)
    {
        Debuger.Log("RequestWithDrawRecordSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr)["data"];

    }
    void RequestWithDrawRecordFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestWithDrawRecordFailed");
    }

    /// <summary>
    /// payMode is fixed at 1 and the seed comes from GetTimeStamp. The body is the same as
    /// RequestFindWithdraw; only the URL key differs.
    /// </summary>
    public void RequestCreateWithDrawApply(int chooseNum, float num, UnityEngine.Events.UnityAction<string> callback = null)
    {
        string timeSeed = GetTimeStamp();
        JsonData jsonData = new JsonData();
        jsonData["choose"] = chooseNum;
        jsonData["num"] = num;
        jsonData["payMode"] = 1;
        jsonData["seed"] = timeSeed;
        string url = HttpURLManager.Instance.GetHttpURL("withdraw_create");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestCreateWithDrawApplySuccess, RequestCreateWithDrawApplyFailed, jsonData,10,true,callback);
    }

    void RequestCreateWithDrawApplySuccess(string jsonStr)
    {
        Debuger.Log("RequestCreateWithDrawApplySuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestCreateWithDrawApplyFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestCreateWithDrawApplyFailed");
    }

    /// <summary>
    /// Same body as RequestCreateWithDrawApply, posted to the findWithdraw key.
    /// </summary>
    public void RequestFindWithdraw(int chooseNum, float num,  UnityEngine.Events.UnityAction<string> callback = null)
    {
        string timeSeed = GetTimeStamp();
        JsonData jsonData = new JsonData();
        jsonData["choose"] = chooseNum;
        jsonData["num"] = num;
        jsonData["payMode"] = 1;
        jsonData["seed"] = timeSeed;
        string url = HttpURLManager.Instance.GetHttpURL("findWithdraw");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestFindWithdrawSuccess, RequestFindWithdrawFailed, jsonData,10,true,callback);
    }

    void RequestFindWithdrawSuccess(string jsonStr)
    {
        Debuger.Log("RequestFindWithdrawSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestFindWithdrawFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestFindWithdrawFailed");
    }

    /// <summary>
    /// Sends amount and currencyId instead of num. currencyId is a float, so it goes into the JSON
    /// as a number with a fractional type.
    /// </summary>
    public void RequestCreateAccountWithDrawApply(int chooseNum, float num, float currencyId, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["choose"] = chooseNum;
        jsonData["amount"] = num;
        jsonData["currencyId"] = currencyId;
        jsonData["payMode"] = 1;
        jsonData["seed"] = GetTimeStamp();
        string url = HttpURLManager.Instance.GetHttpURL("withdrawAccount_create");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestCreateAccountWithDrawApplySuccess, RequestCreateAccountWithDrawApplyFailed, jsonData,10,true,callback);
    }

    void RequestCreateAccountWithDrawApplySuccess(string jsonStr)
    {
        Debuger.Log("RequestCreateAccountWithDrawApplySuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestCreateAccountWithDrawApplyFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestCreateAccountWithDrawApplyFailed");
    }

    /// <summary>
    /// Same fields as RequestCreateAccountWithDrawApply, posted to the withdrawAccount_findWithdraw
    /// key. The overload further down adds a remark.
    /// </summary>
    public void RequestFindAccountWithdraw(int chooseNum, float num, float currencyId, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["choose"] = chooseNum;
        jsonData["amount"] = num;
        jsonData["payMode"] = 1;
        jsonData["currencyId"] = currencyId;
        jsonData["seed"] = GetTimeStamp();
        string url = HttpURLManager.Instance.GetHttpURL("withdrawAccount_findWithdraw");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestFindAccountWithdrawSuccess, RequestFindAccountWithdrawFailed, jsonData,10,true,callback);
    }

    void RequestFindAccountWithdrawSuccess(string jsonStr)
    {
        Debuger.Log("RequestFindAccountWithdrawSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    /// <summary>
    /// The only failure handler in this class that shows the server's error text to the player,
    /// through UIHelper.ShowTips.
    /// </summary>
    void RequestFindAccountWithdrawFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestFindAccountWithdrawFailed");
        UIHelper.ShowTips(error);
    }


    /// <summary>
    /// Empty JSON object body; the response is parsed but not applied.
    /// </summary>
    public void RequestDrawApplyDailyTips()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("withdraw_withdrawDayList");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestDrawApplyDailyTipsSuccess, RequestDrawApplyDailyTipsFailed, jsonData);
    }

    void RequestDrawApplyDailyTipsSuccess(string jsonStr)
    {
        Debuger.Log("RequestDrawApplyDailyTipsSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
    }
    void RequestDrawApplyDailyTipsFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestDrawApplyDailyTipsFailed");
    }

    /// <summary>
    /// Empty JSON object body; the response is only logged.
    /// </summary>
    public void RequestLotteryRewardInfo()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("prizeInfo_info");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestLotteryRewardInfoSuccess, RequestLotteryRewardInfoFailed, jsonData);
    }

    void RequestLotteryRewardInfoSuccess(string jsonStr)
    {
        Debuger.Log("RequestLotteryRewardInfoSuccess:" + jsonStr);

    }
    void RequestLotteryRewardInfoFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestLotteryRewardInfoFailed");
    }

    /// <summary>
    /// The timestamp seed goes into the URL path with no separator, while the body stays an empty
    /// object.
    /// </summary>
    public void RequestLotteryResult()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string timeSeed = GetTimeStamp();
        string url = HttpURLManager.Instance.GetHttpURL("prizeInfo_prizewinning") + timeSeed;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestLotteryResultSuccess, RequestLotteryResultFailed, jsonData);
    }

    /// <summary>
    /// Reads data, code and msg from the response, so all three keys are expected. None of them is
    /// applied.
    /// </summary>
    void RequestLotteryResultSuccess(string jsonStr)
    {
        Debuger.Log("RequestLotteryResultSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        JsonData dataJson = jsonData["data"];
        int code = (int)jsonData["code"];
        string msg = jsonData["msg"].ToString();
        
    }
    void RequestLotteryResultFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestLotteryResultFailed");
    }

    /// <summary>
    /// Empty JSON object body; the response is parsed but not applied.
    /// </summary>
    public void RequestLotteryRecord()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("prizeInfo_list");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestLotteryRecordSuccess, RequestLotteryRecordFailed, jsonData);
    }

    void RequestLotteryRecordSuccess(string jsonStr)
    {
        Debuger.Log("RequestLotteryRecordSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestLotteryRecordFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestLotteryRecordFailed");
    }


    /// <summary>
    /// lotteryID is appended to the URL directly.
    /// </summary>
    public void RequestLotteryGain(int lotteryID)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("prizeInfo_gain") + lotteryID;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestLotteryGainSuccess, RequestLotteryGainFailed, jsonData);
    }

    void RequestLotteryGainSuccess(string jsonStr)
    {
        Debuger.Log("RequestLotteryGainSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestLotteryGainFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestLotteryGainFailed");
    }

    /// <summary>
    /// Empty JSON object body; the response is only logged.
    /// </summary>
    public void RequestProfitTaskList()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("profitTaskinfo_list");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestProfitTaskListSuccess, RequestProfitTaskListFailed, jsonData);
    }

    void RequestProfitTaskListSuccess(string jsonStr)
    {
        Debuger.Log("RequestProfitTaskListSuccess:" + jsonStr);

    }
    void RequestProfitTaskListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestProfitTaskListFailed");
    }

    /// <summary>
    /// Empty JSON object body; callers get the result only through the callback handed to
    /// HttpDriver.
    /// </summary>
    public void RequestProfitTaskDetail(UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("profitTaskinfo_detail");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestProfitTaskDetailSuccess, RequestProfitTaskDetailFailed, jsonData,10,true,callback);
    }

    void RequestProfitTaskDetailSuccess(string jsonStr)
    {
        Debuger.Log("RequestProfitTaskDetailSuccess:" + jsonStr);

    }
    void RequestProfitTaskDetailFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestProfitTaskDetailFailed");
    }

    /// <summary>
    /// The URL gets the task id, a slash, then the choice. Example: id 12 and choice 1 give
    /// base12/1.
    /// </summary>
    public void RequestProfitTaskGain(int profitTaskID, int chooseNum = 1, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("profitTaskinfo_gain") + profitTaskID + "/" + chooseNum;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestProfitTaskGainSuccess, RequestProfitTaskGainFailed, jsonData,10,true,callback);
    }

    void RequestProfitTaskGainSuccess(string jsonStr)
    {
        Debuger.Log("RequestProfitTaskGainSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestProfitTaskGainFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestProfitTaskGainFailed");
    }

    /// <summary>
    /// The body fields num = 1 and typeid = 5 are fixed. The URL carries the log id, then the task
    /// id, which defaults to 100.
    /// </summary>
    public void RequestProfitTaskReset(int profitTaskLogID, int profitTaskID = 100, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["num"] = 1;
        jsonData["typeid"] = 5;
        jsonData["seed"] = GetTimeStamp();
        string url = HttpURLManager.Instance.GetHttpURL("profitTaskinfo_reset") + profitTaskLogID + "/" + profitTaskID;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestProfitTaskResetSuccess, RequestProfitTaskResetFailed, jsonData,10,true,callback);
    }

    void RequestProfitTaskResetSuccess(string jsonStr)
    {
        Debuger.Log("RequestProfitTaskResetSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestProfitTaskResetFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestProfitTaskResetFailed");
    }



    /// <summary>
    /// Empty JSON object body. The success handler passes the response's "data" straight to
    /// PlayerInfo.setGameProp.
    /// </summary>
    public void RequestGamePropList()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("game_prop");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestGamePropListSuccess, RequestGamePropListFailed, jsonData);
    }

    void RequestGamePropListSuccess(string jsonStr)
    {
        Debuger.Log("RequestGamePropListSuccess:" + jsonStr);
        PlayerInfo.Instance.setGameProp(JsonMapper.ToObject(jsonStr)["data"]);
    }
    void RequestGamePropListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestGamePropListFailed");
    }

    /// <summary>
    /// First reached 2 seconds after the first game-info response, through UserProp.
    /// </summary>
    public void RequestUserProp()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("user_prop");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestUserPropSuccess, RequestUserPropFailed, jsonData);
    }

    /// <summary>
    /// Stores props first, then runs cbLogin, then asks for config again. The login callback
    /// therefore sees fresh props, but not the config response that follows.
    /// </summary>
    void RequestUserPropSuccess(string jsonStr)
    {
        Debuger.Log("RequestUserPropSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        PlayerInfo.Instance.SetUserProp(jsonData["data"]);

        cbLogin();
        RequestGameConfig();

    }
    void RequestUserPropFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestUserPropFailed");
    }

    /// <summary>
    /// Every -1 default means "leave the key out", so 0 is sent but -1 is not; propId is optional
    /// here too. The seed is stamped before the window check, so a queued entry keeps the time it
    /// was created. Within 3 seconds of the last prop send the body is queued and the method
    /// returns. The callback is not stored, so it reaches HttpDriver only on an immediate send.
    /// </summary>
    public void RequestCostProp(int propID = -1, int num = -1, int propPower = -1, int propStatus = -1, int income = -1, UnityEngine.Events.UnityAction<string> callback = null, int level = -1)
    {
        JsonData jsonData = new JsonData();

        if (propID > -1)
        {
            jsonData["propId"] = propID;
        }

        if (num > -1)
        {
            jsonData["num"] = num;
        }

        if (propPower > -1)
        {
            jsonData["propPower"] = propPower;
        }

        if (propStatus > -1)
        {
            jsonData["propStatus"] = propStatus;
        }

        if (income > -1)
        {
            jsonData["income"] = income;
        }

        if (level > -1)
        {
            jsonData["level"] = level;
        }

        jsonData["seed"] = GetTimeStamp();

        if (Time.time - lastRequestAddPropTime < REQUEST_ADD_PROP_INTERVAL)
        {
            costPropRequestList.Add(jsonData);
            return;
        }

        // Starts a new window, so prop calls in the next 3 seconds queue up behind this one.
        lastRequestAddPropTime = Time.time;


        string url = HttpURLManager.Instance.GetHttpURL("user_cost");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestCostPropSuccess, RequestCostPropFailed, jsonData,10,true,callback);
    }
    /// <summary>
    /// Parses "data" but applies nothing. Local prop counts change only from batch responses, in
    /// RequestCostPropListSuccess.
    /// </summary>
    void RequestCostPropSuccess(string jsonStr)
    {
        Debuger.Log("RequestCostPropSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr)["data"];


    }
    void RequestCostPropFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestCostPropFailed");
    }

    /// <summary>
    /// Copies the queued bodies into a JSON array in order, with no merging, so two costs of the
    /// same prop go as two entries. Nothing is sent while the queue is empty.
    /// </summary>
    public void RequestCostPropList()
    {
        if (costPropRequestList.Count == 0)
        {
            return;
        }

        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Array);


        for (int i = 0; i < costPropRequestList.Count; i++)
        {
            // Adding a placeholder at index i first grows the array, so the assignment to [i] has
            // a slot to replace.
            jsonData.Add(i);
            jsonData[i] = costPropRequestList[i];
        }







        // Resets the shared timer and swaps in a new list before sending. Costs made while the
        // request is in flight start a fresh queue and are not sent twice.
        lastRequestAddPropTime = Time.time;
        costPropRequestList = new List<JsonData>();
        string url = HttpURLManager.Instance.GetHttpURL("user_costList");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestCostPropListSuccess, RequestCostPropListFailed, jsonData);



    }
    /// <summary>
    /// For each returned prop, updates num on the matching PlayerInfo entry. When GetUserProp finds
    /// none, the whole returned object is stored under its propId. For props that already exist,
    /// only num is copied; other fields keep their local values.
    /// </summary>
    void RequestCostPropListSuccess(string jsonStr)
    {
        Debuger.Log("RequestCostPropListSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr)["data"];
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData propJsonData = jsonData[i];
            int propId = (int)propJsonData["propId"];
            int numData = (int)propJsonData["num"];

            JsonData userProp = PlayerInfo.Instance.GetUserProp(propId);

            if (userProp == null)
            {
                PlayerInfo.Instance.userPropDic[propId] = propJsonData;
            }
            else
            {
                userProp["num"] = numData;
            }



        }
    }
    void RequestCostPropListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestCostPropListFailed");
    }

    /// <summary>
    /// Milliseconds since the Unix epoch plus a random 0 to 999, returned as a decimal string.
    /// Random.Range with integer arguments excludes the upper bound. The jitter makes two seeds
    /// from the same millisecond likely, though not certain, to differ. Example: 5000 ms elapsed
    /// and a roll of 250 give "5250".
    /// </summary>
    public string GetTimeStamp()
    {
        return (Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds) + UnityEngine.Random.Range(0, 1000)).ToString();
    }

    /// <summary>
    /// propId is always sent; the other -1 defaults mean "omit". remark is sent only when
    /// non-empty. The window check and queuing work as in RequestCostProp and share the same timer,
    /// so a recent cost send also queues an add.
    /// </summary>
    public void RequestAddProp(int propID, int num = -1, int propPower = -1, int propStatus = -1, int income = -1, UnityEngine.Events.UnityAction<string> callback = null, string remark = "", int level = -1)
    {
        JsonData jsonData = new JsonData();
        jsonData["propId"] = propID;

        if (num > -1)
        {
            jsonData["num"] = num;
        }

        if (propPower > -1)
        {
            jsonData["propPower"] = propPower;
        }

        if (propStatus > -1)
        {
            jsonData["propStatus"] = propStatus;
        }

        // Tested with != -1, unlike the other fields, so a negative income such as -5 is sent
        // while only -1 is left out.
        if (income != -1)
        {
            jsonData["income"] = income;
        }

        if (level > -1)
        {
            jsonData["level"] = level;
        }

        if (remark != "")
        {
            jsonData["remark"] = remark;
        }

        jsonData["seed"] = GetTimeStamp();

        if (Time.time - lastRequestAddPropTime < REQUEST_ADD_PROP_INTERVAL)
        {
            addPropRequestList.Add(jsonData);
            return;
        }

        lastRequestAddPropTime = Time.time;


        string url = HttpURLManager.Instance.GetHttpURL("user_add");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestAddPropSuccess, RequestAddPropFailed, jsonData,10,true,callback);
    }
    /// <summary>
    /// Only responses whose data.propId is 100 or more are passed to PlayerInfo.SetProp. Smaller
    /// ids are parsed but not applied here.
    /// </summary>
    void RequestAddPropSuccess(string jsonStr)
    {
        Debuger.Log("RequestAddPropSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

        if (int.Parse(jsonData["data"]["propId"].ToString()) >= 100)
        {
            PlayerInfo.Instance.SetProp(jsonData["data"]);
        }

    }
    void RequestAddPropFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestAddPropFailed");
    }

    /// <summary>
    /// Collapses queued entries by propId before sending. The first entry for an id goes into
    /// tempList by reference. Each later one adds its num, propPower, propStatus, income and level
    /// into that first entry, counting a field missing on either side as 0. Example: queued {7, num
    /// 2}, {9, num 1}, {7, num 3} send {7, num 5} and {9, num 1}. The kept entry keeps its own seed
    /// and remark; the later seeds and remarks are dropped.
    /// </summary>
    public void RequestAddPropList()
    {
        if (addPropRequestList.Count == 0)
        {
            return;
        }

        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Array);

        List<JsonData> tempList = new List<JsonData>();


        for (int i = 0; i < addPropRequestList.Count; i++)
        {
            int PropId = int.Parse(addPropRequestList[i]["propId"].ToString());


            // Linear search of the merged list. Each propId is added to tempList at most once, so
            // sameList holds zero or one item.
            List<JsonData> sameList = tempList.Where(p => (int.Parse(p["propId"].ToString()) == PropId)).ToList();

            if (sameList.Count > 0)
            {
                if (addPropRequestList[i].ContainsKey("num"))
                {
                    sameList[0]["num"] = (sameList[0].ContainsKey("num") ? int.Parse(sameList[0]["num"].ToString()) : 0) + int.Parse(addPropRequestList[i]["num"].ToString());
                }

                if (addPropRequestList[i].ContainsKey("propPower"))
                {
                    sameList[0]["propPower"] = (sameList[0].ContainsKey("propPower") ? int.Parse(sameList[0]["propPower"].ToString()) : 0) + int.Parse(addPropRequestList[i]["propPower"].ToString());
                }

                if (addPropRequestList[i].ContainsKey("propStatus"))
                {
                    sameList[0]["propStatus"] = (sameList[0].ContainsKey("propStatus") ? int.Parse(sameList[0]["propStatus"].ToString()) : 0) + int.Parse(addPropRequestList[i]["propStatus"].ToString());
                }

                if (addPropRequestList[i].ContainsKey("income"))
                {
                    sameList[0]["income"] = (sameList[0].ContainsKey("income") ? int.Parse(sameList[0]["income"].ToString()) : 0) + int.Parse(addPropRequestList[i]["income"].ToString());
                }

                if (addPropRequestList[i].ContainsKey("level"))
                {
                    sameList[0]["level"] = (sameList[0].ContainsKey("level") ? int.Parse(sameList[0]["level"].ToString()) : 0) + int.Parse(addPropRequestList[i]["level"].ToString());
                }
                // Merged entries are not added to tempList; only the first occurrence of each id
                // reaches the request.
                continue;
            }
            else
            {
                tempList.Add(addPropRequestList[i]);
            }

        }
        for (int i = 0; i < tempList.Count; i++)
        {
            jsonData.Add(i);
            jsonData[i] = tempList[i];
        }


        // The timer is reset and the queue cleared before the send. Clearing tempList does not
        // empty the request array, which holds the same JsonData objects.
        lastRequestAddPropTime = Time.time;
        addPropRequestList.Clear();
        tempList.Clear();
        string url = HttpURLManager.Instance.GetHttpURL("user_addList");
        Debuger.Log("RequestAddPropList--url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestAddPropListSuccess, RequestAddPropListFailed, jsonData);
    }
    /// <summary>
    /// Parses "data" but applies nothing. Unlike the single add, batch responses do not reach
    /// PlayerInfo.SetProp.
    /// </summary>
    void RequestAddPropListSuccess(string jsonStr)
    {
        Debuger.Log("RequestAddPropListSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr)["data"];
    }
    void RequestAddPropListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestAddPropListFailed");
    }

    /// <summary>
    /// propID is appended to the URL directly. The response is parsed but not applied.
    /// </summary>
    public void RequestUserPropCostNum(int propID)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("user_costPropInfo") + propID;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestUserPropCostNumSuccess, RequestUserPropCostNumFailed, jsonData);
    }

    void RequestUserPropCostNumSuccess(string jsonStr)
    {
        Debuger.Log("RequestUserPropCostNumSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestUserPropCostNumFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestUserPropCostNumFailed");
    }

    /// <summary>
    /// Does nothing when ecpmList is empty. Otherwise it sends every value in the list, as filled
    /// by the first game-info response, plus a seed.
    /// </summary>
    public void RequestUserEcpm(UnityEngine.Events.UnityAction<string> callback = null)
    {
        if (PlayerInfo.Instance.ecpmList.Count < 1)
        {
            return;
        }
        JsonData jsonData = new JsonData();
        JsonData ecpmData = new JsonData();
        ecpmData.SetJsonType(JsonType.Array);

        for (int i = 0; i < PlayerInfo.Instance.ecpmList.Count; i++)
        {
            ecpmData.Add(i);
            ecpmData[i] = PlayerInfo.Instance.ecpmList[i];
        }

        jsonData["ecpmList"] = ecpmData;
        jsonData["seed"] = GetTimeStamp();


        string url = HttpURLManager.Instance.GetHttpURL("user_ecpm");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestUserEcpmSuccess, RequestUserEcpmFailed, jsonData,10,true,callback);

    }

    void RequestUserEcpmSuccess(string jsonStr)
    {
        Debuger.Log("RequestUserEcpmSuccess:" + jsonStr);

    }
    void RequestUserEcpmFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestUserEcpmFailed");
    }

    /// <summary>
    /// A battleID of 0 or less requests the base URL; a positive id is appended as /id.
    /// </summary>
    public void RequestSingleBattleList(int battleID = 0)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("single_battleList");
        if (battleID > 0)
        {
            url += "/" + battleID;
        }
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestSingleBattleListSuccess, RequestSingleBattleListFailed, jsonData);
    }

    void RequestSingleBattleListSuccess(string jsonStr)
    {
        Debuger.Log("RequestSingleBattleListSuccess:" + jsonStr);

    }
    void RequestSingleBattleListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestSingleBattleListFailed");
    }

    /// <summary>
    /// Empty JSON object body; the response is only logged.
    /// </summary>
    public void RequestBattleTotal()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("battle_total");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestBattleTotalSuccess, RequestBattleTotalFailed, jsonData);
    }

    void RequestBattleTotalSuccess(string jsonStr)
    {
        Debuger.Log("RequestBattleTotalSuccess:" + jsonStr);
    }
    void RequestBattleTotalFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestBattleTotalFailed");
    }

    /// <summary>
    /// Page number and page size are sent as given.
    /// </summary>
    public void RequestBattleList(int pageNo, int pageSize)
    {
        JsonData jsonData = new JsonData();
        jsonData["pageNo"] = pageNo;
        jsonData["pageSize"] = pageSize;

        string url = HttpURLManager.Instance.GetHttpURL("battle_list");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestBattleListSuccess, RequestBattleListFailed, jsonData);
    }

    void RequestBattleListSuccess(string jsonStr)
    {
        Debuger.Log("RequestBattleListSuccess:" + jsonStr);

    }
    void RequestBattleListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestBattleListFailed");
    }

    /// <summary>
    /// Sends the mission argument under the key missionAward. All five fields always go out, using
    /// their defaults when a caller omits them.
    /// </summary>
    public void RequestBattleScoreUpdate(int battleID = 1, int level = 1, int point = 0, int mission = 0, int num = 1)
    {
        JsonData jsonData = new JsonData();
        jsonData["battleId"] = battleID;
        jsonData["level"] = level;
        jsonData["num"] = num;
        jsonData["missionAward"] = mission;
        jsonData["point"] = point;

        string url = HttpURLManager.Instance.GetHttpURL("battle_scoreUpdate");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestBattleScoreUpdateSuccess, RequestBattleScoreUpdateFailed, jsonData);
    }

    void RequestBattleScoreUpdateSuccess(string jsonStr)
    {
        Debuger.Log("RequestBattleScoreUpdateSuccess:" + jsonStr);

    }
    void RequestBattleScoreUpdateFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestBattleScoreUpdateFailed");
    }

    /// <summary>
    /// battleID is appended to the URL directly. The response is parsed but not applied.
    /// </summary>
    public void RequestBattleGain(int battleID)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("battle_gain") + battleID;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestBattleGainSuccess, RequestBattleGainFailed, jsonData);
    }

    void RequestBattleGainSuccess(string jsonStr)
    {
        Debuger.Log("RequestBattleGainSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestBattleGainFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestBattleGainFailed");
    }

    /// <summary>
    /// battleID is appended to the URL directly. The response is parsed but not applied.
    /// </summary>
    public void RequestBattleGainProps(int battleID)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("battle_gainProps") + battleID;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestBattleGainPropsSuccess, RequestBattleGainPropsFailed, jsonData);
    }

    void RequestBattleGainPropsSuccess(string jsonStr)
    {
        Debuger.Log("RequestBattleGainPropsSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestBattleGainPropsFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestBattleGainPropsFailed");
    }

    /// <summary>
    /// battleID is appended to the URL directly; a successful reset triggers a list refresh.
    /// </summary>
    public void RequestBattleReset(int battleID)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("battle_reset") + battleID;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestBattleResetSuccess, RequestBattleResetFailed, jsonData);
    }

    void RequestBattleResetSuccess(string jsonStr)
    {
        Debuger.Log("RequestBattleResetSuccess:" + jsonStr);
        // Called with its default id 0, so the whole list is fetched without an id suffix.
        RequestSingleBattleList();
    }
    void RequestBattleResetFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestBattleResetFailed");
    }

    /// <summary>
    /// pageNo and pageSize are always sent. typeids and taskidList are converted to JSON arrays
    /// through StaticFunction, and each is added only when non-null.
    /// </summary>
    public void RequestTaskList(int pageNo, int pageSize, List<int> typeids = null, UnityEngine.Events.UnityAction<string> callback = null,List<int> taskidList=null)
    {
        JsonData jsonData = new JsonData();
        jsonData["pageNo"] = pageNo;
        jsonData["pageSize"] = pageSize;

        if (typeids != null)
        {
            jsonData["typeids"] = StaticFunction.Instance.GetJsonDataArrayFromList(typeids);
        }

        if (taskidList != null)
        {
            jsonData["taskidList"] = StaticFunction.Instance.GetJsonDataArrayFromList(taskidList);
        }

        string url = HttpURLManager.Instance.GetHttpURL("task_list");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestTaskListSuccess, RequestTaskListFailed, jsonData,10,true,callback);
    }

    void RequestTaskListSuccess(string jsonStr)
    {
        Debuger.Log("RequestTaskListSuccess:" + jsonStr);

    }
    void RequestTaskListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestTaskListFailed");
    }

    /// <summary>
    /// Same body rules as RequestTaskList, posted to the task_detail key. The success handler takes
    /// "data" but applies nothing.
    /// </summary>
    public void RequestTaskDetail(int pageNo, int pageSize, List<int> typeids = null, UnityEngine.Events.UnityAction<string> callback = null,List<int> taskidList=null)
    {
        JsonData jsonData = new JsonData();
        jsonData["pageNo"] = pageNo;
        jsonData["pageSize"] = pageSize;

        if (typeids != null)
        {
            jsonData["typeids"] = StaticFunction.Instance.GetJsonDataArrayFromList(typeids);
        }

        if (taskidList != null)
        {
            jsonData["taskidList"] = StaticFunction.Instance.GetJsonDataArrayFromList(taskidList);
        }

        string url = HttpURLManager.Instance.GetHttpURL("task_detail");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestTaskDetailSuccess, RequestTaskDetailFailed, jsonData,10,true,callback);
    }

    void RequestTaskDetailSuccess(string jsonStr)
    {
        Debuger.Log("RequestTaskDetailSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr)["data"];

    }
    void RequestTaskDetailFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestTaskDetailFailed");
    }

    /// <summary>
    /// The URL gets the task id, a slash, then the choice, which defaults to 0. Example: task 4
    /// with the default gives base4/0.
    /// </summary>
    public void RequestTaskGain(int taskID, int chooseNum = 0, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("task_gain") + taskID + "/" + chooseNum;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestTaskGainSuccess, RequestTaskGainFailed, jsonData,10,true,callback);
    }

    void RequestTaskGainSuccess(string jsonStr)
    {
        Debuger.Log("RequestTaskGainSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        int code = (int)jsonData["code"];
    }
    void RequestTaskGainFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestTaskGainFailed");
    }
    /// <summary>
    /// typeids are joined with ',' by StaticFunction and appended to the URL. The body stays an
    /// empty object.
    /// </summary>
    public void RequestTaskUnGainNum(List<int> typeids = null, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string typeidstr = StaticFunction.Instance.JoinListWithChar(typeids, ',');
        string url = HttpURLManager.Instance.GetHttpURL("task_unGainNum") + typeidstr;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestTaskUnGainNumSuccess, RequestTaskUnGainNumFailed, jsonData,10,false,callback);
    }

    void RequestTaskUnGainNumSuccess(string jsonStr)
    {
        Debuger.Log("RequestTaskUnGainNumSuccess:" + jsonStr);

    }
    void RequestTaskUnGainNumFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestTaskUnGainNumFailed");
    }
    /// <summary>
    /// Each of typeid, taskid and taskidList, when given, overwrites the seed, so the last one
    /// present wins. For typeid and taskid the id is concatenated onto the timestamp string.
    /// Example: timestamp "5250" and typeID 3 give "52503".
    /// </summary>
    public void RequestCheckFinishTask(int typeID = -1, int num = -1, int taskID = -1, UnityEngine.Events.UnityAction<string> callback = null,List<int> taskidList=null)
    {
        JsonData jsonData = new JsonData();
        if (typeID > -1)
        {
            jsonData["typeid"] = typeID;
            jsonData["seed"] = GetTimeStamp() + typeID;
        }

        if (num > -1)
        {
            jsonData["num"] = num;
        }

        if (taskID > -1)
        {
            jsonData["taskid"] = taskID;
            jsonData["seed"] = GetTimeStamp() + taskID;
        }

        if (taskidList != null)
        {
            jsonData["taskidList"] = StaticFunction.Instance.GetJsonDataArrayFromList(taskidList);
            jsonData["seed"] = GetTimeStamp();
        }
        string url = HttpURLManager.Instance.GetHttpURL("task_checkFinishTask");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestCheckFinishTaskSuccess, RequestCheckFinishTaskFailed, jsonData,10,false,callback);
    }

    void RequestCheckFinishTaskSuccess(string jsonStr)
    {
        Debuger.Log("RequestCheckFinishTaskSuccess:" + jsonStr);

    }
    void RequestCheckFinishTaskFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestCheckFinishTaskFailed");
    }

    /// <summary>
    /// Takes the same optional fields as RequestCheckFinishTask. Here a single plain timestamp seed
    /// is always set, whatever fields are present.
    /// </summary>
    public void RequestTaskResetStatus(int typeID = -1, int num = -1, int taskID = -1)
    {
        JsonData jsonData = new JsonData();
        if (typeID > -1)
        {
            jsonData["typeid"] = typeID;
        }

        if (num > -1)
        {
            jsonData["num"] = num;
        }

        if (taskID > -1)
        {
            jsonData["taskid"] = taskID;
        }
        jsonData["seed"] = GetTimeStamp();
        string url = HttpURLManager.Instance.GetHttpURL("task_resetStatus");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestTaskResetStatusSuccess, RequestTaskResetStatusFailed, jsonData);
    }

    void RequestTaskResetStatusSuccess(string jsonStr)
    {
        Debuger.Log("RequestTaskResetStatusSuccess:" + jsonStr);
    }
    void RequestTaskResetStatusFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestTaskResetStatusFailed");
    }

    /// <summary>
    /// Page number and page size are sent as given. The response is parsed but not applied.
    /// </summary>
    public void RequestSignList(int pageNo, int pageSize, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["pageNo"] = pageNo;
        jsonData["pageSize"] = pageSize;

        string url = HttpURLManager.Instance.GetHttpURL("sign_list");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestSignListSuccess, RequestSignListFailed, jsonData,10,false,callback);
    }

    void RequestSignListSuccess(string jsonStr)
    {
        Debuger.Log("RequestSignListSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestSignListFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestSignListFailed");
    }

    /// <summary>
    /// Empty JSON object body. The response is parsed but not applied.
    /// </summary>
    public void RequestSignGain(UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);

        string url = HttpURLManager.Instance.GetHttpURL("sign_gain");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestSignGainSuccess, RequestSignListFailed, jsonData,10,false,callback);
    }

    void RequestSignGainSuccess(string jsonStr)
    {
        Debuger.Log("RequestSignGainSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestSignGainFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestSignGainFailed");
    }


    /// <summary>
    /// Posts an empty form through the form-style Request.
    /// </summary>
    public void RequestDeviceMatch(UnityEngine.Events.UnityAction<string> callback = null)
    {
        Dictionary<string, string> postData = new Dictionary<string, string>();

        string url = HttpURLManager.Instance.GetHttpURL("device_match");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestDeviceMatchSuccess, RequestDeviceMatchFailed, postData,10,callback);
    }

    void RequestDeviceMatchSuccess(string jsonStr)
    {
        Debuger.Log("RequestDeviceMatchSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
    }
    void RequestDeviceMatchFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestDeviceReportFailed");
    }

    /// <summary>
    /// Reads OAID and IMEI from the activity as RequestUserAuth does, adding each only when
    /// non-empty. deviceId falls back to an empty string when divceID is null, and matchRate is
    /// sent as text.
    /// </summary>
    public void RequestDeviceReport(int matchRate, string matchRemark, UnityEngine.Events.UnityAction<string> callback = null)
    {
        string oaid = "";
        string imeid = "";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                oaid = jo.Call<string>("GetOAId");
                imeid = jo.Call<string>("GetIMEI");
            }
        }
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("appId", "" + PlayerInfo.Instance.appId);
        postData.Add("deviceId", PlayerInfo.Instance.divceID == null ? "" : PlayerInfo.Instance.divceID);
        postData.Add("matchRemark", matchRemark);
        postData.Add("matchRate", matchRate + "");
        postData["matchRemark"] = matchRemark;
        if (oaid != "")
        {
            postData.Add("oaId", oaid);
        }
        if (imeid != "")
        {
            postData.Add("imeiId", imeid);
        }

        string url = HttpURLManager.Instance.GetHttpURL("device_report");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.Request(HttpRequestType.Post, url, RequestDeviceReportSuccess, RequestDeviceReportFailed, postData,10,callback);
    }

    void RequestDeviceReportSuccess(string jsonStr)
    {
        Debuger.Log("RequestDeviceReportSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
    }
    void RequestDeviceReportFailed(int code, string error, string url, Dictionary<string, string> data)
    {
        Debuger.Log("RequestDeviceReportFailed");
    }
    /// <summary>
    /// Empty JSON object body; the call is passed through to JsonDataRequest with the flag false.
    /// </summary>
    public void RequestEcpmDynamicChange(UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);

        string url = HttpURLManager.Instance.GetHttpURL("ecpm_dynamic_change");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestSignGainSuccess, RequestSignListFailed, jsonData, 10, false, callback);
    }

    void RequestEcpmDynamicChangeSuccess(string jsonStr)
    {
        Debuger.Log("RequestEcpmDynamicChangeSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestEcpmDynamicChangeFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestEcpmDynamicChangeFailed");
    }



    /// <summary>
    /// changeType is fixed at 4. The dates are sent only when non-null. The seed comes from
    /// StaticFunction.ConvertDateTimeToInt on local time rather than GetTimeStamp. The URL gets
    /// appId, a slash and a fixed 18 as path segments.
    /// </summary>
    public void RequestShareListSum(int pageNo, int pageSize, string startDate, string endDate, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["changeType"] = 4;
        jsonData["pageNo"] = pageNo;
        jsonData["pageSize"] = pageSize;
        if (startDate != null)
        {
            jsonData["startDate"] = startDate;
        }
        if (endDate != null)
        {
            jsonData["endDate"] = endDate;
        }
        jsonData["seed"] = StaticFunction.Instance.ConvertDateTimeToInt(System.DateTime.Now);
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("userAccount_listSum") + PlayerInfo.Instance.appId+"/"+18;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestuserShareListSumSuccess, RequestuserShareListSumFailed, jsonData, 10, false, callback);
    }

    void RequestuserShareListSumSuccess(string jsonStr)
    {
        Debuger.Log("RequestuserShareListSumSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestuserShareListSumFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestuserShareListSumFailed");
    }

    /// <summary>
    /// Page number and page size are sent as given. The response is parsed but not applied.
    /// </summary>
    public void RequestShareRank(int pageNo, int pageSize, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["pageNo"] = pageNo;
        jsonData["pageSize"] = pageSize; 
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("share_user_rank");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestuserShareRankSuccess, RequestuserShareRankFailed, jsonData, 10, false, callback);
    }

    void RequestuserShareRankSuccess(string jsonStr)
    {
        Debuger.Log("RequestuserShareRankSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestuserShareRankFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestuserShareRankFailed");
    }




    /// <summary>
    /// The code argument goes out under the key bsharecode.
    /// </summary>
    public void RequestuserInfoUpdate(string code, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["bsharecode"] = code;
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("user_info_update");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestuserInfoUpdateSuccess, RequestuserInfoUpdateFailed, jsonData, 10, false, callback);
    }

    void RequestuserInfoUpdateSuccess(string jsonStr)
    {
        Debuger.Log("RequestuserInfoUpdateSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);

    }
    void RequestuserInfoUpdateFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestuserInfoUpdateFailed");
    }


    /// <summary>
    /// s is appended to the URL directly; the body is an empty object.
    /// </summary>
    public void RequestShorturl(string s, UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        string url = HttpURLManager.Instance.GetHttpURL("shorturl")+s;
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestShorturlSuccess, RequestSignListFailed, jsonData, 10, false, callback);
    }

    void RequestShorturlSuccess(string jsonStr)
    {
        Debuger.Log("RequestShorturlSuccess:" + jsonStr);


    }
    void RequestShorturlFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestShorturlFailed");
    }




    /// <summary>
    /// Overload that adds an optional remark, sent only when non-null. Its seed comes from
    /// StaticFunction.ConvertDateTimeToInt on local time, unlike the GetTimeStamp version above.
    /// Both overloads post to the same URL key and share their handlers.
    /// </summary>
    public void RequestFindAccountWithdraw(int chooseNum, float num, float currencyId, UnityEngine.Events.UnityAction<string> callback = null,string remark=null)
    {
        JsonData jsonData = new JsonData();
        jsonData["choose"] = chooseNum;
        jsonData["amount"] = num;
        jsonData["currencyId"] = currencyId;
        jsonData["payMode"] = 1;
        if (remark!=null)
        {
            jsonData["remark"] = remark;
        }
        jsonData["seed"] = StaticFunction.Instance.ConvertDateTimeToInt(System.DateTime.Now);
        string url = HttpURLManager.Instance.GetHttpURL("withdrawAccount_findWithdraw");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestFindAccountWithdrawSuccess, RequestFindAccountWithdrawFailed, jsonData, 10, true, callback);
    }

    /// <summary>
    /// Overload of the create call with an optional remark and a seed from
    /// StaticFunction.ConvertDateTimeToInt. It uses the same URL key and handlers as the version
    /// without a remark.
    /// </summary>
    public void RequestCreateAccountWithDrawApply(int chooseNum, float num, float currencyId, UnityEngine.Events.UnityAction<string> callback = null,string remark = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["choose"] = chooseNum;
        jsonData["amount"] = num;
        jsonData["currencyId"] = currencyId;
        jsonData["payMode"] = 1;
        if(remark!=null)
        {
            jsonData["remark"] = remark;
        }
        jsonData["seed"] = StaticFunction.Instance.ConvertDateTimeToInt(System.DateTime.Now);
        string url = HttpURLManager.Instance.GetHttpURL("withdrawAccount_create");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestCreateAccountWithDrawApplySuccess, RequestCreateAccountWithDrawApplyFailed, jsonData,10,true,callback);
    }
    /// <summary>
    /// Sends the power amount under reward. The response is applied in the same way as game info.
    /// </summary>
    public void RequestUpdatePower(int power,UnityEngine.Events.UnityAction<string> callback = null)
    {
        JsonData jsonData = new JsonData();
        jsonData["reward"] = power;

        string url = HttpURLManager.Instance.GetHttpURL("update_power");
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestUpdatePowerSuccess, RequestUpdatePowerFailed, jsonData, 10, true, callback);
    }

    /// <summary>
    /// Refreshes userInfo, gold, ecpmRate, createTime and power exactly as RequestGameInfoSuccess
    /// does, including the divide by 100 for ecpmRate. It has no once-only block, so ecpmList, the
    /// config request and the coroutines are left alone.
    /// </summary>
    void RequestUpdatePowerSuccess(string jsonStr)
    {
        Debuger.Log("RequestUpdatePowerSuccess:" + jsonStr);
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        PlayerInfo.Instance.userInfo = jsonData["data"];
        if (((IDictionary)jsonData["data"]).Contains("income"))
        {

            PlayerInfo.Instance.gold = float.Parse(jsonData["data"]["income"].ToString());
        }
        if (((IDictionary)jsonData["data"]).Contains("ecpmRate"))
        {
            PlayerInfo.Instance.ecpmRate = float.Parse(jsonData["data"]["ecpmRate"].ToString()) / 100.0f;
        }
        if (((IDictionary)jsonData["data"]).Contains("createTime"))
        {
            PlayerInfo.Instance.createTime = jsonData["data"]["createTime"].ToString();
        }

        if (((IDictionary)jsonData["data"]).Contains("reward"))
        {
            PlayerInfo.Instance.updatePower(int.Parse(jsonData["data"]["reward"].ToString()));
        }


    }
    void RequestUpdatePowerFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestUpdatePowerFailed");
    }



    // 语音播报
    public void RequestMusicAudio(string title, UnityEngine.Events.UnityAction<string> callback = null)
    {
        // The text goes out as txt with a timestamp seed, and a fixed 31 is appended to the URL as
        // a path segment.
        JsonData jsonData = new JsonData();
        jsonData["txt"] = title;
        jsonData["seed"] = GetTimeStamp();
        string url = HttpURLManager.Instance.GetHttpURL("music_audio")+"/31";
        Debuger.Log("url:" + url);
        HttpDriver.Instance.JsonDataRequest(HttpRequestType.Post, url, RequestMusicAudioSuccess, RequestMusicAudioFailed, jsonData,10,true,callback);
    }
    void RequestMusicAudioSuccess(string jsonStr)
    {
        Debuger.Log("RequestMusicAudioSuccess:" + jsonStr);
    }
    void RequestMusicAudioFailed(int code, string error, string url, JsonData data)
    {
        Debuger.Log("RequestMusicAudioFailed");
    }
}
