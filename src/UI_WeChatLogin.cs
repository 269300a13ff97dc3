/*
 * Caches the login panel's four buttons by path under panel in Init: login, close, and the two
 * that open the agreement and privacy windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeChatLogin : UIBase
{
    protected Button m_btnLogin;
    protected Button m_Close;
    protected Button m_btnXieyi;
    protected Button m_btnZhengce;

    public override void Init()
    {
        m_btnLogin = transform.Find("panel/m_btnLogin").GetComponent<Button>();
        m_Close = transform.Find("panel/m_Close").GetComponent<Button>();
        m_btnXieyi = transform.Find("panel/m_btnXieyi").GetComponent<Button>();
        m_btnZhengce = transform.Find("panel/m_btnZhengce").GetComponent<Button>();
    }
}
