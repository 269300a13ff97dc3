/*
 * Lottery window logic. When ready, it reports a "lottery_draw" show event through
 * UAndAManager.setBiLog2; its go button opens PopGiftWnd with a PopGiftState drawn at random.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_LuckDrawLogic : UI_LuckDraw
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
        UIHelper.AddButtonClick(m_btnGo, () =>
        {
            MonoSingleton<UIManager>.Instance.OpenWndBy("PopGiftWnd");
            Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.PopGift, (PopGiftState)UnityEngine.Random.Range(0, 3));
        });
    }
    private void OnInitContext()
    {
        UAndAManager.Instance.setBiLog2("lottery_draw", "1", "show");//接入SDK
    }

    #endregion
}
