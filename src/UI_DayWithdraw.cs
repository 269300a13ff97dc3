/*
 * Binds the daily withdraw window's close button and the root that holds its rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_DayWithdraw : UIBase
{
    protected Button m_Close;
    protected Transform m_root;
    public override void Init()
    {
        m_Close = transform.Find("m_Close").GetComponent<Button>();
        m_root = transform.Find("m_root");
    }
}
