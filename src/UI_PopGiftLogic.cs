/*
 * Shows one of three gift panels when a PopGift notification arrives, with the notification's Args
 * choosing the PopGiftState. Ready wires the four buttons once. HandleNotification stores the
 * state, and ShowPanel activates the matching panel and fills its texts. For a cash gift the
 * random amount is kept in iCashGift so the OK handler can credit it. Every button ends in Close,
 * which shuts this window and LuckDrawWnd together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 老虎机中奖信息
/// </summary>
public class UI_PopGiftLogic : UI_PopGift
{

    /// <summary>
    /// Stays on the cash gift panel until a notification sets the state.
    /// </summary>
    private PopGiftState ePopGiftState = PopGiftState.eCashGift;

    /// <summary>
    /// Amount picked in ShowPanel and credited in OnCashGiftOK; it holds the last value shown.
    /// </summary>
    private int iCashGift = 0;

    /// <summary>
	/// 感兴趣的通知
	/// </summary>
    public override void SetInterestNotify()
    {
        // Only PopGift notifications are routed to HandleNotification.
        mNotificationList = new[]{CLIENT_NOTIFI_ID.PopGift
        	};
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
        if (notification.NotifyID == CLIENT_NOTIFI_ID.PopGift)
        {
            // Args must carry a PopGiftState value for this cast to succeed.
            ePopGiftState = (PopGiftState)notification.Args;
            ShowPanel();
        }
    }


    /// <summary>
    /// 初始化按钮响应
    /// </summary>
    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnCashGiftOK, () => { OnCashGiftOK(); });
        UIHelper.AddButtonClick(m_btnWithdrawFinishOK, () => { OnWithdrawFinishOK(); });
		UIHelper.AddButtonClick(m_btnWithdrawGearOK, () => { OnWithdrawGearOK(); });
		UIHelper.AddButtonClick(m_btnWithdrawGearClose, () => { OnWithdrawGearClose(); });
	}



    /// <summary>
    /// 初始化显示数据
    /// </summary>
    private void OnInitContext()
    {

    }

    private void ShowPanel()
    {
        switch (ePopGiftState)
        {
            case PopGiftState.eCashGift:
                {
                    UIHelper.SetActive(true, m_CashGift);
                    UIHelper.SetActive(false, m_WithdrawFinish);
					UIHelper.SetActive(false, m_WithdrawGear);

					// Integer Random.Range excludes 5, so the reward is 1 to 4.
					iCashGift = UnityEngine.Random.Range(1, 5);
                    m_TitleCashGift.text = string.Format("获得现金奖励<color=red>{0}</color>智力", iCashGift);
                    // The content text shows how many subjects remain before the next draw, as
                    // reported by GetLuckGearSurplusCount.
                    m_ContentCashGift.text = string.Format("距离下次抽奖机会，还差<color=red>{0}</color>道题", UserManager.Instance.Owner.uSubject.GetLuckGearSurplusCount());
                }
                break;

            case PopGiftState.eWithdrawFinish:
                {
                    UIHelper.SetActive(false, m_CashGift);
                    UIHelper.SetActive(true, m_WithdrawFinish);
					UIHelper.SetActive(false, m_WithdrawGear);
				}
                break;

			case PopGiftState.eWithdrawGear:
				{
					UIHelper.SetActive(false, m_CashGift);
					UIHelper.SetActive(false, m_WithdrawFinish);
					UIHelper.SetActive(true, m_WithdrawGear);

                    // CreateWithdrawGear is called before WithdrawGear is read for the title.
                    UserManager.Instance.Owner.uSubject.CreateWithdrawGear();
                    m_TitleWithdrawGear.text = string.Format("可提现<color=red>{0}</color>智力", UserManager.Instance.Owner.uSubject.WithdrawGear);
				}
				break;

			// An unknown state changes nothing, so whichever panel was last active stays active.
			default:
                break;
        }

    }

    /// <summary>
    /// 现金奖励
    /// </summary>
    private void OnCashGiftOK()
    {
        // Credits ten thousand per shown unit, so a shown 3 adds 30000 through addRedPacketNum,
        // and then an icon flies from the OK button to tsWithdrawPos.
        PlayerInfo.Instance.addRedPacketNum(iCashGift * 10000, false);

		FlyIconManager.Instance.FlyRedPacketIcon(m_btnCashGiftOK.transform, PlayerInfo.Instance.tsWithdrawPos, true);


        Close();

    }

    /// <summary>
    /// 兑现铜钱
    /// </summary>
    private void OnWithdrawFinishOK()
    {
        Close();
    }


    /// <summary>
    /// 兑现转转车
    /// </summary>
    private void OnWithdrawGearOK()
    {
        // Requests the ShowPanelMy panel before closing.
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.ShowPanelMy);

        Close();
    }

    private void OnWithdrawGearClose()
    {
        Close();
    }

    private void Close()
    {
		// Closes both windows; every button handler ends up here.
		UIManager.Instance.CloseWndBy("LuckDrawWnd");
        UIManager.Instance.CloseWndBy("PopGiftWnd");
    }
}
