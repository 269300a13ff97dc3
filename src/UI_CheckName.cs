/*
 * Binds the name window's input field and OK button by hierarchy path.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CheckName : UIBase
{
    protected InputField m_InputName;
    protected Button m_btnOK;
    public override void Init()
    {
        m_InputName = transform.Find("m_InputName").GetComponent<InputField>();
        m_btnOK = transform.Find("m_btnOK").GetComponent<Button>();
    }
}
