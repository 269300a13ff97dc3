/*
 * Shows a doubled-reward toast from a TostVideo notification and closes TostVideoWnd one second
 * after Ready, whether or not any text was set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UI_TostVideoLogic : UI_TostVideo
{
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
            CLIENT_NOTIFI_ID.TostVideo,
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
        if (notification.NotifyID == CLIENT_NOTIFI_ID.TostVideo)
        {
            // Args must be a boxed float; a boxed int makes this unboxing cast throw.
            float reward = (float)notification.Args;
            // The reward is scaled down by 10000 and shown with two decimals, so 15000 reads 1.50.
            m_txtTost.text = $"获得翻倍奖励+{(reward / 10000f).ToString("F2")}智力";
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
        // The timer starts at Ready, not when the text arrives.
        StartCoroutine(WaitAndDestroy());
    }

    IEnumerator WaitAndDestroy()
    {
        yield return new WaitForSeconds(1f);
        MonoSingleton<UIManager>.Instance.CloseWndBy("TostVideoWnd");
    }
}
