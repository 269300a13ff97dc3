/*
 * Shows the fail popup with a sound and the player's balance, then offers two ways out: watching a
 * rewarded video to revive, or going on with the win streak reset. Both end in Close, which
 * notifies the game to open the next subject.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_FailLogic : UI_Fail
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
        UIHelper.AddButtonClick(m_btnRevive, () =>
        {
            OnRevive();
        });
        UIHelper.AddButtonClick(m_btnGoNext, () =>
        {
            OnGoNext();
        });
    }
    private void OnInitContext()
    {
        MonoSingleton<Game>.Instance.sound.PlayEffect("fail");
        m_txtHint.text = $"继续答对<color=red>{MonoSingleton<UserManager>.Instance.Owner.uSubject.GetLuckGetSurplusCount()}</color>道题，可获得立刻提现机会哦！";

        UIHelper.SetActive(false, m_btnWithdraw);
        UIHelper.SetActive(false, m_txtHint);

        SetTopPanel();
        PopWnd(m_root.transform);
    }


    private void OnRevive()
    {
        UAndAManager.Instance.setBiLog2("fail_page", "1", "relive_video");//接入SDK
        UAndAManager.Instance.showReward(false, "", VideoRewardGain, "");
    }

    /// <summary>
    /// Callback handed to showReward. On the revive path only this closes the popup, and it leaves
    /// the streak unchanged.
    /// </summary>
    private void VideoRewardGain()
    {
        Close();
    }

    private void OnGoNext()
    {
        // Unlike revive, giving up resets the consecutive-win count and marks the user data as
        // changed before closing.
        MonoSingleton<UserManager>.Instance.Owner.uSubject.ContinueWinCount = 0;
        MonoSingleton<UserManager>.Instance.MaybeChanged();
        Close();
    }

    #endregion

    private void Close()
    {
        // When the subject id is 2, the problem window is also opened before the notification.
        if (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id == 2)//新手关
        {
            MonoSingleton<UIManager>.Instance.OpenWndBy("ProblemWnd");
        }
        MonoSingleton<UIManager>.Instance.CloseWndBy("FailWnd");
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.OpenNextSubject);
    }

    /// <summary>
    /// 提现余额
    /// </summary>
    private void SetTopPanel()
    {
        // Example: a redPacketNum of 12345 shows "1.23智力".
        m_txtWithdraw.text = Math.Round(PlayerInfo.Instance.redPacketNum / 10000f, 2) + "智力";
    }
}
