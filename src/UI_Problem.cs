/*
 * Caches the Go button and the questionnaire toggles by child path: two toggles under sex and five
 * age bands under age. UI_ProblemLogic wires them and shows or hides each toggle's flag child.
 */
using UnityEngine.UI;
using UnityEngine;


public class UI_Problem : UIBase
{
    /// <summary>
    /// In UI_ProblemLogic this button only closes ProblemWnd.
    /// </summary>
    protected Button m_btnGo;
    protected Toggle m_boy;
    protected Toggle m_girl;
    protected Toggle m_age12;
    protected Toggle m_age18;
    protected Toggle m_age24;
    protected Toggle m_age30;
    protected Toggle m_ageOther;
    public override void Init()
    {
        m_btnGo = transform.Find("m_btnGo").GetComponent<Button>();
        m_boy = transform.Find("sex/boy/m_boy").GetComponent<Toggle>();
        m_girl = transform.Find("sex/girl/m_girl").GetComponent<Toggle>();
        m_age12 = transform.Find("age/age12/m_age12").GetComponent<Toggle>();
        m_age18 = transform.Find("age/age18/m_age18").GetComponent<Toggle>();
        m_age24 = transform.Find("age/age24/m_age24").GetComponent<Toggle>();
        m_age30 = transform.Find("age/age30/m_age30").GetComponent<Toggle>();
        m_ageOther = transform.Find("age/ageOther/m_ageOther").GetComponent<Toggle>();
    }
    public UI_Problem() : base()
    {

    }
}
