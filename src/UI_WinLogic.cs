/*
 * Runs the win window. Ready wires the two buttons, then fills the content. It draws a reward from
 * the current subject's table row and adds 10% when the win streak exceeds 5. It shows that reward
 * divided by 10000 and draws the withdraw-progress bar. "Go next" pays the reward once, and every
 * third time it plays a video instead. The video path, also reached from the double button, pays
 * twice. Both payouts end in Close, which moves to the next subject.
 */
using DG.Tweening;
using LitJson;
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_WinLogic : UI_Win
{

    public override void OnMemberVars()
    {

    }
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[] { };
    }
    /// <summary>
    /// Raw reward units, shown divided by 10000 (1500 shows "+0.15"); after OnInitContext it
    /// already includes any streak bonus.
    /// </summary>
    private float Reward;
    public override void Ready()
    {
        // Buttons are wired before the content is filled.
        OnInitEvent();
        OnInitContext();
    }

    public override void OnClear()
    {

    }

    public override void HandleNotification(NotifyArgs notification)
    {
    }

    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnDoubleGet, () => { OnDoubleGet(); });
        UIHelper.AddButtonClick(m_btnGoNext, () => { OnGoNext(); });
    }

    private void OnInitContext()
    {
        // The native ad loaded here is closed again in Close.
        UAndAManager.Instance.loadNative();
        // Subject Id 1 and 2 get a plain label; later subjects advertise the doubled video reward.
        if (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id <= 2)
        {
            m_txtDoubleGet.text = "领取奖励";
        }
        else
        {
            m_txtDoubleGet.text = "领取双倍奖励";
        }
        MonoSingleton<Game>.Instance.sound.PlayEffect("win");
        UIHelper.SetActive(false, m_btnWithdraw);
        UIHelper.SetActive(false, m_Top.transform.Find("Tip"));
        // Must run before the reward text and bonus below, which both read Reward.
        GetReward();
        m_txtReward.text = "+" + (Reward / 10000).ToString("F2") + "智力";
        if (MonoSingleton<UserManager>.Instance.Owner.uSubject.ContinueWinCount > 5)
        {
            UIHelper.SetActive(true, m_txtDouble);
            var addReward = Reward * 0.1f;//连对加成10%
            m_txtDouble.text = string.Format("连对<color=yellow>x{0}</color>加成<color=yellow>10%({1}智力)</color>",
                MonoSingleton<UserManager>.Instance.Owner.uSubject.ContinueWinCount, (addReward / 10000).ToString("F2"));
            // Example: Reward 2000 with ContinueWinCount 6 shows "+0.20", adds 200 as the bonus,
            // and leaves Reward at 2200 for the payout.
            Reward += addReward;
        }
        // Reads redPacketNum before SetReward runs, so the bar shows the balance without this
        // level's reward.
        SetTopPanel();
        PopWnd(m_root.transform);
    }

    private void OnDoubleGet()
    {
        UAndAManager.Instance.setBiLog2("layer_level", (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id - 1).ToString(), "double");
        // The ad prompt quotes double Reward, which the payout callback credits.
        UAndAManager.Instance.showReward(true, (Reward * 2f / 10000).ToString("F2"), VideoRewardGain, "");
    }
    private void VideoRewardGain()
    {
        //领取双倍奖励 立即弹出拆红包
        MonoSingleton<UserManager>.Instance.Owner.uSubject.LevelPopTostCount = 0;
        MonoSingleton<UserManager>.Instance.MaybeChanged();
        MonoSingleton<UIManager>.Instance.OpenWndBy("TostVideoWnd");
        // The toast window receives the single Reward; the doubling happens in SetReward(2) below.
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.TostVideo, Reward);
        //添加奖励
        SetReward(2);
        Close();
    }

    private void OnGoNext()
    {
        //广告
        MonoSingleton<UserManager>.Instance.Owner.uSubject.LevelPopTostCount += 1;
        // Every third plain collect shows a video instead, whose callback credits double and
        // closes the window; the single payout below is then left out.
        if (MonoSingleton<UserManager>.Instance.Owner.uSubject.LevelPopTostCount >= 3)
        {
            UAndAManager.Instance.setBiLog2("layer_level", (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id - 1).ToString(), "get_video");
            UAndAManager.Instance.showReward(true, (Reward * 2f / 10000).ToString("F2"), VideoRewardGain, "");
            return;
        }
        else
        {
            UAndAManager.Instance.setBiLog2("layer_level", (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id - 1).ToString(), "get");
        }
        // Saved only on the plain path; the video path saves inside VideoRewardGain.
        MonoSingleton<UserManager>.Instance.MaybeChanged();

        //添加奖励
        SetReward(1);
        Close();
    }
    private void Close()
    {
        // Subject Id 2 additionally opens ProblemWnd before the win window closes.
        if (MonoSingleton<UserManager>.Instance.Owner.uSubject.Id == 2)
        {
            MonoSingleton<UIManager>.Instance.OpenWndBy("ProblemWnd");
        }
        MonoSingleton<UIManager>.Instance.CloseWndBy("WinWnd");
        UAndAManager.Instance.closeNative();
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.OpenNextSubject);
    }
    private void SetReward(int scale)
    {
        // The cast truncates; e.g. Reward 1105.5 pays 1105 at scale 1 and 2211 at scale 2.
        int red = (int)(Reward * scale);
        PlayerInfo.Instance.addRedPacketNum(red, false);
        FlyIconManager.Instance.FlyRedPacketIcon(m_btnGoNext.transform, PlayerInfo.Instance.tsWithdrawPos, true);
    }

    private void GetReward()
    {
        // Reads the table row for Id - 1. The redpackage field holds one number "a" or a range
        // "a|b", and int.Parse throws on a non-numeric part.
        string[] rewardStr = Singleton<TableManager>.Instance.GetPSubjectByKey(MonoSingleton<UserManager>.Instance.Owner.uSubject.Id - 1).redpackage.Split(new char[] { '|' });
        if (rewardStr.Length == 1)
        {
            Reward = int.Parse(rewardStr[0]);
        }
        else
        {
            // Random.Range with ints excludes the upper bound, so the +1 makes b reachable;
            // "1000|2000" yields 1000 to 2000 inclusive.
            Reward = UnityEngine.Random.Range(int.Parse(rewardStr[0]), int.Parse(rewardStr[1]) + 1);
        }
    }
    /// <summary>
    /// 设置顶部提现条进度
    /// </summary>
    private void SetTopPanel()
    {
        m_txtWithdraw.text = (Math.Round(1.0f * PlayerInfo.Instance.redPacketNum / 10000, 2)) + "智力";
        var withdrawCfg = JSON.Parse(PlayerInfo.Instance.getGameCfg("user_withdraw_value")).AsObject;

        int target;
        string surplus, targetStr;
        // SetWithdraw supplies the current withdraw target and both tip strings.
        PlayerInfo.Instance.SetWithdraw(out target, out surplus, out targetStr);
        m_TipSurplus.text = surplus;
        m_TipTarget.text = targetStr;
        // Example: balance 5000 and target 10000 give fill 0.5 and "50%".
        m_bar.fillAmount = 1.0f * PlayerInfo.Instance.redPacketNum / target;
        m_barRate.text = (Math.Round((1.0f * PlayerInfo.Instance.redPacketNum / target) * 100, 2) + "%");
        m_barTarget.text = m_TipTarget.text;
    }
}
