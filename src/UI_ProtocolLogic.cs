using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用户协议
/// </summary>
public class UI_ProtocolLogic : UI_Protocol
{
    /// <summary>
	/// 感兴趣的通知
	/// </summary>
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[0];
    }

    /// <summary>
    /// 成员变量初始化
    /// </summary>
    public override void OnMemberVars()
    {

    }


    /// <summary>
    /// 控件准备完毕后进入
    /// </summary>
    public override void Ready()
    {
        OnInitEvent();
        OnInitContext();
    }

    public override void OnClear()
    {

    }

    /// <summary>
    /// 消息处理
    /// </summary>
    public override void HandleNotification(NotifyArgs notification)
    {

    }


    /// <summary>
    /// 初始化按钮响应
    /// </summary>
    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_back, () => { onBack(); });

    }

    private void onBack( )
    {
        // The name must match the name the window was opened with in UI_SetupLogic.onProtocol.
        UIManager.Instance.CloseWndBy("ProtocolWnd");
    }



    /// <summary>
    /// 初始化显示数据
    /// </summary>
    private void OnInitContext()
    {

    }
}
