/*
 * Runs the startup gate. When ready, it wires the buttons and asks the server for the current
 * version, and the reply decides what appears. A newer server version shows the forced-update
 * panel and stops there. Otherwise a returning player goes straight on and a first-time player
 * sees the consent popup. Agreeing requests Android permissions, records consent and continues,
 * while refusing quits the app.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_EntryLogic : UI_Entry
{
    /// <summary>
    /// Set from the version reply only when the update panel is shown; the download button opens
    /// it.
    /// </summary>
    private string url = "";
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
        UIHelper.AddButtonClick(m_btnAgree, () =>
        {
            EnterFirst();
        });
        UIHelper.AddButtonClick(m_btnRefuse, () =>
        {
            onExit();
        });
        UIHelper.AddButtonClick(m_btnZhengce, () =>
        {
            onZhengCe();
        });
        UIHelper.AddButtonClick(m_btnXieyi, () =>
        {
            onXieYi();
        });
        UIHelper.AddButtonClick(m_btnDown, () =>
        {
            onDown();
        });

        // Sent after the buttons are wired, so the buttons already work when the callback reveals
        // a panel.
        MonoSingleton<HttpManager>.Instance.RequestVersion(GetVersion);
    }
    private void OnInitContext()
    {
    }
    #endregion

    private void GetVersion(string jsonStr)
    {
        Debug.LogFormat("版本号：{0}", PlayerInfo.Instance.appVersion);
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if (int.Parse(jd["code"].ToString()) == 200)
        {
            if (jd.ContainsKey("data"))
            {
                bool forceState = bool.Parse(jd["data"]["forceState"].ToString());
                int subVersion = int.Parse(jd["data"]["subVersion"].ToString());
                int version = int.Parse(jd["data"]["version"].ToString());
                string[] strArray = PlayerInfo.Instance.appVersion.Split('.');
                // The digits are concatenated, not weighted: "1.2.3" gives 123, which is compared
                // as an integer with version. A version string with fewer than three parts throws
                // here.
                int ver = int.Parse(strArray[0] + strArray[1] + strArray[2]);
                if (version > ver)//大于当前版本
                {
                    Debuger.Log("版本号过低，弹强更界面");
                    UIHelper.SetActive(true, m_BgPanel);
                    UIHelper.SetActive(true, m_VerPanel);
                    url = jd["data"]["downloadFile"].ToString();
                    // Returning here skips the consent check and leaves the download button as the
                    // only way forward.
                    return;
                }
            }

        }
        // Also reached when code is not 200 or data is absent. EnterFirst stores "1" under this
        // key, so later launches skip the popup.
        if (PlayerPrefs.GetString("Prefs_First_Login") != "")//进入游戏
        {
            Debug.Log("进入游戏");
            EnterGame();
        }
        else
        {
            UIHelper.SetActive(true, m_BgPanel);
            UIHelper.SetActive(true, m_PopPanel);
        }
    }

    private void EnterFirst()
    {
        UAndAManager.Instance.UnityToAndroid("checkPermission"); //请求所有权限
        PlayerPrefs.SetString("Prefs_First_Login", "1");
        EnterGame();
    }
    private void EnterGame()
    {
        // A stored name enters the game scene; otherwise the name window opens first.
        if (PlayerPrefs.GetString("Prefs_CheckName") != "")//进入过名字
        {
            MonoSingleton<SceneMgr>.Instance.EnterGame();
        }
        else
        {
            MonoSingleton<UIManager>.Instance.OpenWndBy("CheckNameWnd");
        }
    }

    private void onExit()
    {
        //引擎 ： 关闭app
        Application.Quit();
    }

    /// <summary>
    /// 用户协议
    /// </summary>
    private void onXieYi()
    {
        MonoSingleton<UIManager>.Instance.OpenWndBy("ProtocolWnd");
    }
    /// <summary>
    /// 隐私政策
    /// </summary>
    private void onZhengCe()
    {
        MonoSingleton<UIManager>.Instance.OpenWndBy("PrivacyWnd");
    }
    private void onDown()
    {
        Application.OpenURL(url);
    }

}
