/*
 * Base behaviour shared by the question views. It holds the current subject record, its type and a
 * state (eStart, eGame, eEnd) that subclasses check before accepting an answer. UpdateInfo loads
 * the subject by Id, refreshes the question and win counters, the reward progress and the fly
 * toggle, then starts SlideInButtons. That coroutine moves the buttons in and switches to eGame
 * only when the right-hand tween finishes. Subclasses call OnWin or OnFail on a press; both set
 * eEnd, call Save to log and advance the user's subject Id, send a task request and open a result
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;

public class UI_SubjectCtrl : MonoBehaviour 
{
    Text m_txtSubjectCount;
    Text m_txtAnswerCount;

    Text m_WinCount;
    Transform tsRewardHint;
    Image imgBar;
    Text txtHint; 
    Text RewardWinCount;
    Button btnReward;
    Button btnFly;
    
    Transform tsLeftBtn;
    Transform tsRightBtn;

    /// <summary>
    /// Gates answer presses in subclasses. SlideInButtons sets it to eStart, the end of the slide
    /// sets eGame, and OnWin or OnFail set eEnd.
    /// </summary>
    protected SubjectState eSubjectState;
    protected PSubject pSubject;
    protected SubjectType eSubjectType;
    /// <summary>
    /// Subclass Awake overrides call this before their own lookups. It caches the shared widgets,
    /// wires the reward and fly buttons and hides the reward panel.
    /// </summary>
    protected virtual void Awake()
    {
        m_txtSubjectCount = transform.Find("txtSubjectCount").GetComponent<Text>();
        m_txtAnswerCount = transform.Find("txtAnswerCount").GetComponent<Text>();

        m_WinCount = transform.Find("CommonSubject/reward/WinCount").GetComponent<Text>();
        imgBar = transform.Find("CommonSubject/reward/bar_bg/bar").GetComponent<Image>();
        txtHint = transform.Find("CommonSubject/reward/txtHint").GetComponent<Text>();
        RewardWinCount = transform.Find("CommonSubject/reward/reward_bg/reward_btn/RewardWinCount").GetComponent<Text>();
        btnReward = transform.Find("CommonSubject/reward/reward_bg/reward_btn").GetComponent<Button>();
        UIHelper.AddButtonClick(btnReward,()=>{
            OnReward();
        });
        
        btnFly = transform.Find("Fly").GetComponent<Button>();
        UIHelper.AddButtonClick(btnFly,()=>{
            OnFly();
        });
        

        // The reward panel starts hidden. Its children are still found below because
        // Transform.Find also searches inactive children.
        UIHelper.SetActive(false,transform.Find("CommonSubject/reward"));

        tsLeftBtn = transform.Find("CommonSubject/btnLeft");
        tsRightBtn = transform.Find("CommonSubject/btnRight");
        tsRewardHint = transform.Find("CommonSubject/reward/reward_bg/reward_hint");
    }

    /// <summary>
    /// Opens ShowPanelMy when the luck-draw timer is still in the future. It also opens it when the
    /// new-user gift pref is empty and at least five answers are correct. Otherwise the press does
    /// nothing.
    /// </summary>
    void OnReward()
    {
        if(MonoSingleton<UserManager>.Instance.Owner.uSubject.LuckdrawTimer>Util.NowUnixTime())
        {
            Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.ShowPanelMy);
        }
        else if(PlayerPrefs.GetString("Var_GetNewGift")==""&&MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount>=5)
        {
            Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.ShowPanelMy);
        }
    }

    public virtual void UpdateInfo(int Id)
	{
        // Id is both the table key and the question number shown to the player.
        pSubject = Singleton<TableManager>.Instance.GetPSubjectByKey(Id);
        eSubjectType = (SubjectType)pSubject.cate_id;

        m_txtSubjectCount.text = string.Format("第<color=red>{0}</color>题",Id);
        m_txtAnswerCount.text = string.Format("答对:<color=red>{0}</color>",MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount);

        m_WinCount.text = MonoSingleton<UserManager>.Instance.Owner.uSubject.ContinueWinCount.ToString();
        // An empty Var_GetNewGift pref selects the new-user gift track with a fixed target of five
        // correct answers. For example, MaxWinCount 3 shows 2 remaining, "3/5" and a bar at 0.6.
        // At 5 or more, the reward button animates and the hint mark appears.
        if(PlayerPrefs.GetString("Var_GetNewGift")=="")
        {
            if(MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount<5)
            {
                txtHint.text = string.Format("再答对{0}道题即可提现新人礼包",5-MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount);
                btnReward.GetComponent<Animator>().enabled = false;
                UIHelper.SetActive(false,tsRewardHint);
            }
            else
            {
                txtHint.text = "恭喜获得提现新人礼包，快去领取吧";
                btnReward.GetComponent<Animator>().enabled = true;
                UIHelper.SetActive(true,tsRewardHint);
            }
            RewardWinCount.text = string.Format("<color=yellow>{0}</color>/{1}",MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount,5);  
            imgBar.fillAmount = 1f*MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount/5f;
        }
        else
        {
            // Once the gift pref is set, the target comes from GetLuckGetMaxCount and the
            // remaining count from GetLuckGetSurplusCount, with the same animate-and-hint switch
            // when the target is reached.
            if(MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount>=MonoSingleton<UserManager>.Instance.Owner.uSubject.GetLuckGetMaxCount())
            {
                txtHint.text = "恭喜获得提现机会，快去领取吧";
                btnReward.GetComponent<Animator>().enabled = true;
                UIHelper.SetActive(true,tsRewardHint);
            }
            else
            {
                txtHint.text = string.Format("答对<color=red>{0}</color>道题，可获得立刻提现机会哦！",MonoSingleton<UserManager>.Instance.Owner.uSubject.GetLuckGetSurplusCount());
                btnReward.GetComponent<Animator>().enabled = false;
                UIHelper.SetActive(false,tsRewardHint);
            }

            RewardWinCount.text = string.Format("<color=yellow>{0}</color>/{1}",MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount,MonoSingleton<UserManager>.Instance.Owner.uSubject.GetLuckGetMaxCount());
            imgBar.fillAmount = 1f*MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount/MonoSingleton<UserManager>.Instance.Owner.uSubject.GetLuckGetMaxCount();
        }
        // The fly button's Open and Close children mirror the pref that OnFly toggles. An absent
        // pref counts as 1, which means Open.
        if(PlayerPrefs.GetInt("Prefs_First_StartAnswer",1)==1)
        {
            UIHelper.SetActive(true,btnFly.transform.Find("Open"));
            UIHelper.SetActive(false,btnFly.transform.Find("Close"));
        }
        else
        {
            UIHelper.SetActive(false,btnFly.transform.Find("Open"));
            UIHelper.SetActive(true,btnFly.transform.Find("Close"));
        }
        // The buttons slide in on every new question, and this also resets the state to eStart.
        StartCoroutine(SlideInButtons());
    }

    /// <summary>
    /// Places both buttons off to the right, waits 0.2 s and starts the left tween, then waits
    /// another 0.2 s and starts the right tween. Each tween lasts 1 s, so answers are accepted
    /// about 1.4 s after UpdateInfo. Fill-word questions end with the buttons at x -150 and 150,
    /// while other types move both to x 0.
    /// </summary>
    IEnumerator SlideInButtons()
    {
        eSubjectState = SubjectState.eStart;
        if(eSubjectType == SubjectType.eFillWord)
        {
            tsLeftBtn.localPosition = new Vector3(667,tsLeftBtn.localPosition.y);
            tsRightBtn.localPosition = new Vector3(967,tsRightBtn.localPosition.y);
            yield return new WaitForSeconds(0.2f);
            tsLeftBtn.DOLocalMove(new Vector3(-150,tsLeftBtn.localPosition.y) ,1.0f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.2f);
            // eGame is set only when the right button's tween completes, so the right button's
            // arrival is what enables answering.
            tsRightBtn.DOLocalMove(new Vector3(150,tsRightBtn.localPosition.y) ,1.0f).SetEase(Ease.Linear).OnComplete(()=>{
                eSubjectState = SubjectState.eGame;
            });
        }
        else
        {
            tsLeftBtn.localPosition = new Vector3(1000,tsLeftBtn.localPosition.y);
            tsRightBtn.localPosition = new Vector3(1000,tsRightBtn.localPosition.y);
            yield return new WaitForSeconds(0.2f);
            tsLeftBtn.DOLocalMove(new Vector3(0,tsLeftBtn.localPosition.y) ,1.0f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.2f);
            tsRightBtn.DOLocalMove(new Vector3(0,tsRightBtn.localPosition.y) ,1.0f).SetEase(Ease.Linear).OnComplete(()=>{
                eSubjectState = SubjectState.eGame;
            });
        }

    }

    /// <summary>
    /// Sets eEnd first so further presses are ignored. The level log uses the Id from before Save
    /// advances it.
    /// </summary>
    protected void OnWin()
    {
		Debug.Log("回答正确");
        eSubjectState = SubjectState.eEnd;

        UAndAManager.Instance.setBiLog2("layer_level",MonoSingleton<UserManager>.Instance.Owner.uSubject.Id+"",
        "show");

        // These counters are incremented here and not in OnFail, and SetLuckGear runs after them
        // so it sees the new values.
        MonoSingleton<UserManager>.Instance.Owner.uSubject.MaxWinCount++;
        MonoSingleton<UserManager>.Instance.Owner.uSubject.DayWinCount++;
        MonoSingleton<UserManager>.Instance.Owner.uSubject.ContinueWinCount++;

        MonoSingleton<UserManager>.Instance.Owner.uSubject.SetLuckGear();

        Save();

        // checkWin runs when the response arrives, and by then Save has already incremented Id.
        MonoSingleton<HttpManager>.Instance.RequestCheckFinishTask(21,1,-1,checkWin);

        MonoSingleton<UIManager>.Instance.OpenWndBy("WinWnd");
    }
    /// <summary>
    /// Acts only if the parsed response has a top-level "data" key. It then posts SubjectFinishNum
    /// and sends a score update for Id-1, the question just answered, since Save ran before the
    /// request.
    /// </summary>
    void checkWin(string jsonStr)
    {
        JsonData jd = JsonMapper.ToObject(jsonStr);
        if(((IDictionary)jd).Contains("data"))
        {
            jd = jd["data"];

            Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.SubjectFinishNum);

            MonoSingleton<HttpManager>.Instance.RequestBattleScoreUpdate(MonoSingleton<UserManager>.Instance.Owner.uSubject.Id-1,1,0,0,1);
        }

        
        
    }

    /// <summary>
    /// A wrong answer also calls Save, so the subject Id advances on failure too, while no win
    /// counter changes. The task request here has no callback.
    /// </summary>
    protected void OnFail()
    {
        Debug.Log("回答错误");
        eSubjectState = SubjectState.eEnd;

        UAndAManager.Instance.setBiLog2("fail_page","1",
        "show");

        Save();

         MonoSingleton<HttpManager>.Instance.RequestCheckFinishTask(-1,1,2109,null);

        MonoSingleton<UIManager>.Instance.OpenWndBy("FailWnd");
    }

    /// <summary>
    /// Logs userPoint_end for the listed milestone Ids and logs pass_checkpoint for every Id. It
    /// then increments Id and calls MaybeChanged, so any Id read after Save refers to the next
    /// question.
    /// </summary>
    void Save()
    {
        switch(MonoSingleton<UserManager>.Instance.Owner.uSubject.Id)
		{
			case 1:
            case 2:
            case 3:
			case 5:
			case 10:
            case 20:
            case 50:
            case 80:  
            case 100:
            {
                UAndAManager.Instance.setBiLog2("userPoint_end",MonoSingleton<UserManager>.Instance.Owner.uSubject.Id+"",
                "pass");
                break;
            }                    
			default:
			{
				break;
			}
		}
        UAndAManager.Instance.setBiLog2("pass_checkpoint",MonoSingleton<UserManager>.Instance.Owner.uSubject.Id+"",
        "pass_checkpoint");
        MonoSingleton<UserManager>.Instance.Owner.uSubject.Id++;
        MonoSingleton<UserManager>.Instance.MaybeChanged();
    }

    /// <summary>
    /// Toggles the pref between 1 and 2 and keeps the Open and Close children in step with it.
    /// Going from 1 to 2 sends OpenFly false, and going back sends true.
    /// </summary>
    void OnFly()
    {
        if(PlayerPrefs.GetInt("Prefs_First_StartAnswer",1)==1)
        {
            PlayerPrefs.SetInt("Prefs_First_StartAnswer",2);
            UIHelper.SetActive(false,btnFly.transform.Find("Open"));
            UIHelper.SetActive(true,btnFly.transform.Find("Close"));
            Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.OpenFly,false);
        }
        else
        {
            PlayerPrefs.SetInt("Prefs_First_StartAnswer",1);
            UIHelper.SetActive(true,btnFly.transform.Find("Open"));
            UIHelper.SetActive(false,btnFly.transform.Find("Close"));
            Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.OpenFly,true);
        }
        
    }
}
