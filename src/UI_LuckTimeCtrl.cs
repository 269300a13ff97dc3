/*
 * Shows a once-per-second countdown to the user's lucky-draw deadline as text and as a shrinking
 * bar, and opens "LuckDrawWnd" when its button is clicked. Each OnEnable restarts the countdown
 * coroutine. When the deadline passes, the coroutine moves LuckdrawGetIndex up by one, capped at
 * LuckdrawGearIndex. If gears remain, it starts a fresh full-length timer and saves. Otherwise it
 * saves, hides this object and ends the loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_LuckTimeCtrl : MonoBehaviour
{
    private Button btnLuck;
    private Text txtTitle;
    private Image imgBar;
    /// <summary>
    /// Handle of the running countdown, kept so OnEnable can stop the previous loop before starting
    /// another; without it a re-enable would run two loops.
    /// </summary>
    private Coroutine IECaculator;
    private long lTime;
    void Awake()
    {
        btnLuck = transform.Find("btnLuck").GetComponent<Button>();
        UIHelper.AddButtonClick(btnLuck, () => { OnLuck(); });
        txtTitle = transform.Find("txtTitle").GetComponent<Text>();
        imgBar = transform.Find("bar_bg/bar").GetComponent<Image>();
    }
    void OnLuck()
    {
        MonoSingleton<UIManager>.Instance.OpenWndBy("LuckDrawWnd");
    }
    private void OnEnable()
    {
        if (IECaculator != null)
        {
            StopCoroutine(IECaculator);
        }
        IECaculator = StartCoroutine(Caculator());
    }
    private IEnumerator Caculator()
    {
        while (true)
        {
            lTime = MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawTimer - Util.NowUnixTime();
            txtTitle.text = string.Format("本次抽奖机会即将失效，剩余<color=red>{0}</color>", StaticFunction.Instance.GetRemainTimeString2(lTime));
            // Remaining fraction of a full period, e.g. lTime 150 with Var_LuckdrawTime 600 gives
            // 0.25; the Image clamps negative values to 0.
            imgBar.fillAmount = ((1.0f) * lTime) / Const.Var_LuckdrawTime;
            if (lTime <= 0)
            {
                // Example: GetIndex 0 and GearIndex 3 gives 1, and 3 > 1 restarts the timer;
                // GetIndex 2 gives 3, which is not less than 3, so the else branch hides the
                // widget.
                MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawGetIndex = System.Math.Min(MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawGetIndex + 1, MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawGearIndex);
                if(MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawGearIndex > MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawGetIndex)
                {
                    MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawTimer = Util.NowUnixTime() + Const.Var_LuckdrawTime;
                    MonoSingleton<UserManager>.Instance.MaybeChanged();
                }
                else
                {
                    MonoSingleton<UserManager>.Instance.MaybeChanged();
                    UIHelper.SetActive(false, transform);
                    break;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

}
