/*
 * Shows a tip passed with TIP_OPEN, waits 1.5 seconds, fades the CanvasGroup out over half a
 * second, then closes TipWnd.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UI_TipLogic : UI_Tip
{
    private CanvasGroup canvasGroup;

    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
            CLIENT_NOTIFI_ID.TIP_OPEN,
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
        if (notification.NotifyID == CLIENT_NOTIFI_ID.TIP_OPEN)
        {
            UpdateContent(notification.Args.ToString());
        }

    }

    //---------

    /// <summary>
    /// 初始化事件
    /// </summary>
    private void OnInitEvent()
    {
        // Needs a CanvasGroup on this same object; OnInitContext and the fade both use it.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// 初始化类容
    /// </summary>
    private void OnInitContext()
    {
        this.canvasGroup.alpha = 1;
    }

    /// <summary>
    /// Each call starts a new close timer without stopping earlier ones, so whichever timer
    /// finishes first closes the window.
    /// </summary>
    private void UpdateContent(string tips)
    {
        m_Text.text = tips;
        //延时关闭
        StartCoroutine(DelayClose());
    }

    IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(1.5f);
        yield return DelayHide();
    }
    //隐藏动画
    IEnumerator DelayHide()
    {
        var duration = 0.5f;
        var deltaTime = 0.0f;
        // Alpha falls linearly with elapsed time, so 0.25 s in it is 0.5; Lerp clamps, so a long
        // last frame still ends at 0.
        while (deltaTime < duration)
        {
            deltaTime += Time.deltaTime;
            this.canvasGroup.alpha = Mathf.Lerp(1, 0, deltaTime / duration);
            yield return null;
        }
        MonoSingleton<UIManager>.Instance.CloseWndBy("TipWnd");
    }

}
