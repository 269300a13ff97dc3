/*
 * Keeps the player's client-side state in one shared instance: login data, the currency balance,
 * task and withdraw tables, and prop lists. SetGameCfg builds the task and withdraw tables from
 * the game config. Until it runs, those tables are empty and SetWithdraw finds no target. A
 * balance increase shows in redPacketNum before HttpManager has answered. getRedPacketNum later
 * overwrites that figure with the server's amount once the reply arrives.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 玩家信息：登录与配置得到的数据、红包余额（1/10000 单位）、任务与提现档位、道具
/// </summary>
public class PlayerInfo : Singleton<PlayerInfo>
{
    /// <summary>
    /// Both account requests pass this id, so balance reads and changes go to the same account.
    /// </summary>
    const int CURRENCY_ID = 5;  //现金帐户
    const int CHANGE_TYPE = 1;  //收入

    public int appId = 111;
    public string appVersion = "1.0.0";
    public string divceID = "";
    public string downloadUrl = "";
    public string fullName = "";
    public string user_uid = "";
    public string user_uuid = "";
    public string userPhone = "";
    public string wxopenId = "";
    public string wxImgUrl = "";
    public string tokenId = "";
    public bool isRegister;
    public JsonData userInfo;
    public float gold;
    public float ecpmRate;
    public int power;
    public string createTime;
    public string currentTime;
    public DateTime CurrentDateTime;
    public int openServeDay;
    public List<float> ecpmList = new List<float>();
    public JsonData gameCfg;
    public string reallyData;

    /// <summary>
    /// 红包余额
    /// </summary>
    public int redPacketNum;

    //任务 id → 任务
    public Dictionary<int, TaskData> TaskDataDic = new Dictionary<int, TaskData>();
    //幸运抽奖档次的任务 id（依次）
    public List<int> TaskWithdraw = new List<int>();
    //任务界面的任务 id
    public List<int> TaskList = new List<int>();
    //每日任务 id → 目标数
    public Dictionary<int, int> TaskDayDic = new Dictionary<int, int>();

    //提现档位（依次），档位 → 金额 / 答对题数 / 等级
    public List<int> WithList = new List<int>();
    public Dictionary<int, int> WithDic = new Dictionary<int, int>();
    public Dictionary<int, int> WithLevelDic = new Dictionary<int, int>();
    public Dictionary<int, int> WithGradeDic = new Dictionary<int, int>();
    //本次已提现的档位
    public Dictionary<int, bool> WithDicLog = new Dictionary<int, bool>();
    //提现记录（服务器返回的数组）
    public JsonData infoLog = NewArray();

    public Dictionary<int, JsonData> userPropDic = new Dictionary<int, JsonData>();
    public Dictionary<int, JsonData> gamePropDic = new Dictionary<int, JsonData>();

    /// <summary>
    /// 红包飞向的位置
    /// </summary>
    public Transform tsWithdrawPos;

    /// <summary>
    /// Typing the empty JsonData as an array makes it behave as an empty list (Count 0) before any
    /// server data fills it.
    /// </summary>
    static JsonData NewArray()
    {
        JsonData jd = new JsonData();
        jd.SetJsonType(JsonType.Array);
        return jd;
    }

    /// <summary>
    /// Sets power to the given value instead of adding to it.
    /// </summary>
    public void updatePower(int reward)
    {
        power = reward;
    }

    /// <summary>
    /// 配置里某项的 JSON 文本
    /// </summary>
    public string getGameCfg(string key)
    {
        // gameCfg must already be set and must hold the key. Otherwise the lookup throws instead
        // of returning null.
        return gameCfg[key].ToString();
    }

    /// <summary>
    /// 由游戏配置生成任务表和提现档位（每次重新生成）
    /// </summary>
    public void SetGameCfg(JsonData config)
    {
        // The tables are replaced, not cleared, so a reference taken to an old collection keeps
        // the old data.
        TaskDataDic = new Dictionary<int, TaskData>();
        TaskWithdraw = new List<int>();
        TaskList = new List<int>();
        TaskDayDic = new Dictionary<int, int>();
        // Each config entry is itself JSON text, which is why it is turned into a string and
        // parsed a second time.
        JsonData tasks = JsonMapper.ToObject(config["task"].ToString());
        for (int i = 0; i < tasks.Count; i++)
        {
            TaskData taskData = AddTask(tasks[i]);
            TaskList.Add(taskData.TaskId);
            // For example, task 2101 with num 5 gives TaskDayDic[2101] = 5.
            TaskDayDic[taskData.TaskId] = taskData.TaskNum;
        }
        JsonData gears = JsonMapper.ToObject(config["task_withdraw"].ToString());
        for (int i = 0; i < gears.Count; i++)
        {
            // Gear tasks share TaskDataDic with the daily tasks, so a gear with the same id as a
            // daily task replaces it.
            TaskData taskData = AddTask(gears[i]);
            taskData.IsWithdraw = true;
            TaskWithdraw.Add(taskData.TaskId);
        }

        WithList = new List<int>();
        WithDic = new Dictionary<int, int>();
        WithLevelDic = new Dictionary<int, int>();
        WithGradeDic = new Dictionary<int, int>();
        JsonData value = JsonMapper.ToObject(config["user_withdraw_value"].ToString());
        JsonData level = JsonMapper.ToObject(config["withdraw_level"].ToString());
        JsonData grade = JsonMapper.ToObject(config["withdraw_grade"].ToString());
        // WithList keeps the key order of user_withdraw_value, and SetWithdraw walks the tiers in
        // that order.
        foreach (string key in value.Keys)
        {
            // Keys are tier numbers written as text. A non-numeric key makes int.Parse throw and
            // leaves the tables partly filled.
            int choose = int.Parse(key);
            WithList.Add(choose);
            WithDic[choose] = int.Parse(value[key].ToString());
            //没有要求的档位为 0
            WithLevelDic[choose] = level.ContainsKey(key) ? int.Parse(level[key].ToString()) : 0;
            WithGradeDic[choose] = grade.ContainsKey(key) ? int.Parse(grade[key].ToString()) : 0;
        }
    }

    /// <summary>
    /// id, num and reward must parse as integers. A later entry with the same id replaces the
    /// earlier one.
    /// </summary>
    TaskData AddTask(JsonData item)
    {
        TaskData taskData = new TaskData();
        taskData.TaskId = int.Parse(item["id"].ToString());
        taskData.Title = item["title"].ToString();
        taskData.TaskNum = int.Parse(item["num"].ToString());
        taskData.Rewards = int.Parse(item["reward"].ToString());
        TaskDataDic[taskData.TaskId] = taskData;
        return taskData;
    }

    /// <summary>
    /// 增加红包：本地立即增加并上报服务器；bSync 为 true 时上报后取服务器余额
    /// </summary>
    public void addRedPacketNum(int num, bool bSync)
    {
        // The local figure rises and the notification goes out without waiting for the server's
        // reply.
        redPacketNum += num;
        MonoSingleton<HttpManager>.Instance.RequestChangeAccount(num, CHANGE_TYPE, CURRENCY_ID, (s) =>
        {
            // When bSync is false, the reply is ignored and the local figure stands.
            if (bSync)
            {
                getRedPacketNum();
            }
        });
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.add_RedPacketNum_Success);
    }

    /// <summary>
    /// 从服务器取红包余额
    /// </summary>
    public void getRedPacketNum()
    {
        MonoSingleton<HttpManager>.Instance.RequestFindAccount(CURRENCY_ID, (jsonStr) =>
        {
            JsonData jd = JsonMapper.ToObject(jsonStr);
            // A reply without data leaves the balance unchanged and sends no notification.
            if (jd.ContainsKey("data"))
            {
                redPacketNum = int.Parse(jd["data"]["amount"].ToString());
                Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.add_RedPacketNum_Success);
            }
        });
    }

    /// <summary>
    /// 下一个未达到且未提现的档位：target 金额，surplus 还差多少，targetStr 目标文字
    /// </summary>
    public void SetWithdraw(out int target, out string surplus, out string targetStr)
    {
        target = 0;
        // Example: amounts 3000 and 100000 with a balance of 5000 and neither tier withdrawn. 3000
        // is not above 5000, so the loop stops at 100000. If no tier qualifies, target ends as the
        // last tier's amount.
        for (int i = 0; i < WithList.Count; i++)
        {
            target = WithDic[WithList[i]];
            if (target > redPacketNum && !WithDicLog.ContainsKey(WithList[i]))
            {
                break;
            }
        }
        // Math.Max keeps the gap from going below zero. A gap of 95000 shows as "还差9.5智力可提现".
        surplus = "还差" + Math.Round(Math.Max(0, target - redPacketNum) / 10000f, 2) + "智力可提现";
        targetStr = Math.Round(target / 10000f, 2) + "智力";
    }

    public void SetUserProp(JsonData data)
    {
        // The whole table is rebuilt from the array, and each item must carry a numeric propId.
        userPropDic = new Dictionary<int, JsonData>();
        for (int i = 0; i < data.Count; i++)
        {
            SetProp(data[i]);
        }
    }

    public JsonData GetUserProp(int propId)
    {
        JsonData prop;
        // A prop with no entry gives null.
        return userPropDic.TryGetValue(propId, out prop) ? prop : null;
    }

    public void SetProp(JsonData prop)
    {
        // Adds or replaces one prop by its id, so a reply for a single prop updates the table in
        // place.
        userPropDic[int.Parse(prop["propId"].ToString())] = prop;
    }

    public void setGameProp(JsonData data)
    {
        // Same rebuild as SetUserProp, but for the game's prop definitions.
        gamePropDic = new Dictionary<int, JsonData>();
        for (int i = 0; i < data.Count; i++)
        {
            gamePropDic[int.Parse(data[i]["propId"].ToString())] = data[i];
        }
    }
}
