/*
 * Logic for the start-answer window. It receives no notifications, and Ready wires the Go button,
 * whose handler closes StartAnswerWnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StartAnswerLogic : UI_StartAnswer
{
    /// <summary>
	/// 感兴趣的通知
	/// </summary>
    public override void SetInterestNotify()
    {
        // With an empty list, nothing is routed to HandleNotification.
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
        UIHelper.AddButtonClick(m_Go, () => { OnGo(); });

    }



    /// <summary>
    /// 初始化显示数据
    /// </summary>
    private void OnInitContext()
    {

    }

    /// <summary>
    /// Only closes this window; this handler starts or records nothing.
    /// </summary>
    private void OnGo()
    {
        UIManager.Instance.CloseWndBy("StartAnswerWnd");
    }
}
