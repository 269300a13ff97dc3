/*
 * Caches the withdraw screen's widgets by fixed paths into protected fields for a logic subclass.
 * The widgets are the player info block, lucky-draw sections, withdraw panel and its amount list,
 * condition progress bar and explanation. These fields are only assigned here.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_Withdraw : UIBase
{
    protected Button m_btnSetup;
    protected GameObject m_Content;
    protected Image m_MyInfo;
    protected Image m_Head;
    protected Text m_txtGrade;
    protected Text m_txtRedPackage;
    protected Text m_txtID;
    protected Image m_LuckTime;
    protected Image m_Luckdraw;
    protected Image m_Withdraw;
    protected Button m_withdrawLog;
    protected Button m_btnWithdraw;
    /// <summary>
    /// Scroll content that holds the withdraw amount tiles; m_ItemTime is a child of it.
    /// </summary>
    protected GameObject m_RedContent;
    protected Button m_ItemTime;
    protected Text m_txtWithTitle;
    protected Text m_txtWithContent;
    /// <summary>
    /// Background of the condition bar; m_barWith and m_txtWithNum are nested inside it.
    /// </summary>
    protected Image m_barWithBg;
    protected Image m_barWith;
    protected Text m_txtWithNum;
    protected Image m_Explain;
    /// <summary>
    /// Bound from the window root rather than from the scrolling content.
    /// </summary>
    protected Button m_RedPackageItem;

    /// <summary>
    /// Every node except m_btnSetup and m_RedPackageItem lies under
    /// Content/List/Viewport/m_Content, so moving that container breaks most of these paths. Each
    /// lookup chains straight into GetComponent or gameObject. A missing node therefore fails here
    /// at Init, not later at use.
    /// </summary>
    public override void Init()
    {
        m_btnSetup = transform.Find("m_btnSetup").GetComponent<Button>();
        m_Content = transform.Find("Content/List/Viewport/m_Content").gameObject;
        m_MyInfo = transform.Find("Content/List/Viewport/m_Content/m_MyInfo").GetComponent<Image>();
        m_Head = transform.Find("Content/List/Viewport/m_Content/m_MyInfo/Head/HeadMask/m_Head").GetComponent<Image>();
        m_txtGrade = transform.Find("Content/List/Viewport/m_Content/m_MyInfo/Head/m_txtGrade").GetComponent<Text>();
        m_txtRedPackage = transform.Find("Content/List/Viewport/m_Content/m_MyInfo/m_txtRedPackage").GetComponent<Text>();
        m_txtID = transform.Find("Content/List/Viewport/m_Content/m_MyInfo/m_txtID").GetComponent<Text>();
        m_LuckTime = transform.Find("Content/List/Viewport/m_Content/m_LuckTime").GetComponent<Image>();
        m_Luckdraw = transform.Find("Content/List/Viewport/m_Content/m_Luckdraw").GetComponent<Image>();
        m_Withdraw = transform.Find("Content/List/Viewport/m_Content/m_Withdraw").GetComponent<Image>();
        m_withdrawLog = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/m_withdrawLog").GetComponent<Button>();
        m_btnWithdraw = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/m_btnWithdraw").GetComponent<Button>();
        m_RedContent = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/Money/Scroll View/Viewport/m_RedContent").gameObject;
        m_ItemTime = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/Money/Scroll View/Viewport/m_RedContent/m_ItemTime").GetComponent<Button>();
        m_txtWithTitle = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/condition/m_txtWithTitle").GetComponent<Text>();
        m_txtWithContent = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/condition/m_txtWithContent").GetComponent<Text>();
        m_barWithBg = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/condition/m_barWithBg").GetComponent<Image>();
        m_barWith = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/condition/m_barWithBg/m_barWith").GetComponent<Image>();
        m_txtWithNum = transform.Find("Content/List/Viewport/m_Content/m_Withdraw/condition/m_barWithBg/m_txtWithNum").GetComponent<Text>();
        m_Explain = transform.Find("Content/List/Viewport/m_Content/m_Explain").GetComponent<Image>();
        m_RedPackageItem = transform.Find("m_RedPackageItem").GetComponent<Button>();
    }
}
