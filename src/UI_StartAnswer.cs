/*
 * Caches the Go button under Panel; UI_StartAnswerLogic makes it close the window.
 */
using UnityEngine.UI;
using UnityEngine;


public class UI_StartAnswer : UIBase
{
    protected Button m_Go;
    public override void Init()
    {
        m_Go = transform.Find("Panel/m_Go").GetComponent<Button>();
    }
    public UI_StartAnswer() : base()
    {

    }
}
