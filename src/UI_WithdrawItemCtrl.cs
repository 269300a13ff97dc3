/*
 * Controls one withdraw-amount tile. Awake caches child markers and leaves only Unchecked visible.
 * Start routes clicks to UI_WithdrawLogic.OnWithdrawItem with this tile's key, so Init or InitTime
 * must supply the logic first. Init shows a raw amount divided by 10000, marks key 10 as novice
 * and sets the state through UpdateInfo. InitTime turns the tile into a timed one with key 60 that
 * hides itself when WithdrawGearTime passes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_WithdrawItemCtrl : MonoBehaviour
{
    private Transform tsUnchecked;
    private Transform tsChecked;
    private Text txtMoney;
    private Transform tsNovice;
    private Transform tsWithdraw;
    private Transform tsHand;
    private UI_WithdrawLogic uIWithdrawLogic;
    private Button btnWithdrawItem;
    /// <summary>
    /// iMoney is in raw units; iChoose keys the PlayerInfo requirement dictionaries and is passed
    /// to the logic on click.
    /// </summary>
    private int iMoney, iChoose;
    private long lTime;
    private Coroutine IECaculator;
    void Awake()
    {
        btnWithdrawItem = transform.GetComponent<Button>();
        tsUnchecked = transform.Find("Unchecked");
        tsChecked = transform.Find("Checked");
        txtMoney = transform.Find("txtMoney").GetComponent<Text>();
        tsNovice = transform.Find("Novice");
        tsWithdraw = transform.Find("Withdraw");
        tsHand = transform.Find("Hand");
        UIHelper.SetActive(false, tsHand);
        UIHelper.SetActive(true, tsUnchecked);
        UIHelper.SetActive(false, tsChecked);
        UIHelper.SetActive(false, tsNovice);
        UIHelper.SetActive(false, tsWithdraw);
    }
    void Start()
    {
        UIHelper.AddButtonClick(btnWithdrawItem, () =>
        {
            uIWithdrawLogic.OnWithdrawItem(iChoose);
        });
    }
    public void Init(UI_WithdrawLogic uI_WithdrawLogic,int money,int choose)
    {
        uIWithdrawLogic = uI_WithdrawLogic;
        iMoney = money;
        iChoose = choose;
        // Example: 3000 shows "0.3智力"; the float uses default formatting, not fixed decimals.
        float txtNum = iMoney / 10000.0f;
        txtMoney.text = txtNum + "智力";

        if (choose == 10)
        {
            UIHelper.SetActive(true, tsNovice);
        }
        UpdateInfo();
    }
    /// <summary>
    /// Checked and Unchecked are always set to opposite states.
    /// </summary>
    public void Show(bool show)
    {
        UIHelper.SetActive(show, tsChecked);
        UIHelper.SetActive(!show, tsUnchecked);
    }
    public void UpdateInfo()
    {
        // When CheckLog returns false, only the Withdraw marker stays visible.
        if (!uIWithdrawLogic.CheckLog(iChoose))
        {
            UIHelper.SetActive(false, tsHand);
            UIHelper.SetActive(false, tsChecked);
            UIHelper.SetActive(false, tsUnchecked);
            UIHelper.SetActive(false, tsNovice);
            UIHelper.SetActive(true, tsWithdraw);
        }
        else
        {
            UIHelper.SetActive(false, tsWithdraw);
            // Each dictionary indexer throws if iChoose has no entry.
            var need = PlayerInfo.Instance.WithDic[iChoose];
            var needLevel = PlayerInfo.Instance.WithLevelDic[iChoose];
            var needGrade = PlayerInfo.Instance.WithGradeDic[iChoose];
            // The hand appears only when the balance is strictly above need, e.g. need 3000 with
            // balance 3000 keeps it hidden. Both the level and grade checks must also pass, and
            // the grade is read from the row for Id, not Id - 1.
            if (PlayerInfo.Instance.redPacketNum > need && needLevel<= MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount 
                && needGrade <= Singleton<TableManager>.Instance.GetPSubjectByKey(MonoSingleton<UserManager>.Instance.Owner.uSubject.Id).grade)
            {
                UIHelper.SetActive(true, tsHand);
            }
            else
            {
                UIHelper.SetActive(false, tsHand);
            }

        }
    }
    public void InitTime(UI_WithdrawLogic uI_WithdrawLogic)
    {
        UIHelper.SetActive(true, tsWithdraw);
        uIWithdrawLogic = uI_WithdrawLogic;
        iChoose = 60;
        // WithdrawGear is shown as stored, without the division by 10000 used in Init.
        txtMoney.text = MonoSingleton<UserManager>.Instance.Owner.uSubject.WithdrawGear + "智力";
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
            lTime = MonoSingleton<UserManager>.Instance.Owner.uSubject.WithdrawGearTime - Util.NowUnixTime();
            // The time text is looked up again on every tick.
            tsWithdraw.Find("txtTime").GetComponent<Text>().text = string.Format("{0}", StaticFunction.Instance.GetRemainTimeString2(lTime));
            if (lTime <= 0)
            {
                // Hides the whole tile once the deadline passes; the loop then ends.
                UIHelper.SetActive(false, transform);
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }
}
