/*
 * Caches the withdrawal-log window's close button, list content parent and row template for
 * UI_WithDrawLogLogic.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_WithDrawLog : UIBase
{
    protected Button  m_btnClose;
	protected GameObject  m_Content;
	protected Image  m_item;

    public override void Init()
    {
        m_btnClose = transform.Find("m_btnClose").GetComponent<Button>();
		m_Content = transform.Find("List/Viewport/m_Content").gameObject;
		m_item = transform.Find("m_item").GetComponent<Image>();
    }
}
