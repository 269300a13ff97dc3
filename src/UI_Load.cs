/*
 * Binds the loading screen's fill image, which serves as its progress bar.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Load : UIBase
{
	protected Image m_bar;
	public override void Init()
	{
		m_bar = transform.Find("m_bar").GetComponent<Image>();
	}
}
