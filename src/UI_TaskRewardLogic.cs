/*
 * Handles the task reward window. A TaskRewardTaskId notification selects the task and shows its
 * reward. Get claims the reward directly, while double shows a rewarded video whose callback
 * doubles the reward first. Both paths call RequestTaskGain, and the response callback adds the
 * reward, marks the task gained, sends TaskRewardGain and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TaskRewardLogic : UI_TaskReward
{
    /// <summary>
    /// 当前领取任务信息
    /// </summary>
    private TaskData taskData;
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
            CLIENT_NOTIFI_ID.TaskRewardTaskId,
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
        if (notification.NotifyID == CLIENT_NOTIFI_ID.TaskRewardTaskId)
        {
            // Args must be a boxed int task id; taskData stays null until this runs, and both
            // buttons rely on it.
            UpdateReward((int)notification.Args);
        }
    }

    //---------

    /// <summary>
    /// 初始化事件
    /// </summary>
    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnDouble, OnDouble);
        UIHelper.AddButtonClick(m_btnGet, OnGet);
    }

    /// <summary>
    /// 初始化类容
    /// </summary>
    private void OnInitContext()
    {
        UAndAManager.Instance.loadNative();
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="task_id"></param>
    private void UpdateReward(int task_id)
    {
        taskData = PlayerInfo.Instance.TaskDataDic[task_id];
        m_txtReward.text = $"+{(taskData.Rewards / 10000f).ToString()}智力";
    }
    #region 按钮回调

    private void OnDouble()
    {
        UAndAManager.Instance.setBiLog2("mission", "1", "double");
        UAndAManager.Instance.showReward(false, "", VideoRewardGain, "");
    }
    private void VideoRewardGain()
    {
        // Doubles the value on the shared TaskData itself, so the amount credited later, and
        // anything that reads Rewards afterwards, sees the doubled figure.
        taskData.Rewards = taskData.Rewards * 2;
        TaskGain();
    }
    private void OnGet()
    {
        UAndAManager.Instance.setBiLog2("mission", "1", "get");
        TaskGain();
    }

    #endregion

    private void TaskGain()
    {
        // Only the detail id is sent; the amount credited comes from taskData.Rewards in
        // ToGainTask.
        MonoSingleton<HttpManager>.Instance.RequestTaskGain(taskData.TaskDetailId, 0, ToGainTask);
    }
    private void ToGainTask(string arg0)
    {
        //(红包数)
        PlayerInfo.Instance.addRedPacketNum(taskData.Rewards, false);
        //刷新红包数量
        FlyIconManager.Instance.FlyRedPacketIcon(m_btnDouble.transform, PlayerInfo.Instance.tsWithdrawPos, true);

        taskData.IsGain = true;
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.TaskRewardGain);

        UAndAManager.Instance.closeNative();

        MonoSingleton<UIManager>.Instance.CloseWndBy("TaskRewardWnd");
    }
}
