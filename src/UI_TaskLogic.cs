/*
 * Builds and refreshes the task list window. OnInitContext hides the lucky-draw and carve-withdraw
 * rows, draws them once and requests task details. ToTaskDetail then writes the server state into
 * the shared TaskData entries and clones a row for each task not yet gained. Each SubjectFinishNum
 * notification advances every task's progress by one and redraws all rows and both side rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using UnityEngine.Events;

public class UI_TaskLogic : UI_Task
{
    /// <summary>
    /// 任务子项脚本列表
    /// </summary>
    private List<UI_TaskItemCtrl> TaskItemCtrlList;
    /// <summary>
    /// 幸运打卡脚本
    /// </summary>
    private UI_LuckdrawCtrl LuckdrawCtrl;
    /// <summary>
    /// 刻字提现脚本
    /// </summary>
    private UI_CarveWithdrawCtrl CarveWithdrawCtrl;

    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
            CLIENT_NOTIFI_ID.SubjectFinishNum,
        };
    }

    public override void OnMemberVars()
    {
        // Holds every row cloned by ToTaskDetail so that UpdateTaskDetail can redraw them.
        TaskItemCtrlList = new List<UI_TaskItemCtrl>();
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
        if (notification.NotifyID == CLIENT_NOTIFI_ID.SubjectFinishNum)
        {
            UpdateTaskDetail();
        }
    }

    //---------

    /// <summary>
    /// 初始化事件
    /// </summary>
    private void OnInitEvent()
    {

    }

    /// <summary>
    /// 初始化类容
    /// </summary>
    private void OnInitContext()
    {
        // The two side rows are hidden, yet they are still given fresh data here and on each
        // progress update.
        UIHelper.SetActive(false, m_itemLuckdraw);
        UIHelper.SetActive(false, m_itemCarveWithdraw);

        LuckdrawCtrl = m_itemLuckdraw.GetComponent<UI_LuckdrawCtrl>();
        LuckdrawCtrl.UpdateData();
        CarveWithdrawCtrl = m_itemCarveWithdraw.GetComponent<UI_CarveWithdrawCtrl>();
        CarveWithdrawCtrl.UpdateData();


        // ToTaskDetail runs when the response arrives, and the rows appear only then.
        MonoSingleton<HttpManager>.Instance.RequestTaskDetail(1, 30, null, ToTaskDetail,PlayerInfo.Instance.TaskList);
    }
    /// <summary>
    /// 获取任务信息
    /// </summary>
    /// <param name="jsonStr"></param>
    private void ToTaskDetail(string jsonStr)
    {
        JsonData jd = JsonMapper.ToObject(jsonStr);
        // An empty data array shows a tip and builds no rows.
        if (jd["data"].Count == 0)
        {
            UIHelper.ShowTips("等待服务器更新数据");
            return;
        }

        for (int i = 0; i < jd["data"].Count; i++)
        {
            // Each field is read through ToString and then int.Parse, so a non-numeric value
            // throws and ends the loop, leaving the later tasks unprocessed.
            int gain = int.Parse(jd["data"][i]["gain"].ToString());//1：领取，0：未领取
            int finish = int.Parse(jd["data"][i]["finish"].ToString());//任务领取状态（1：已完成；0：未完成）
            int taskId = int.Parse(jd["data"][i]["taskId"].ToString());//任务id
            int totalFinishNum = int.Parse(jd["data"][i]["totalFinishNum"].ToString());//任务完成数量
            int Id = int.Parse(jd["data"][i]["id"].ToString());//任务详情id

            // The server's taskId must already be a TaskDataDic key; the state is written into
            // that shared object before any row reads it.
            TaskData taskData = PlayerInfo.Instance.TaskDataDic[taskId];
            taskData.IsGain = gain == 1;
            taskData.IsFinish = finish == 1;
            taskData.FinishNum = totalFinishNum;
            taskData.TaskDetailId = Id;
            // Gained tasks still have their data updated but get no row.
            if (taskData.IsGain == false)
            {
                Transform itemTrans = Instantiate(m_item.transform);
                itemTrans.SetParent(m_Content.transform);
                itemTrans.gameObject.SetActive(true);
                // Reset after SetParent so the layout starts from the content's origin at unit
                // scale.
                itemTrans.localPosition = new Vector3(0, 0, 0);
                itemTrans.localScale = new Vector3(1, 1, 1);

                UI_TaskItemCtrl taskItemCtrl = itemTrans.GetComponent<UI_TaskItemCtrl>();
                taskItemCtrl.Init(this, taskId);
                taskItemCtrl.UpdateData();
                TaskItemCtrlList.Add(taskItemCtrl);
            }
        }


    }
    /// <summary>
    /// 更新任务进度
    /// </summary>
    private void UpdateTaskDetail()
    {
        // Every TaskDataDic entry gains one, including gained tasks that have no row: FinishNum 9
        // of TaskNum 10 becomes 10 and sets IsFinish. Values are not capped, so a further update
        // shows 11/10.
        foreach (var item in PlayerInfo.Instance.TaskDataDic)
        {
            item.Value.FinishNum += 1;
            if (item.Value.FinishNum >= item.Value.TaskNum)
            {
                item.Value.IsFinish = true;
            }
        }

        // Redraws after the data update so gain buttons appear for newly finished tasks; hidden
        // rows are redrawn too.
        foreach (UI_TaskItemCtrl taskItemCtrl in TaskItemCtrlList)
        {
            taskItemCtrl.UpdateData();
        }

        LuckdrawCtrl.UpdateData();
        CarveWithdrawCtrl.UpdateData();
    }
}
