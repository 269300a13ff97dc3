/*
 * Fills the daily task window. It copies the player's day-task dictionary into parallel key and
 * target lists, asks the server for task details for those keys, and binds each returned entry to
 * a prebuilt row "Item0", "Item1", and so on, setting its progress, state and go button. A row
 * sends a claim request only when its finish count has reached its target. The reply to that claim
 * opens the lottery window and closes this one.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_DayWithdrawLogic : UI_DayWithdraw
{
    /// <summary>
    /// Filled in the dictionary's enumeration order, which is also the order of the keys sent to
    /// the server.
    /// </summary>
    List<int> KeyList;//dayTask的key
    /// <summary>
    /// Targets are read back by response index, so the response entries must come in the same order
    /// as these lists.
    /// </summary>
    List<int> ValueList;//dayTask的key对应的int
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[0];
    }

    public override void OnMemberVars()
    {
        KeyList = new List<int>();
        ValueList = new List<int>();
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
        UIHelper.AddButtonClick(m_Close, () =>
        {
            OnClose();
        });
    }
    private void OnInitContext()
    {
        foreach (KeyValuePair<int, int> item in PlayerInfo.Instance.TaskDayDic)
        {
            KeyList.Add(item.Key);
            ValueList.Add(item.Value);
        }
        MonoSingleton<HttpManager>.Instance.RequestTaskDetail(1, 30, null,
            ToTaskDetail, KeyList);
    }
    #endregion

    private void ToTaskDetail(string jsonStr)
    {
        JsonData jd = JsonMapper.ToObject(jsonStr);
        // An empty list shows a waiting tip and leaves every row untouched.
        if (jd["data"].Count == 0)
        {
            UIHelper.ShowTips("等待服务器更新数据");
            return;
        }
        for (int i = 0; i < jd["data"].Count; i++)
        {
            int gain = int.Parse(jd["data"][i]["gain"].ToString());
            int finish = int.Parse(jd["data"][i]["finish"].ToString());
            int taskId = int.Parse(jd["data"][i]["taskId"].ToString());
            int finishNum = int.Parse(jd["data"][i]["finishNum"].ToString());
            // Copy of i for the click closure. gain, finishNum and the id are declared inside each
            // iteration, so each button keeps its own values.
            int num = i;
            int taskDetailId = int.Parse(jd["data"][i]["id"].ToString());
            // A row must exist for each response index, because Transform.Find returns null for a
            // missing child.
            Transform child = m_root.transform.Find("Item" + i);
            //底部文字
            child.Find("txtRate").GetComponent<Text>().text = string.Format("<color=red>{0}</color>/{1}", finishNum, ValueList[i]);
            string gainStr = "未完成";
            // A claimed task shows 已领取 whatever finish holds. Otherwise finish decides between
            // done and not done.
            if (gain == 1)
            {
                gainStr = "<color=red>已领取</color>";
            }
            else if (finish == 1)
            {
                gainStr = "<color=red>已完成</color>";
            }
            child.Find("txtState").GetComponent<Text>().text = gainStr;
            Button btn = child.Find("btnGo").GetComponent<Button>();
            if (finish == 1)
            {
                MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(btn.GetComponent<Image>(), "sprite_atlas", "UI_Pic", "BtnWithYes");
            }
            else
            {
                MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(btn.GetComponent<Image>(), "sprite_atlas", "UI_Pic", "BtnWithNo");
            }
            btn.onClick.AddListener(() =>
            {
                if (gain == 1)
                {
                    UIHelper.ShowTips("已领取");
                }
                else
                {
                    // Example: a target of 10 and a finishNum of 7 show a tip asking for 3 more
                    // correct answers.
                    if (finishNum < ValueList[num])
                    {
                        UIHelper.ShowTips("继续答对" + (ValueList[num] - finishNum) + "道题可以抽奖哦");
                    }
                    else
                    {
                        MonoSingleton<HttpManager>.Instance.RequestTaskGain(taskDetailId, 0,
           ToGainTask);
                    }
                }
            });
        }
    }

    private void ToGainTask(string arg0)
    {
        MonoSingleton<UIManager>.Instance.OpenWndBy("LuckDrawWnd");
        OnClose();
    }

    private void OnClose()
    {
        MonoSingleton<UIManager>.Instance.CloseWndBy("DayWithdrawWnd");
    }

}
