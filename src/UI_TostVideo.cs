/*
 * Caches the toast text under root by path in Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TostVideo : UIBase
{
    protected Text m_txtTost;

    public override void Init()
    {
        m_txtTost = transform.Find("root/m_txtTost").GetComponent<Text>();
    }
}
