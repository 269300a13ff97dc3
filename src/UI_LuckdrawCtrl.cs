/*
 * Shows how many answers remain until the next draw, with a progress bar, and its button sends
 * ShowPanelMy; Awake finds the widgets by child path and wires the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LuckdrawCtrl : MonoBehaviour
{
    private Button btnWithdraw;
    private Text txtTitle;
    private Image imgBar;

    // Use this for initialization
    void Awake()
    {
        btnWithdraw = transform.Find("btnWithdraw").GetComponent<Button>();
        UIHelper.AddButtonClick(btnWithdraw, OnWithdraw);

        txtTitle = transform.Find("txtTitle").GetComponent<Text>();
        imgBar = transform.Find("bar_bg/bar").GetComponent<Image>();
    }

    private void OnWithdraw()
    {
        // 打开提现界面
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.ShowPanelMy);
    }

    //---------
    public void UpdateData()
    {
        txtTitle.text = $"距离下次抽奖还差<color=red>{MonoSingleton<UserManager>.Instance.Owner.uSubject.GetLuckGearSurplusCount()}</color>题";
        // Ratio of MaxWinCount to the current gear maximum, so 30 of 50 fills 0.6; the 1.0f keeps
        // this from integer division.
        imgBar.fillAmount = 1.0f * MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount / MonoSingleton<UserManager>.Instance.Owner.uSubject.GetLuckGearMaxCount();
    }

}
