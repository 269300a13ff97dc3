/*
 * Sends HTTP requests through UnityWebRequest from a single scene object, with POST bodies
 * RSA-encrypted and the Authorization header chosen by comparing the URL against configured
 * endpoints. Request starts a call at once and refuses while another is in flight. JsonDataRequest
 * instead appends to a queue that Update drains one entry per response. A second queue, guarded by
 * the same isNetWorking flag as Request, pauses after a network error until it is restarted or
 * cleared. Every outcome is reported through the caller's success or error delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class HttpDriver : MonoSingleton<HttpDriver>
{
    /// <summary>
    /// While false, Update stops draining jsonDataRequestInfoList. A network error in
    /// _JsonDataRequest clears it, and RestartJsonDataRequest or ClearJsonDataRequestInfoList set
    /// it again.
    /// </summary>
    private bool isRequestInfoListRuning = true;
    /// <summary>
    /// True while a Request or a waiting-queue request is in flight. Both paths check it, so at
    /// most one of them runs at a time.
    /// </summary>
    private bool isNetWorking;
    /// <summary>
    /// Separate guard for the no-waiting queue alone, so a no-waiting request may overlap one
    /// guarded by isNetWorking.
    /// </summary>
    private bool isNetWorkingNoWaiting;

    protected override void Awake()
    {
        base.Awake();
        // The queues are created here, so JsonDataRequest and Update depend on Awake having run
        // first.
        jsonDataRequestInfoList = new List<HttpJsonDataRequestInfo>();
        jsonDataRequestInfoListNoWaiting = new List<HttpJsonDataRequestInfo>();
    }

    /// <summary>
    /// Sent after "Basic " in the Authorization header for the endpoints that do not carry the
    /// player token.
    /// </summary>
    const string APP_CODE = "YOUR_APP_CODE";

    /// <summary>
    ///  同一时间只能请求一个服务
    /// </summary>
    public bool Request(HttpRequestType requestType, string requestURL, UnityAction<string> successResponse,
        UnityAction<int, string, string, Dictionary<string, string>> errorResponse, Dictionary<string, string> data = null, int timeOut = 10, UnityAction<string> callback = null)
    {
        // StartCoroutine runs _Request up to its first yield before returning. isNetWorking is
        // therefore already true when this returns true, and a second call in the same frame is
        // refused.
        if (isNetWorking)
        {
            Debuger.LogError("HTTP引擎正在请求服务器数据！");
            return false;
        }
        StartCoroutine(_Request(requestType, requestURL, successResponse, errorResponse, data, timeOut,callback));
        return true;
    }

    /// <summary>
    /// Builds a GET with a query string or a POST with an encrypted body, then sends it. It reports
    /// through exactly one of errorResponse or successResponse, and also calls callback on success.
    /// </summary>
    private IEnumerator _Request(HttpRequestType requestType, string requestURL, UnityAction<string> successResponse,
        UnityAction<int, string, string, Dictionary<string, string>> errorResponse, Dictionary<string, string> data = null,
        int timeOut = 10,UnityAction<string> callback = null)
    {
        // The debug text collects URL, data and method, is reused by every log below, and is
        // extended with elapsed time after the response.
        var debug = "URL地址：" + requestURL + "\n";
        debug += "数据:" + HttpUtility.GetOriginalDataString(data) + "\n";
        debug += "请求类型：" + requestType.ToString().ToUpper() + "\n";
        Debuger.Log("客户端请求：" + debug);
        var debugTime = DateTime.UtcNow;
        UnityWebRequest engine;
        if (requestType == HttpRequestType.GET)
        {
            // If the data string were "page=1", "api/list" would become "api/list?page=1". An
            // empty string leaves the URL untouched, so no bare "?" is sent.
            var dataStr = HttpUtility.GetOriginalDataString(data);
            if (dataStr != "")
            {
                requestURL = requestURL + "?" + dataStr;
            }

            engine = UnityWebRequest.Get(requestURL);
            engine.useHttpContinue = false;
        }
        else
        {
            // Exact string equality: these endpoints get the app-level Basic credential only when
            // requestURL matches the configured value character for character. The sms path is
            // compared as a literal.
            if (requestURL == HttpURLManager.Instance.GetHttpURL("user_find") ||
                requestURL == HttpURLManager.Instance.GetHttpURL("user_register") ||
                requestURL == HttpURLManager.Instance.GetHttpURL("versionInfo")||
                requestURL ==HttpURLManager.Instance.GetHttpURL("device_match")||
                requestURL ==HttpURLManager.Instance.GetHttpURL("device_report")||
                requestURL == "sms/api/send/verifyCode")
            {
                engine = CreateUnityWebRequestByJson(requestURL, data);
                engine.SetRequestHeader("Content-Type", "application/json");
                engine.SetRequestHeader("Authorization", "Basic " + APP_CODE);
            }
            else if (requestURL == HttpURLManager.Instance.GetHttpURL("user_token"))
            {
                // Only the token endpoint sends a form-encoded body, and only in this method;
                // _JsonDataRequest has no such branch.
                engine = CreateUnityWebRequestByWWWForm(requestURL, data);
                engine.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                engine.SetRequestHeader("Authorization", "Basic " + APP_CODE);
            }
            else
            {
                // Any other POST is JSON authorised with the player's token as a Bearer
                // credential.
                engine = CreateUnityWebRequestByJson(requestURL, data);
                engine.SetRequestHeader("Content-Type", "application/json");
                engine.SetRequestHeader("Authorization", "Bearer " + PlayerInfo.Instance.tokenId);
            }
        }

        // UnityWebRequest.timeout is in seconds, so the default 10 aborts after ten seconds.
        engine.timeout = timeOut;
        // Set just before yielding and cleared just after, so callbacks invoked below can already
        // start a new request.
        isNetWorking = true;
        yield return engine.SendWebRequest();
        isNetWorking = false;
        Debuger.Log("服务器返回：" + debug + "\n服务器返回值:" + engine.downloadHandler.text);
        // TotalMilliseconds is a double, so 1500 ms is logged as 1.5 seconds rather than
        // truncated.
        debug += "消耗时间：" + (DateTime.UtcNow - debugTime).TotalMilliseconds / 1000 + "秒\n";

        // A network failure reports code 0 to errorResponse. The two string comparisons only add
        // an extra log line and do not change the outcome.
        if (engine.isNetworkError)//网络不通
        {
            Debuger.LogError("网络错误：" + engine.error + "\n" + debug);
            if (engine.error == "Cannot connect to destination host")
            {
                Debuger.LogError("无法连接到网络！请检查网络连接设置！");
            }
            else if (engine.error == "Request timeout")
            {
                Debuger.LogError("网络连接超时！");
            }

            errorResponse(0, engine.error, requestURL, data);
            engine.Dispose();
        }
        else if (engine.isHttpError) //服务器response error 
        {
            // An HTTP error status logs the response code and body, and errorResponse gets code 1.
            // For GET, the URL passed on already includes the appended query string.
            debug = "服务器报错（" + engine.responseCode + "):" + engine.error + "\n" + debug;
            debug = debug + "服务器返回值：" + engine.downloadHandler.text;
            Debuger.LogError(debug);
            errorResponse(1, engine.error, requestURL, data);
            engine.Dispose();
        }
        else //正常返回
        {
            // The text is read before Dispose, which releases the download handler.
            // successResponse runs before callback, and callback is skipped on both error paths.
            var result = engine.downloadHandler.text;
            Debuger.Log("请求成功：" + debug + "\n服务器返回值:" + result);
            engine.Dispose();
            successResponse(result);
            callback?.Invoke(result);
        }
    }

    /// <summary>
    /// Form-encodes data and wraps it in a POST request, leaving the headers to the caller. data
    /// must not be null, since its keys are enumerated.
    /// </summary>
    UnityWebRequest CreateUnityWebRequestByWWWForm(string requestURL,
        Dictionary<string, string> data)
    {
        var form = new WWWForm();
        foreach (var item in data.Keys)
        {
            form.AddField(item, data[item]);
        }

        // form.data holds the URL-encoded bytes. They are turned back into a string so they can be
        // encrypted like the JSON bodies.
        var postData = Encoding.UTF8.GetString(form.data);

        byte[] jsonToSend;
        try
        {
            // The encrypted string, not the raw form bytes, is what gets UTF-8 encoded and
            // uploaded.
            var encryptStr = StaticFunction.Instance.RSAEncrypt(postData, publicKey);
            jsonToSend = new UTF8Encoding().GetBytes(encryptStr);
            Debuger.LogWarning("CreateUnityWebRequestByWWWForm：加密：");
        }
        catch
        {
            jsonToSend = new UTF8Encoding().GetBytes(postData);
            Debuger.LogWarning("CreateUnityWebRequestByWWWForm：不加密");
        }
        var engine = new UnityWebRequest(requestURL, "POST");
        if (postData == "{}")
        {
            engine.uploadHandler = null;
        }
        else
        {
            engine.uploadHandler = new UploadHandlerRaw(jsonToSend);
        }
        // A buffer handler is required so downloadHandler.text can be read after the request
        // completes.
        engine.downloadHandler = new DownloadHandlerBuffer();
        // Disables the Expect: 100-continue handshake, so the body is sent with the headers.
        engine.useHttpContinue = false;
        return engine;
    }

    /// <summary>
    /// Serialises data with LitJson, encrypts it with publicKey and wraps it in a POST request,
    /// leaving the headers to the caller.
    /// </summary>
    UnityWebRequest CreateUnityWebRequestByJson(string requestURL, Dictionary<string, string> data)
    {
        var postData = JsonMapper.ToJson(data);

        byte[] jsonToSend;
        try
        {
            var encryptStr = StaticFunction.Instance.RSAEncrypt(postData, publicKey);
            jsonToSend = new UTF8Encoding().GetBytes(encryptStr);
            Debuger.LogWarning("CreateUnityWebRequestByJson--Dictionary：加密：");
        }
        catch
        {
            jsonToSend = new UTF8Encoding().GetBytes(postData);
            Debuger.LogWarning("CreateUnityWebRequestByJson：不加密");
        }

        var engine = new UnityWebRequest(requestURL, "POST");
        // An empty object "{}" means there is nothing to send, so the request goes out with no
        // upload handler and no body.
        if (postData == "{}")
        {
            engine.uploadHandler = null;
        }
        else
        {
            engine.uploadHandler = new UploadHandlerRaw(jsonToSend);
        }
        engine.downloadHandler = new DownloadHandlerBuffer();
        engine.useHttpContinue = false;
        return engine;
    }

    /// <summary>
    /// Each frame tries to start the head of each queue. A start refused because a request is in
    /// flight leaves the entry in place, so it is retried next frame.
    /// </summary>
    private void Update()
    {
        if (jsonDataRequestInfoListNoWaiting.Count > 0)
        {
            // The head stays in the list while its request is in flight. _JsonDataRequestNoWaiting
            // removes index 0 when the response arrives.
            var jsonDataRequestInfoNoWaiting = jsonDataRequestInfoListNoWaiting[0];
            if (jsonDataRequestInfoNoWaiting == null)
            {
                jsonDataRequestInfoListNoWaiting.RemoveAt(0);
            }
            else
            {
                StartJsonDataRequestNoWaiting(jsonDataRequestInfoNoWaiting);
            }
        }
        // The no-waiting queue is served before this check, so pausing after a network error stops
        // only the waiting queue.
        if (!isRequestInfoListRuning)
        {
            return;
        }

        if (jsonDataRequestInfoList.Count > 0)
        {
            var jsonDataRequestInfo = jsonDataRequestInfoList[0];
            if (jsonDataRequestInfo == null)
            {
                // Null entries are dropped one per frame without sending anything.
                jsonDataRequestInfoList.RemoveAt(0);
            }
            else
            {
                StartJsonDataRequest(jsonDataRequestInfo);
            }
        }
    }

    #region HttpJsonDataRequest

    //HttpJsonDataRequestInfo 处理需要引导的操作
    private HttpJsonDataRequestInfo lastJsonDataRequestInfo;
    /// <summary>
    /// Waiting queue. _JsonDataRequest removes the sent entry when the response arrives, and
    /// lastJsonDataRequestInfo keeps it for RestartJsonDataRequest.
    /// </summary>
    private List<HttpJsonDataRequestInfo> jsonDataRequestInfoList;
    /// <summary>
    /// No-waiting queue filled by JsonDataRequest. Its head is either the request in flight or the
    /// next one to send.
    /// </summary>
    private List<HttpJsonDataRequestInfo> jsonDataRequestInfoListNoWaiting;
    // RSA加密公钥
    const string publicKey =
        "<RSAKeyValue><Modulus>ir8EkBNaOmV+3ia8RGqKwtn9yMQu5FZXYtuZfIldV/QyeoM+2w7kyoWDl/kbjZVO1xd1Pnyf55GOyDMc70dxgp3tyd1pQogRB0WdvnAK9O+AQntS4JYFB7fo8C5UGqhkjw9DNYwXKWTR5/SMLykWlnXTYGqWDZ59ZE/xVSs6jH/hlbd4Rbb2c/1sM+1q9V1nxKSR6YJFaRTnk1ZAFYmyqDjwtr25gUr3/NFsg2AYWiS04ItnffegwO57APepFs8tMV/ZP+za6KYAsUcVJ+NItM1askvqvM9VQX2h5LyDLZRHbkYrm8/3FvoSKDSZbuH3Morang4CT/CFQ1FYTXshfw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    /// <summary>
    /// Only enqueues. Nothing is sent until Update finds this entry at the head of the no-waiting
    /// queue. The arguments are copied into a HttpJsonDataRequestInfo unchanged.
    /// </summary>
    public void JsonDataRequest(HttpRequestType requestType, string requestURL, UnityAction<string> successResponse,
        UnityAction<int, string, string, JsonData> errorResponse, JsonData data = null, int timeOut = 10,
        bool showWaiting = true, UnityAction<string> callback = null)
    {
        var jsonDataRequestInfo = new HttpJsonDataRequestInfo();
        jsonDataRequestInfo.requestType = requestType;
        jsonDataRequestInfo.requestURL = requestURL;
        jsonDataRequestInfo.successResponse = successResponse;
        jsonDataRequestInfo.errorResponse = errorResponse;
        jsonDataRequestInfo.data = data;
        jsonDataRequestInfo.timeOut = timeOut;
        jsonDataRequestInfo.showWaiting = showWaiting;
        jsonDataRequestInfo.callback = callback;
        jsonDataRequestInfoListNoWaiting.Add(jsonDataRequestInfo);
    }
    /// <summary>
    /// Drops every pending waiting entry by replacing the list, then unpauses the queue;
    /// lastJsonDataRequestInfo is left as it is.
    /// </summary>
    public void ClearJsonDataRequestInfoList()
    {
        isRequestInfoListRuning = true;
        jsonDataRequestInfoList = new List<HttpJsonDataRequestInfo>();
    }

    /// <summary>
    /// Unpauses the queue and puts the last sent request back at the front, so after a network
    /// error Update resends the failed request first. If that entry is still queued, this adds a
    /// second reference to it.
    /// </summary>
    public void RestartJsonDataRequest()
    {
        isRequestInfoListRuning = true;
        if (lastJsonDataRequestInfo != null)
        {
            jsonDataRequestInfoList.Insert(0, lastJsonDataRequestInfo);
        }
    }

    /// <summary>
    /// Returns false without touching the queue while anything guarded by isNetWorking is in
    /// flight, so Update retries next frame. A POST with null data is discarded through
    /// RemoveAt(0), which relies on the entry being the queue head, as it is when Update passes it
    /// in.
    /// </summary>
    public bool StartJsonDataRequest(HttpJsonDataRequestInfo jsonDataRequestInfo)
    {
        if (isNetWorking)
        {
            return false;
        }

        if (jsonDataRequestInfo.requestType == HttpRequestType.Post && jsonDataRequestInfo.data == null)
        {
            Debuger.LogError("使用Http的Post方式请求服务器，表单数据不能为空！");
            jsonDataRequestInfoList.RemoveAt(0);
            return false;
        }

        // Remembered before sending so RestartJsonDataRequest can put it back after a failure.
        lastJsonDataRequestInfo = jsonDataRequestInfo;
        StartCoroutine(_JsonDataRequest(jsonDataRequestInfo.requestType, jsonDataRequestInfo.requestURL,
            jsonDataRequestInfo.successResponse, jsonDataRequestInfo.errorResponse, jsonDataRequestInfo.data,
            jsonDataRequestInfo.timeOut, jsonDataRequestInfo.showWaiting, jsonDataRequestInfo.callback));
        return true;
    }

    /// <summary>
    /// Same flow as _Request but takes JsonData and has no form-encoded branch. The sent entry
    /// leaves the waiting queue on every outcome, and a network error pauses that queue.
    /// </summary>
    private IEnumerator _JsonDataRequest(HttpRequestType requestType, string requestURL,
        UnityAction<string> successResponse,
        UnityAction<int, string, string, JsonData> errorResponse, JsonData data = null, int timeOut = 10,
        bool showWaiting = true, UnityAction<string> callback = null)
    {
        var debug = "URL地址：" + requestURL + "\n";
        debug += "数据:" + JsonMapper.ToJson(data) + "\n";
        debug += "请求类型：" + requestType.ToString().ToUpper() + "\n";
        Debuger.Log("客户端请求：" + debug);
        var debugTime = DateTime.UtcNow;
        UnityWebRequest engine;
        if (requestType == HttpRequestType.GET)
        {
            string dataStr = HttpUtility.GetOriginalDataString(data);
            if (dataStr != "")
            {
                requestURL = requestURL + "?" + dataStr;
            }
            engine = UnityWebRequest.Get(requestURL);
            engine.useHttpContinue = false;
        }
        else
        {
            if (requestURL == HttpURLManager.Instance.GetHttpURL("user_find") || requestURL == HttpURLManager.Instance.GetHttpURL("user_register")
                || requestURL ==  HttpURLManager.Instance.GetHttpURL("versionInfo") || requestURL ==  HttpURLManager.Instance.GetHttpURL("device_match")
                || requestURL ==  HttpURLManager.Instance.GetHttpURL("device_report")||requestURL == "sms/api/send/verifyCode")
            {
                engine = CreateUnityWebRequestByJson(requestURL, data);
                engine.SetRequestHeader("Content-Type", "application/json");
                engine.SetRequestHeader("Authorization", "Basic " + APP_CODE);
            }
            else
            {
                engine = CreateUnityWebRequestByJson(requestURL, data);
                engine.SetRequestHeader("Content-Type", "application/json");
                engine.SetRequestHeader("Authorization", "Bearer " + PlayerInfo.Instance.tokenId);
            }
        }

        engine.timeout = timeOut;
        isNetWorking = true;

        yield return engine.SendWebRequest();
        isNetWorking = false;
        Debuger.Log("服务器返回：" + debug + "\n服务器返回值:" + engine.downloadHandler.text);
        // Removes the first entry equal to lastJsonDataRequestInfo on success and on both error
        // kinds. If the list was cleared meanwhile, nothing matches and nothing is removed.
        jsonDataRequestInfoList.Remove(lastJsonDataRequestInfo);
        debug += "消耗时间：" + (DateTime.UtcNow - debugTime).TotalMilliseconds / 1000 + "秒\n";

        if (engine.isNetworkError) //网络不通
        {
            // Only a network error pauses the waiting queue; HTTP errors leave it running. Update
            // then sends nothing from it until RestartJsonDataRequest or
            // ClearJsonDataRequestInfoList is called.
            isRequestInfoListRuning = false;
            Debuger.LogError("网络错误：" + engine.error + "\n" + debug);
            if (engine.error == "Cannot connect to destination host")
            {
                Debuger.LogError("无法连接到网络！请检查网络连接设置！");
            }
            else if (engine.error == "Request timeout")
            {
                Debuger.LogError("网络连接超时！");
            }

            errorResponse(0, engine.error, requestURL, data);
            engine.Dispose();
        }
        else if (engine.isHttpError) //服务器response error 
        {
            debug = "服务器报错（" + engine.responseCode + "):" + engine.error + "\n" + debug;
            debug = debug + "服务器返回值：" + engine.downloadHandler.text;
            Debuger.LogError(debug);
            errorResponse(1, engine.error, requestURL, data);
            engine.Dispose();
        }
        else //正常返回
        {
            var result = engine.downloadHandler.text;
            Debuger.Log("请求成功：" + debug + "\n服务器返回值:" + result);
            engine.Dispose();
            successResponse(result);
            callback?.Invoke(result);
        }
    }
    /// <summary>
    /// JsonData overload used by the queued paths, with the same encryption and empty-object rule
    /// as the Dictionary overload.
    /// </summary>
    UnityWebRequest CreateUnityWebRequestByJson(string requestURL, JsonData data)
    {
        var postData = JsonMapper.ToJson(data);

        byte[] jsonToSend;
        try
        {
            var encryptStr = StaticFunction.Instance.RSAEncrypt(postData, publicKey);
            jsonToSend = new UTF8Encoding().GetBytes(encryptStr);
            Debuger.LogWarning("CreateUnityWebRequestByJson--JsonData：加密：");
        }
        catch
        {

            jsonToSend = new UTF8Encoding().GetBytes(postData);
            Debuger.LogWarning("CreateUnityWebRequestByJson--JsonData：不加密：");
        }

        var engine = new UnityWebRequest(requestURL, "POST");
        if (postData == "{}")
        {
            engine.uploadHandler = null;
        }
        else
        {
            engine.uploadHandler = new UploadHandlerRaw(jsonToSend);
        }

        engine.downloadHandler = new DownloadHandlerBuffer();
        engine.useHttpContinue = false;
        return engine;
    }

    /// <summary>
    /// 无弹窗  多Http连接
    /// </summary>
    public bool StartJsonDataRequestNoWaiting(HttpJsonDataRequestInfo jsonDataRequestInfo)
    {
        // Guards only against another no-waiting request, not against isNetWorking, so one request
        // of each kind may be in flight together.
        if (isNetWorkingNoWaiting)
        {
            return false;
        }

        if (jsonDataRequestInfo.requestType == HttpRequestType.Post && jsonDataRequestInfo.data == null)
        {
            Debuger.LogError("使用Http的Post方式请求服务器，表单数据不能为空！");
            // Removes the head, which is the entry Update passed in.
            jsonDataRequestInfoListNoWaiting.RemoveAt(0);
            return false;
        }

        StartCoroutine(_JsonDataRequestNoWaiting(jsonDataRequestInfo.requestType, jsonDataRequestInfo.requestURL,
            jsonDataRequestInfo.successResponse, jsonDataRequestInfo.errorResponse, jsonDataRequestInfo.data,
            jsonDataRequestInfo.timeOut, jsonDataRequestInfo.showWaiting, jsonDataRequestInfo.callback));
        return true;
    }

    /// <summary>
    /// Like _JsonDataRequest but with its own flag and queue; errors here never pause either queue.
    /// </summary>
    private IEnumerator _JsonDataRequestNoWaiting(HttpRequestType requestType, string requestURL,
        UnityAction<string> successResponse,
        UnityAction<int, string, string, JsonData> errorResponse, JsonData data = null, int timeOut = 10,
        bool showWaiting = true, UnityAction<string> callback = null)
    {
        var debug = "URL地址：" + requestURL + "\n";
        debug += "数据:" + JsonMapper.ToJson(data) + "\n";
        debug += "请求类型：" + requestType.ToString().ToUpper() + "\n";
        Debuger.Log("客户端请求：" + debug);
        var debugTime = DateTime.UtcNow;
        UnityWebRequest engine;
        if (requestType == HttpRequestType.GET)
        {
            string dataStr = HttpUtility.GetOriginalDataString(data);
            if (dataStr != "")
            {
                requestURL = requestURL + "?" + dataStr;
            }
            engine = UnityWebRequest.Get(requestURL);
            engine.useHttpContinue = false;
        }
        else
        {
            if (requestURL == HttpURLManager.Instance.GetHttpURL("user_find") ||
                requestURL == HttpURLManager.Instance.GetHttpURL("user_register") ||
                requestURL == HttpURLManager.Instance.GetHttpURL("versionInfo") || 
                requestURL ==  HttpURLManager.Instance.GetHttpURL("device_match") ||
                requestURL ==  HttpURLManager.Instance.GetHttpURL("device_report") ||
                requestURL == "sms/api/send/verifyCode")
            {
                engine = CreateUnityWebRequestByJson(requestURL, data);
                engine.SetRequestHeader("Content-Type", "application/json");
                engine.SetRequestHeader("Authorization", "Basic " + APP_CODE);
            }
            else
            {
                engine = CreateUnityWebRequestByJson(requestURL, data);
                engine.SetRequestHeader("Content-Type", "application/json");
                engine.SetRequestHeader("Authorization", "Bearer " + PlayerInfo.Instance.tokenId);
            }
        }

        engine.timeout = timeOut;
        isNetWorkingNoWaiting = true;
        yield return engine.SendWebRequest();
        isNetWorkingNoWaiting = false;
        Debuger.Log("服务器返回：" + debug + "\n服务器返回值:" + engine.downloadHandler.text);
        // RemoveAt(0) drops the sent entry because Update starts only the head. No other
        // no-waiting request can begin before this line, since nothing yields after the flag is
        // cleared.
        jsonDataRequestInfoListNoWaiting.RemoveAt(0);
        debug += "消耗时间：" + (DateTime.UtcNow - debugTime).TotalMilliseconds / 1000 + "秒\n";

        if (engine.isNetworkError) //网络不通
        {
            Debuger.LogError("网络错误：" + engine.error + "\n" + debug);
            if (engine.error == "Cannot connect to destination host")
            {
                Debuger.LogError("无法连接到网络！请检查网络连接设置！");
            }
            else if (engine.error == "Request timeout")
            {
                Debuger.LogError("网络连接超时！");
            }

            errorResponse(0, engine.error, requestURL, data);
            engine.Dispose();
        }
        else if (engine.isHttpError) //服务器response error 
        {
            debug = "服务器报错（" + engine.responseCode + "):" + engine.error + "\n" + debug;
            debug = debug + "服务器返回值：" + engine.downloadHandler.text;
            Debuger.LogError(debug);

            errorResponse(1, engine.error, requestURL, data);
            engine.Dispose();
        }
        else //正常返回
        {
            var result = engine.downloadHandler.text;
            Debuger.Log("请求成功：" + debug + "\n服务器返回值:" + result);
            engine.Dispose();
            successResponse(result);
            callback?.Invoke(result);
        }
    }
    #endregion
}

/// <summary>
/// Holds one queued call's arguments. Update passes it to StartJsonDataRequest or
/// StartJsonDataRequestNoWaiting, which unpack it into the coroutine.
/// </summary>
public class HttpJsonDataRequestInfo
{
    public HttpRequestType requestType;
    public string requestURL;
    public UnityAction<string> successResponse;
    public UnityAction<int, string, string, JsonData> errorResponse;
    public JsonData data;
    public UnityAction<string> callback;
    /// <summary>
    /// Seconds, assigned to UnityWebRequest.timeout when the request is built.
    /// </summary>
    public int timeOut = 10;
    public bool showWaiting = true;
}
