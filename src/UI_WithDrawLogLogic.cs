/*
 * Shows the withdrawal-log window. Ready wires the close button, and a caller passes a JSON array
 * to Show. Show clones the m_item row under m_Content for each record that has a non-zero payState
 * and no "errorCode" key. Each row gets the record's time and amount and a fixed "processed"
 * status.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_WithDrawLogLogic : UI_WithDrawLog
{

    public override void OnMemberVars()
    {

    }
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[] { };
    }
    private JsonData logInfo;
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
    }

    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_btnClose, () => { OnClose(); });
    }

    private void OnInitContext()
    {
    }

    private void OnClose()
    {
        MonoSingleton<UIManager>.Instance.CloseWndBy("WithDrawLogWnd");
    }

    /// <summary>
    /// Rows are only appended; nothing in this class removes earlier ones.
    /// </summary>
    public void Show(JsonData jsonData)
    {
        logInfo = jsonData;
        for (int i = 0; i < logInfo.Count; i++)
        {
            var item = logInfo[i];
            // payState is read via its string form; a missing or non-numeric value makes int.Parse
            // throw.
            if (int.Parse(item["payState"].ToString()) == 0)
            {
                continue;
            }
            if (((IDictionary)item).Contains("errorCode"))
            {
                continue;
            }
            // The clone's position and scale are reset after parenting so it sits in the list like
            // the template, then it is activated.
            var row = Instantiate<Transform>(m_item.transform);
            row.transform.SetParent(m_Content.transform);
            row.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            row.transform.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            row.GetChildByName("txtTime").GetComponent<Text>().text = item["createTime"].ToString();
            // totalAmount is shown as stored, without the division by 10000 used on other screens.
            row.GetChildByName("txtTitle").GetComponent<Text>().text = (item["totalAmount"] + "智力提现").ToString();
            row.GetChildByName("txtContent").GetComponent<Text>().text = string.Format("已处理");

        }
    }

}
