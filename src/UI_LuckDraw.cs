/*
 * Binds the lottery window's panel image and go button by hierarchy path.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_LuckDraw : UIBase
{
    protected Image m_Panel;
    protected Button m_btnGo;
    public override void Init()
    {
        m_Panel = transform.Find("m_Panel").GetComponent<Image>();
        m_btnGo = transform.Find("m_btnGo").GetComponent<Button>();
    }
}
