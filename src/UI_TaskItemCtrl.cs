/*
 * Runs one task row: Awake caches the child widgets, Init binds the row to a TaskData from
 * PlayerInfo and wires the gain button, and UpdateData redraws from that shared object. Init must
 * come before UpdateData, since taskData stays null until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TaskItemCtrl : MonoBehaviour
{
    private TaskData taskData;
    private UI_TaskLogic pTaskLogic;
    private Button btnGain;
    private Button btnLoading;
    private Text txtTitle;
    private Image imgBar;
    private Text txtBar;
    private Text txtRedPackage;
    private Transform tsWithdraw;

    void Awake()
    {
        btnGain = transform.Find("btnGain").GetComponent<Button>();
        btnLoading = transform.Find("btnLoading").GetComponent<Button>();
        txtTitle = transform.Find("txtTitle").GetComponent<Text>();
        imgBar = transform.Find("bar_txt/bar_bg/bar").GetComponent<Image>();
        txtBar = transform.Find("bar_txt").GetComponent<Text>();
        txtRedPackage = transform.Find("RedPackage/txt").GetComponent<Text>();
        tsWithdraw = txtTitle.transform.Find("node_withdraw");
    }

    public void Init(UI_TaskLogic uI_TaskLogic, int task_id)
    {
        pTaskLogic = uI_TaskLogic;
        // task_id must be a key of TaskDataDic, or the indexer throws KeyNotFoundException; the
        // object is shared, so changes made elsewhere show on the next UpdateData.
        taskData = PlayerInfo.Instance.TaskDataDic[task_id];
        UIHelper.AddButtonClick(btnGain, OnGain);
    }

    //---------
    public void UpdateData()
    {
        UIHelper.SetActive(taskData.IsFinish, btnGain);
        UIHelper.SetActive(!taskData.IsFinish, btnLoading);
        txtTitle.text = taskData.Title;
        UIHelper.SetActive(false, tsWithdraw);
        // For example, 3 of 10 fills 0.3 and reads 3/10 with the 3 in red.
        imgBar.fillAmount = 1.0f * taskData.FinishNum / taskData.TaskNum;
        txtBar.text = $"<color=red>{taskData.FinishNum}</color>/{taskData.TaskNum}";
        // Rewards is scaled down by 10000, so 5000 shows as X0.5.
        txtRedPackage.text = "X" + (taskData.Rewards / 10000f).ToString() + "智力";
    }

    /// <summary>
    /// Opens the reward window first, then sends the task id that the window listens for as
    /// TaskRewardTaskId, then hides this row; the row is not destroyed and stays in the owner's
    /// list.
    /// </summary>
    private void OnGain()
    {
        MonoSingleton<UIManager>.Instance.OpenWndBy("TaskRewardWnd");
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.TaskRewardTaskId, taskData.TaskId);
        UIHelper.SetActive(false, transform);
    }
}
