/*
 * Caches the back button at child path m_back; UI_PrivacyLogic makes it close the window.
 */
using UnityEngine.UI;
using UnityEngine;


/// <summary>
/// 隐私协议
/// </summary>
public class UI_Privacy : UIBase
{
    protected Button m_back;
    public override void Init()
    {
        m_back = transform.Find("m_back").GetComponent<Button>();
    }
    public UI_Privacy() : base()
    {

    }
}
