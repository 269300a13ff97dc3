/*
 * Takes the player's name on the first entry: an empty name shows a tip; otherwise the name is
 * kept in Prefs_CheckName and the profile, the window closes and the game scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CheckNameLogic : UI_CheckName
{
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[0];
    }

    public override void OnMemberVars()
    {
    }

    public override void Ready()
    {
        OnInitEvent();
    }

    public override void OnClear()
    {
    }

    public override void HandleNotification(NotifyArgs notification)
    {
    }

    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnOK, () => { OnOK(); });
    }

    private void OnOK()
    {
        string name = m_InputName.text.Trim();
        if (name == "")
        {
            UIHelper.ShowTips("请输入名字");
            return;
        }
        PlayerPrefs.SetString("Prefs_CheckName", name);
        MonoSingleton<UserManager>.Instance.Owner.Name = name;
        MonoSingleton<UserManager>.Instance.MaybeChanged();
        MonoSingleton<UIManager>.Instance.CloseWndBy("CheckNameWnd");
        MonoSingleton<SceneMgr>.Instance.EnterGame();
    }
}
