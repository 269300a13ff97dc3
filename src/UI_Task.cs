/*
 * Caches the task list window's references by fixed path in Init: the scroll content, the
 * lucky-draw and carve-withdraw rows with their text and bar, and the m_item row template;
 * UI_TaskLogic builds on these fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Task : UIBase
{
    protected GameObject m_Content;
    protected Image m_itemLuckdraw;
    protected Image m_itemCarveWithdraw;
    protected Text m_txtCarveWithdraw;
    protected Image m_barCarveWithdraw;
    protected Image m_item;

    public override void Init()
    {
        m_Content = transform.Find("List/Viewport/m_Content").gameObject;
        m_itemLuckdraw = transform.Find("List/Viewport/m_Content/m_itemLuckdraw").GetComponent<Image>();
        m_itemCarveWithdraw = transform.Find("List/Viewport/m_Content/m_itemCarveWithdraw").GetComponent<Image>();
        m_txtCarveWithdraw = transform.Find("List/Viewport/m_Content/m_itemCarveWithdraw/m_txtCarveWithdraw").GetComponent<Text>();
        m_barCarveWithdraw = transform.Find("List/Viewport/m_Content/m_itemCarveWithdraw/m_txtCarveWithdraw/bar_bg/m_barCarveWithdraw").GetComponent<Image>();
        // The template sits outside the content; UI_TaskLogic clones it once for each task not yet
        // gained.
        m_item = transform.Find("m_item").GetComponent<Image>();
    }
}
