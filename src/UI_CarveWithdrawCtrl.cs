/*
 * Shows the owner's MaxWinCount against a fixed target of 1000, as red-highlighted text and a fill
 * bar; UpdateData must be called after Awake has cached both components.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_CarveWithdrawCtrl : MonoBehaviour
{
    private Text m_txtCarveWithdraw;
    private Image m_barCarveWithdraw;

    // Use this for initialization
    void Awake()
    {
        m_txtCarveWithdraw = this.transform.Find("m_txtCarveWithdraw").GetComponent<Text>();
        m_barCarveWithdraw = this.transform.Find("m_txtCarveWithdraw/bar_bg/m_barCarveWithdraw").GetComponent<Image>();
    }

    //---------
    public void UpdateData()
    {
        m_txtCarveWithdraw.text = $"<color=red>{MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount}</color>/1000";
        // The 1.0f forces float division, so 250 wins gives 0.25.
        m_barCarveWithdraw.fillAmount = 1.0f * MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount / 1000;
    }

}
