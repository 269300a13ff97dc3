/*
 * Caches the back button at child path m_back; UI_ProtocolLogic makes it close the window.
 */
using UnityEngine.UI;
using UnityEngine;


/// <summary>
/// 用户协议
/// </summary>
public class UI_Protocol : UIBase
{
    protected Button m_back;
    public override void Init()
    {
        m_back = transform.Find("m_back").GetComponent<Button>();
    }
    public UI_Protocol() : base()
    {

    }
}
