/*
 * Base of every window. UIManager calls WakeUp when it creates the window (Init binds the nodes,
 * OnMemberVars sets the fields, SetInterestNotify lists the notifications, which are then
 * registered, and Ready runs last), Show when an open window is opened again, and Sleep when it
 * closes the window.
 */
using DG.Tweening;
using UnityEngine;

public class UIBase : MonoBehaviour
{
    /// <summary>
    /// 界面层级，由预制体设置
    /// </summary>
    public UIManager.RootFlag CustomFlag;

    /// <summary>
    /// 感兴趣的通知，SetInterestNotify 中设置
    /// </summary>
    protected CLIENT_NOTIFI_ID[] mNotificationList = new CLIENT_NOTIFI_ID[0];

    public virtual void Init() { }
    public virtual void SetInterestNotify() { }
    public virtual void OnMemberVars() { }
    public virtual void Ready() { }
    public virtual void OnClear() { }
    public virtual void HandleNotification(NotifyArgs notification) { }
    public virtual void Show() { }

    public void WakeUp()
    {
        Init();
        OnMemberVars();
        SetInterestNotify();
        for (int i = 0; i < mNotificationList.Length; i++)
        {
            Singleton<ExNotify>.Instance.RegisterNotify(mNotificationList[i], HandleNotification, this);
        }
        Ready();
    }

    public void Sleep()
    {
        for (int i = 0; i < mNotificationList.Length; i++)
        {
            Singleton<ExNotify>.Instance.UnRegisterNotify(mNotificationList[i], this);
        }
        OnClear();
    }

    /// <summary>
    /// 弹窗动画
    /// </summary>
    protected void PopWnd(Transform t)
    {
        t.localScale = Vector3.zero;
        t.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }
}
