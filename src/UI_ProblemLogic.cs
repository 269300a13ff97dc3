/*
 * Handles the sex and age questionnaire by hand. Each toggle callback first hides every flag child
 * in its group and then shows the flag under the clicked toggle, so at most one flag per group is
 * visible. The groups are kept apart: sex handlers call only HideSex, and age handlers call only
 * HideAge. The window listens for no notifications, and Go closes ProblemWnd without reading any
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ProblemLogic : UI_Problem
{
    /// <summary>
	/// 感兴趣的通知
	/// </summary>
    public override void SetInterestNotify()
    {
        // An empty list means no notifications are routed here.
        mNotificationList = new CLIENT_NOTIFI_ID[0];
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

    }


    /// <summary>
    /// 初始化按钮响应
    /// </summary>
    private void OnInitEvent()
    {
        // Each lambda forwards the toggle and its new state. The handlers ignore that state, so
        // the flag is shown whenever the callback fires, even when a toggle is turned off.
        UIHelper.AddToggleClick(m_boy, (btn, b) => { onBoyBtn(btn, b); });
        UIHelper.AddToggleClick(m_girl, (btn, b) => { onGirlBtn(btn, b); });
        UIHelper.AddToggleClick(m_age12, (btn, b) => { onAge12Btn(btn, b); });
        UIHelper.AddToggleClick(m_age18, (btn, b) => { onAge18Btn(btn, b); });
        UIHelper.AddToggleClick(m_age24, (btn, b) => { onAge24Btn(btn, b); });
        UIHelper.AddToggleClick(m_age30, (btn, b) => { onAge30tn(btn, b); });
        UIHelper.AddToggleClick(m_ageOther, (btn, b) => { onAgeOtherBtn(btn, b); });

        UIHelper.AddButtonClick(m_btnGo, () => { OnGo(); });
    }



    /// <summary>
    /// 初始化显示数据
    /// </summary>
    private void OnInitContext()
    {

    }


    /// <summary>
    /// All five age handlers share this body; they differ only in which toggle is passed in.
    /// </summary>
    private void onAgeOtherBtn(Toggle btn, bool b)
    {
        HideAge();
        UIHelper.SetActive(true, btn.transform.Find("flag"));
    }

    private void onAge30tn(Toggle btn, bool b)
    {
        HideAge();
        UIHelper.SetActive(true, btn.transform.Find("flag"));
    }

    private void onAge24Btn(Toggle btn, bool b)
    {
        HideAge();
        UIHelper.SetActive(true, btn.transform.Find("flag"));
    }

    private void onAge18Btn(Toggle btn, bool b)
    {
        HideAge();
        UIHelper.SetActive(true, btn.transform.Find("flag"));
    }

    private void onAge12Btn(Toggle btn, bool b)
    {
        HideAge();
        UIHelper.SetActive(true, btn.transform.Find("flag"));
    }

    private void onBoyBtn(Toggle btn, bool b)
    {
        HideSex();
        UIHelper.SetActive(true, btn.transform.Find("flag"));
    }

    private void onGirlBtn(Toggle btn, bool b)
    {
        HideSex();
        UIHelper.SetActive(true, btn.transform.Find("flag"));
    }



    /// <summary>
    /// Hides both sex flags so the caller can then show exactly one.
    /// </summary>
    private void HideSex()
    {
        UIHelper.SetActive(false, m_boy.transform.Find("flag"));
        UIHelper.SetActive(false, m_girl.transform.Find("flag"));
    }

    /// <summary>
    /// Hides all five age flags before the clicked one is shown.
    /// </summary>
    private void HideAge()
    {
        UIHelper.SetActive(false, m_age12.transform.Find("flag"));
        UIHelper.SetActive(false, m_age18.transform.Find("flag"));
        UIHelper.SetActive(false, m_age24.transform.Find("flag"));
        UIHelper.SetActive(false, m_age30.transform.Find("flag"));
        UIHelper.SetActive(false, m_ageOther.transform.Find("flag"));
    }

    /// <summary>
    /// No answer is stored or sent here; the window only closes.
    /// </summary>
    private void OnGo()
    {

        UIManager.Instance.CloseWndBy("ProblemWnd");
    }
}
