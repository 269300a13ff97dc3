/*
 * Runs the cash-out screen. OnMemberVars parses the tier tables from game config. Ready then
 * builds one item per tier in PlayerInfo.WithList and selects the default tier. updateCondition
 * checks the selected tier, storing whether it may be requested in isWithdraw and the reason in
 * strHint. A request needs a non-empty open id first, then showReward, whose callback starts a
 * server check, then a create call, then a fresh record fetch that refreshes every item.
 * Notifications re-run the header, head-image and record refreshes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

/// <summary>
/// 提现转发界面
/// </summary>
public class UI_WithdrawLogic : UI_Withdraw
{
    /// <summary>
    /// Key of the selected tier. It starts at 10 and CreateWithdrawList selects it, so WithList
    /// must contain 10, because OnWithdrawItem indexes WithdrawItemDic with it.
    /// </summary>
    private int iChoose = 10;
    /// <summary>
    /// Each table is a JSON object keyed by the tier number as a string: value holds the required
    /// balance in raw units, level the required correct-answer count, and grade the required grade.
    /// </summary>
    private JSONNode user_withdraw_value;
    private JSONNode user_withdraw_level;
    private JSONNode user_withdraw_limit;
    private JSONNode user_withdraw_grade;

    /// <summary>
    /// Maps a tier key to its list item. CreateWithdrawList fills it, and RefreshMyPanel adds the
    /// timed tier under key 60.
    /// </summary>
    private Dictionary<int, UI_WithdrawItemCtrl> WithdrawItemDic;

    /// <summary>
    /// Result of the last updateCondition call. OnWithdraw acts on these, so they describe
    /// whichever tier was evaluated most recently.
    /// </summary>
    bool isWithdraw;
    string strHint;

    int clickNum;

    private UI_WithdrawItemCtrl uiWithdrawItemCtrl;

    private UI_LuckdrawCtrl LuckdrawCtrl;

    //注册关心的事件
    public override void SetInterestNotify()
    {
        // Only notification IDs listed here are delivered to HandleNotification.
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
            CLIENT_NOTIFI_ID.wx_bind,
            CLIENT_NOTIFI_ID.add_RedPacketNum_Success,
            CLIENT_NOTIFI_ID.RefreshMy,
            CLIENT_NOTIFI_ID.SubjectFinishNum
        };
    }
 

    /// <summary>
    /// 初始化界面成员变量
    /// </summary>
    public override void OnMemberVars()
    {
        // CreateWithdrawList and updateCondition index the dictionary and these tables, so they
        // must be filled before Ready runs.
        WithdrawItemDic = new Dictionary<int, UI_WithdrawItemCtrl>();

        string jsonuser_withdraw_value = PlayerInfo.Instance.getGameCfg("user_withdraw_value");
        // AsObject lets values be read by string key, for example user_withdraw_value["10"].
        user_withdraw_value = JSON.Parse(jsonuser_withdraw_value).AsObject;

        string jsonuser_level = PlayerInfo.Instance.getGameCfg("withdraw_level");
        user_withdraw_level = JSON.Parse(jsonuser_level).AsObject;

        string jsonuser_grade = PlayerInfo.Instance.getGameCfg("withdraw_grade");
        user_withdraw_grade = JSON.Parse(jsonuser_grade).AsObject;

        string jsonuser_withdraw_limit = PlayerInfo.Instance.getGameCfg("user_withdraw_limit");
        user_withdraw_limit = JSON.Parse(jsonuser_withdraw_limit).AsObject;
    }

    //准备创建
    public override void Ready()
    {
        // Buttons are wired first, then the content is built, which also selects the default tier.
        OnInitEvent();
        OnInitContext();
    }

    //销毁
    public override void OnClear()
    {
    }

    //处理事件
    public override void HandleNotification(NotifyArgs notification)
    {
        if (notification.NotifyID == CLIENT_NOTIFI_ID.add_RedPacketNum_Success)
        {
            // The header texts are redrawn and the chosen tier's conditions checked again.
            UpdateMyInfo();
            updateCondition(iChoose);
        }
        else if (notification.NotifyID == CLIENT_NOTIFI_ID.wx_bind)
        {
            // After a bind, the head image is fetched and the login window that OnWithdraw opened
            // is closed.
            setWx();
            UIManager.Instance.CloseWndBy("WeChatLoginWnd");
        }
        else if (notification.NotifyID == CLIENT_NOTIFI_ID.RefreshMy)
        {
            RefreshMyPanel();
        }
    }

    //事件处理
    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnWithdraw, () => OnWithdraw());
        UIHelper.AddButtonClick(m_withdrawLog, () => OnWithdrawLog());
        UIHelper.AddButtonClick(m_btnSetup, () => OnSetup());
    }

 

    /// <summary>
    /// 初始化
    /// </summary>
    private void OnInitContext()
    {
        UAndAManager.Instance.setBiLog2("layer_withdraw", "1", "show");
        CreateWithdrawList();
        UpdateMyInfo();
        setWx();
        // The component is fetched from m_Luckdraw and told to refresh its data.
        LuckdrawCtrl = m_Luckdraw.GetComponent<UI_LuckdrawCtrl>();
        LuckdrawCtrl.UpdateData();
    }

    /// <summary>
    /// 初始化红包列表
    /// </summary>
    private void CreateWithdrawList()
    {
        int money = PlayerInfo.Instance.redPacketNum;
        Transform tf = m_RedPackageItem.transform;

        for (int i = 0; i < PlayerInfo.Instance.WithList.Count; i++)
        {
            int choose = PlayerInfo.Instance.WithList[i];

            // Each clone of the template is parented under m_RedContent, with position and scale
            // reset, and then activated.
            Transform item = Instantiate(tf);

            item.transform.SetParent(m_RedContent.transform);
            item.transform.localPosition = new Vector3(0, 0, 0);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.gameObject.SetActive(true);
            UI_WithdrawItemCtrl uiWithdrawItem = item.GetComponent<UI_WithdrawItemCtrl>();
            // The required amount is read by the tier number as a string key, so every WithList
            // entry must have a key in user_withdraw_value.
            uiWithdrawItem.Init(this, (int) user_withdraw_value[choose.ToString()], choose);

            WithdrawItemDic[choose] = uiWithdrawItem;
        }

        ///默认选择
        OnWithdrawItem(iChoose);
    }


    //绑定微信
    private void onBindWx()
    {
        // If the chat app is missing, a tip is shown and login is not started.
        if (!UAndAManager.Instance.isWXAppInstalled())
        {
            UIHelper.ShowTips("没有安装微信哦！");
            return;
        }

        UAndAManager.Instance.wxLogin();
    }

    private void setWx()
    {
        // An empty open id means no account is linked, so there is no head image to fetch.
        if (PlayerInfo.Instance.wxopenId != "")
        {
            StartCoroutine(DownSprite());
        }
    }

    private IEnumerator DownSprite()
    {
        // The head image is downloaded from wxImgUrl; DownloadHandlerTexture(true) keeps the
        // texture readable.
        UnityWebRequest wr = new UnityWebRequest(PlayerInfo.Instance.wxImgUrl);
        DownloadHandlerTexture texD1 = new DownloadHandlerTexture(true);
        wr.downloadHandler = texD1;

        yield return wr.SendWebRequest();

        int texW = 1920;
        int texH = 1080;

        // Unless there was a network or HTTP error, the downloaded texture becomes a full-size
        // sprite pivoted at its centre.
        if (!wr.isNetworkError && !wr.isHttpError)
        {
            Texture2D tex1 = new Texture2D(texW, texH);

            tex1 = texD1.texture;

            Sprite sp = Sprite.Create(tex1, new Rect(0, 0, tex1.width, tex1.height), new Vector2(0.5f, 0.5f));
            m_Head.sprite = sp;
        }
        wr.Dispose();
    }

    /// <summary>
    /// 更新 我的界面
    /// </summary>
    private void UpdateMyInfo()
    {
        // The grade comes from the subject table entry for the owner's current subject id.
        m_txtGrade.text = "LV." + TableManager.Instance.GetPSubjectByKey(
            UserManager.Instance.Owner.uSubject.Id).grade.ToString();
        // The balance is stored in raw units, divided by 10000 and rounded to two places; for
        // example, 25000 shows as 2.5.
        m_txtRedPackage.text = "<color=black>现金帐户:</color>" +
                               Math.Round((PlayerInfo.Instance.redPacketNum / 10000.0f), 2) + "智力";
        m_txtID.text = "ID:" + PlayerInfo.Instance.user_uid;
    }

    /// <summary>
    /// Unhighlights the old item, highlights the new one and recomputes its conditions. While
    /// iChoose is above zero, the old key must be present in WithdrawItemDic.
    /// </summary>
    public void OnWithdrawItem(int choose)
    {
        if (iChoose > 0)
        {
            WithdrawItemDic[iChoose].Show(false);
        }

        iChoose = choose;
        WithdrawItemDic[iChoose].Show(true);
        //提现条件显示
        updateCondition(choose); ;
    }

    /// <summary>
    /// 校验红包领取记录
    /// </summary>
    /// <param name="choose">校验的红包</param>
    public bool CheckLog(int choose)
    {
        // Returns false as soon as any record's choose field equals the tier, meaning it was
        // already requested. An empty record list returns true.
        for (int i = 0; i < PlayerInfo.Instance.infoLog.Count; i++)
        {
            if (int.Parse(PlayerInfo.Instance.infoLog[i]["choose"].ToString()) == choose)
            {
                return false;
            }
        }

        return true;
    }

    private void updateCondition(int choose)
    {
        // Checks run in order: balance, then grade, then correct answers. The first unmet check
        // sets the hint and the progress bar. The grade and answer checks apply only when the
        // tier's entry in that table converts to true.
        string chooseStr = choose.ToString();
        // fmoney is the required amount in raw units and mf is that amount divided by 10000, so
        // 50000 becomes 5.
        float fmoney = (float) user_withdraw_value[chooseStr];

        float mf = fmoney / 10000.0f;
        m_txtWithTitle.text = mf + "智力提现条件：";

        int redMoney = PlayerInfo.Instance.redPacketNum;

        //判断是否可以提

        float grade = TableManager.Instance.GetPSubjectByKey(UserManager.Instance.Owner.uSubject.Id).grade;
        int maxWinCount = UserManager.Instance.Owner.uSubject.MaxWinCount;

        if (CheckLog(choose))
        {
            UIHelper.SetActive(true, m_barWithBg);

            // Example: with 50000 needed and 20000 held, the bar fills to 0.4 and the text shows
            // 40%.
            if (redMoney < (int) user_withdraw_value[chooseStr])
            {
                isWithdraw = false;


                strHint = "需要" +  mf + "智力，当前只有" + Math.Round((redMoney / 10000.0f), 2) +  "智力";


                m_txtWithContent.text = strHint;
                m_barWith.fillAmount = redMoney * 1.0f / fmoney;
                m_txtWithNum.text = Math.Round(((redMoney * 1.0f / fmoney) * 100.0f), 2) + "%";
            }
            else if (user_withdraw_grade[chooseStr] && grade < (float) user_withdraw_grade[chooseStr])
            {
                // Example: grade 3 against a required 5 gives a fill of 0.6 and 60%.
                isWithdraw = false;
                strHint = "需要等级达到" +user_withdraw_grade[chooseStr].Value.ToString() + "级，当前只有" + grade + "级";
                m_txtWithContent.text = strHint;
                m_barWith.fillAmount = grade / (float) user_withdraw_grade[chooseStr];
                m_txtWithNum.text = Math.Round(((grade / (float) user_withdraw_grade[chooseStr]) * 100.0f), 2) + "%";
            }
            else if (user_withdraw_level[chooseStr] && maxWinCount < (int) user_withdraw_level[chooseStr])
            {
                // Example: 30 correct against a required 100 gives a fill of 0.3 and 30%.
                isWithdraw = false;

                strHint = "需要答对" + user_withdraw_level[chooseStr].Value + "道题，当前只答对" + maxWinCount + "道";
                m_txtWithContent.text = strHint;
                m_barWith.fillAmount = 1.0f * maxWinCount / (int) user_withdraw_level[chooseStr];
                m_txtWithNum.text = Math.Round(((1.0f * maxWinCount / (int) user_withdraw_level[chooseStr]) * 100.0f), 2) +
                                    "%";
            }
            else
            {
                // This is the only branch that sets isWithdraw to true; it is reached only when
                // every check passes.
                isWithdraw = true;
                UIHelper.SetActive(false, m_barWithBg);
                m_txtWithContent.text = "条件已满足，请提现";
            }
        }
        else
        {
            // A tier already present in infoLog cannot be requested again, and the bar is hidden.
            isWithdraw = false;
            strHint = "已提现，试试其它档位吧";
            UIHelper.SetActive(false, m_barWithBg);
            m_txtWithContent.text = strHint;
        }
    }

    /// <summary>
    /// 获取登录记录
    /// </summary>
    private void OnWithdrawLog()
    {
        // The log window is shown with the cached records, without a new fetch.
        GameObject go = UIManager.Instance.OpenWndBy("WithDrawLogWnd");
        go.GetComponent<UI_WithDrawLogLogic>().Show(PlayerInfo.Instance.infoLog);
    }

    private void OnWithdraw()
    {
        // An account link is required first. The login window opened here is closed by the wx_bind
        // notification.
        if (PlayerInfo.Instance.wxopenId == "")
        {
            UIHelper.ShowTips("需要绑定微信哦！");
            UIManager.Instance.OpenWndBy("WeChatLoginWnd");
            return;
        }

        if (isWithdraw)
        {
            // findHBWithdraw is passed as the showReward callback, so the server check starts only
            // when that call invokes it.
            UAndAManager.Instance.showReward(false, "", findHBWithdraw);
        }
        else
        {
            UIHelper.ShowTips(strHint);
        }
    }

    /// <summary>
    /// 验证是否能提现
    /// </summary>
    private void findHBWithdraw()
    {
        // Sends the selected tier and its required amount as a float. The 5 is passed unchanged
        // here and in the create request.
        HttpManager.Instance.RequestFindAccountWithdraw(iChoose, (float) user_withdraw_value[iChoose + ""],
            5, findSuccess);
    }


    /// <summary>
    /// 验证通过，开始提现
    /// </summary>
    /// <param name="jsonStr"></param>
    private void findSuccess(string jsonStr)
    {
        JsonData msg = JsonMapper.ToObject(jsonStr);

        // Any code other than 200 shows the server message and stops, so no create request is
        // sent.
        if (int.Parse(msg["code"].ToString()) != 200
        )
        {
            UIHelper.ShowTips(msg["msg"].ToString());
            return;
        }

        // The same required amount is sent as an int.
        int fmoney = (int) user_withdraw_value[iChoose + ""];
        HttpManager.Instance.RequestCreateAccountWithDrawApply(iChoose, fmoney, 5,
            createSuccess);
    }

    private void createSuccess(string jsonStr)
    {
        JsonData msg = JsonMapper.ToObject(jsonStr);

        if (int.Parse(msg["code"].ToString()) != 200
        )
        {
            UIHelper.ShowTips(msg["msg"].ToString());

            return;
        }

        string withDrawal = iChoose + "";

        // The tier is marked locally before the records are fetched again.
        PlayerInfo.Instance.WithDicLog[iChoose] = true;

        // The logged amount is the tier value divided by 10000.
        float withDrawalNum = (float) user_withdraw_value[withDrawal] / 10000.0f;

        UAndAManager.Instance.setBiLog2("layer_withdraw", withDrawalNum.ToString(), "withdraw");


        UIHelper.ShowTips("提现成功，优先审批中~");

        PlayerPrefs.SetString("Var_GetNewGift", "1");
        //更新红包数量
        PlayerInfo.Instance.getRedPacketNum();
        // Fetching the records refreshes every item and the chosen tier's conditions through
        // updateLogList.
        HttpManager.Instance.RequestWithDrawRecord(updateLogList);
    }

    private void updateLogList(string jsonStr)
    {
        JsonData msg = JsonMapper.ToObject(jsonStr);
        // Replaces the cached records with the data array, which CheckLog reads.
        PlayerInfo.Instance.infoLog = msg["data"];
        UpdateWithdrawList();
        updateCondition(iChoose);
    }

    private void UpdateWithdrawList()
    {
        for (int i = 0; i < PlayerInfo.Instance.WithList.Count; i++)
        {
            // Indexes by each WithList tier, so every one must have been created by
            // CreateWithdrawList.
            WithdrawItemDic[PlayerInfo.Instance.WithList[i]].UpdateInfo();
        }
    }

    public void RefreshMyPanel()
    {
        // The timed tier is shown only while WithdrawGearTime is in the future. Its required
        // amount, WithdrawGear times 10000, is written into the value table under key 60, so the
        // condition checks and requests treat it like any other tier.
        if (UserManager.Instance.Owner.uSubject.WithdrawGearTime > Util.NowUnixTime())
        {
            UIHelper.SetActive(true, m_ItemTime);
            user_withdraw_value[60.ToString()] = UserManager.Instance.Owner.uSubject.WithdrawGear * 10000;
            uiWithdrawItemCtrl = m_ItemTime.GetComponent<UI_WithdrawItemCtrl>();
            uiWithdrawItemCtrl.InitTime(this);
            WithdrawItemDic[60] = uiWithdrawItemCtrl;
        }
        else
        {
            UIHelper.SetActive(false, m_ItemTime);
        }

        // The draw timer stays visible while it runs. Once it has expired, if LuckdrawGearIndex
        // exceeds LuckdrawGetIndex, a new 600-second timer starts and is saved through
        // MaybeChanged.
        if (UserManager.Instance.Owner.uSubject.LuckdrawTimer > Util.NowUnixTime())
        {
            UIHelper.SetActive(true, m_LuckTime);
        }
        else if (UserManager.Instance.Owner.uSubject.LuckdrawGearIndex >
                 UserManager.Instance.Owner.uSubject.LuckdrawGetIndex)
        {
            UserManager.Instance.Owner.uSubject.LuckdrawTimer = Util.NowUnixTime() + Const.Var_LuckdrawTime;
            UserManager.Instance.MaybeChanged();
            UIHelper.SetActive(true, m_LuckTime);
        }
        else
        {
            UIHelper.SetActive(false, m_LuckTime);
        }

        UAndAManager.Instance.setBiLog2("layer_withdraw", "1", "show");


        // Records are fetched again, and the current tier is then reselected so its conditions are
        // checked against the new list.
        HttpManager.Instance.RequestWithDrawRecord(getLogListRefresh);
    }

    private void getLogListRefresh(string jsonStr)
    {
        JsonData msg = JsonMapper.ToObject(jsonStr);
        PlayerInfo.Instance.infoLog = msg["data"];
        OnWithdrawItem(iChoose);
    }

    private void OnSetup()
    {
        UIManager.Instance.OpenWndBy("SetupWnd");
    }
}
