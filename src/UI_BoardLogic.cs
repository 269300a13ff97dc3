/*
 * The home of play. When ready, it makes the "my" button the target of flying rewards, opens the
 * subject page with the current question and, for a player who has not answered yet, the start
 * window. The bottom buttons switch pages: the chosen page opens and the other pages are hidden,
 * keeping their state. ShowPanelMy switches to the "my" page and refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_BoardLogic : UI_Board
{
    private string[] pages = { "SubjectWnd", "TaskWnd", "WithdrawWnd" };

    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
            CLIENT_NOTIFI_ID.ShowPanelMy,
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
        if (notification.NotifyID == CLIENT_NOTIFI_ID.ShowPanelMy)
        {
            OnMy();
        }
    }

    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnSubject, () => { OpenPage("SubjectWnd"); });
        UIHelper.AddButtonClick(m_btnTask, () => { OpenPage("TaskWnd"); });
        UIHelper.AddButtonClick(m_btnMy, () => { OnMy(); });
        UIHelper.AddButtonClick(m_btnDayWithdraw, () => { MonoSingleton<UIManager>.Instance.OpenWndBy("DayWithdrawWnd"); });
    }

    private void OnInitContext()
    {
        PlayerInfo.Instance.tsWithdrawPos = m_btnMy.transform;
        OpenPage("SubjectWnd");
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.OpenNextSubject);
        if (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id == 1)
        {
            MonoSingleton<UIManager>.Instance.OpenWndBy("StartAnswerWnd");
        }
    }

    private void OnMy()
    {
        OpenPage("WithdrawWnd");
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.RefreshMy);
    }

    /// <summary>
    /// 切换页面
    /// </summary>
    private void OpenPage(string page)
    {
        foreach (string name in pages)
        {
            if (name != page)
            {
                MonoSingleton<UIManager>.Instance.HideWnd(name);
            }
        }
        MonoSingleton<UIManager>.Instance.OpenWndBy(page);
    }
}
