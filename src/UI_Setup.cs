/*
 * Caches the settings window's controls by child path: the back and quit buttons, the head button
 * and name text in the scrolling list, and the privacy and protocol buttons. UI_SetupLogic fills
 * in the head and name and wires every button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置
/// </summary>
public class UI_Setup : UIBase
{
    protected Button m_back;

    /// <summary>
    /// The head is a Button so its taps can be counted, and its Image receives the downloaded
    /// avatar.
    /// </summary>
    protected Button m_Head;
    protected Text m_Name;


    protected Button m_btnPrivacy;
     protected Button m_btnProtocol;

    protected Button m_quit;

    public override void Init()
    {
        m_back = transform.Find("m_back").GetComponent<Button>();

        m_Head = transform.Find("root/list/Viewport/Content/Head/right/HeadMask/m_Head").GetComponent<Button>();
        m_Name = transform.Find("root/list/Viewport/Content/Name/m_Name").GetComponent<Text>();

        m_btnPrivacy = transform.Find("root/list/Viewport/Content/Privacy/m_btnPrivacy").GetComponent<Button>();
        m_btnProtocol = transform.Find("root/list/Viewport/Content/Protocol/m_btnProtocol").GetComponent<Button>();
    
        m_quit = transform.Find("root/m_quit").GetComponent<Button>();
    }
    public UI_Setup() : base()
    {

    }
}
