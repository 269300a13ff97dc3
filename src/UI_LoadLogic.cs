/*
 * Moves the game into the scene that SceneMgr names. It logs in first only when SceneMgr marks the
 * load as coming from the entry screen. Each step waits a tenth of a second before the next, and a
 * scene-loaded handler clears memory and logs the new scene's name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UI_LoadLogic : UI_Load
{
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[0];
    }

    public override void OnMemberVars()
    {
    }

    public override void Ready()
    {
        OnInitEvent();
        OnInitContext();
    }
    public override void OnClear()
    {
    }

    public override void HandleNotification(NotifyArgs notification)
    {
    }

    #region 初始化
    private void OnInitEvent()
    {
        if(MonoSingleton<SceneMgr>.Instance.isEntryLoad)
        {
            // Cleared here, so later loads skip login unless something sets the flag again.
            MonoSingleton<SceneMgr>.Instance.isEntryLoad = false;
            StartCoroutine(LoadLogin());
        }
        else
        {
            StartCoroutine(LoadScene());
        }
        SceneManager.sceneLoaded += OnLevelWasLoadedCallback;
    }
    private void OnInitContext()
    {
    }
    private IEnumerator LoadLogin()
    {
        yield return new WaitForSeconds(0.1f);
        // Loading continues only when StartLogin invokes LoginScene.
        MonoSingleton<HttpManager>.Instance.StartLogin(LoginScene);
    }
    private void LoginScene()
    {
        StartCoroutine(LoadScene());
    }
    private IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(LoadGameMethod());
    }
    #endregion

    /// <summary>
    /// 异步读取场景 加载进度条
    /// </summary>
    IEnumerator LoadGameMethod()
    {
        yield return new WaitForSeconds(0.1f);
        // Loads synchronously by the build index cast from eEnterScene, replacing the current
        // scene.
        SceneManager.LoadScene((int)MonoSingleton<SceneMgr>.Instance.eEnterScene);
    }

    /// <summary>
    /// Moves the bar toward the async load's real progress by one percent per frame, and holds
    /// scene activation until the bar reaches 100.
    /// </summary>
    IEnumerator StartLoading(int scene)
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync(scene);
        op.allowSceneActivation = false;
        // Unity reports at most 0.9 while activation is held, so the loop ends there. Example: a
        // progress of 0.45 moves the bar up to 45.
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
    }

    /// <summary>
    ///  设置进度条的值
    /// </summary>
    private void SetLoadingPercentage(float v)
    {
        // Maps the range 0 to 100 onto the fill range 0 to 1.
        m_bar.fillAmount = v / 100f;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLevelWasLoadedCallback;
    }

    void OnLevelWasLoadedCallback(Scene sc, LoadSceneMode ls)
    {
        //清理内存
        Util.ClearMemory();
        Debug.Log("场景名：" + SceneManager.GetActiveScene().name);
    }
}
