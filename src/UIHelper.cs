/*
 * Small UI helpers used by every window: binding buttons and toggles, showing or hiding a node
 * (a null target is skipped) and the floating tip.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class UIHelper
{
    public static void AddButtonClick(Button btn, UnityAction callback)
    {
        btn.onClick.AddListener(callback);
    }

    /// <summary>
    /// The handler gets the toggle and its new state.
    /// </summary>
    public static void AddToggleClick(Toggle toggle, UnityAction<Toggle, bool> callback)
    {
        toggle.onValueChanged.AddListener((b) => { callback(toggle, b); });
    }

    public static void SetActive(bool active, GameObject go)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    public static void SetActive(bool active, Component com)
    {
        if (com != null)
        {
            com.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// 提示
    /// </summary>
    public static void ShowTips(string text)
    {
        MonoSingleton<UIManager>.Instance.CloseWndBy("TipWnd");
        MonoSingleton<UIManager>.Instance.OpenWndBy("TipWnd");
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.TIP_OPEN, text);
    }
}
