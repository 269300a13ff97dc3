/*
 * Binds the board's bottom buttons by hierarchy path: the subject, task and "my" pages and the
 * daily withdraw window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Board : UIBase
{
    protected Button m_btnSubject;
    protected Button m_btnTask;
    protected Button m_btnMy;
    protected Button m_btnDayWithdraw;
    public override void Init()
    {
        m_btnSubject = transform.Find("m_Bottom/m_btnSubject").GetComponent<Button>();
        m_btnTask = transform.Find("m_Bottom/m_btnTask").GetComponent<Button>();
        m_btnMy = transform.Find("m_Bottom/m_btnMy").GetComponent<Button>();
        m_btnDayWithdraw = transform.Find("m_Bottom/m_btnDayWithdraw").GetComponent<Button>();
    }
}
