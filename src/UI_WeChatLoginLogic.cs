/*
 * Wires the login window's buttons: login checks that the app is installed before calling wxLogin,
 * close shuts WeChatLoginWnd, and the other two open ProtocolWnd and PrivacyWnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeChatLoginLogic : UI_WeChatLogin
{
    public override void SetInterestNotify()
    {
        // No notifications are listed, and HandleNotification is empty.
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
        };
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

    //---------

    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnLogin, OnLogin);
        UIHelper.AddButtonClick(m_Close, OnClose);
        UIHelper.AddButtonClick(m_btnZhengce, onZhengCe);
        UIHelper.AddButtonClick(m_btnXieyi, onXieYi);
    }

    private void OnInitContext()
    {
    }


    //微信登录
    void OnLogin()
    {
        //判断是否安装微信
        if (!UAndAManager.Instance.isWXAppInstalled())
        {
            // Without the app installed, a tip is shown and wxLogin is not called.
            UIHelper.ShowTips("没有安装微信哦！");
            return;
        }
        UAndAManager.Instance.wxLogin();
    }
    
    void OnClose()
    {
        MonoSingleton<UIManager>.Instance.CloseWndBy("WeChatLoginWnd");
    }
    //协议与隐私
    void onXieYi()
    {
        // Windows are opened by string name, which must match a name UIManager knows.
        MonoSingleton<UIManager>.Instance.OpenWndBy("ProtocolWnd");
    }
    void onZhengCe()
    {
        MonoSingleton<UIManager>.Instance.OpenWndBy("PrivacyWnd");
    }

}
