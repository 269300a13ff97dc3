/*
 * Binds the entry screen's widgets by hierarchy path: a background, the consent popup with its
 * agreement, privacy, agree and refuse buttons, and the update panel with its download button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Entry : UIBase
{
	protected Image m_BgPanel;
	protected GameObject m_PopPanel;
	protected Button m_btnXieyi;
	protected Button m_btnZhengce;
	protected Button m_btnAgree;
	protected Button m_btnRefuse;
	protected Image m_VerPanel;
	protected Button m_btnDown;
	/// <summary>
	/// Transform.Find returns null for a missing path, so renaming a node in the prefab makes Init
	/// throw.
	/// </summary>
	public override void Init()
	{
		m_BgPanel = transform.Find("m_BgPanel").GetComponent<Image>();
		m_PopPanel = transform.Find("m_PopPanel").gameObject;
		m_btnXieyi = transform.Find("m_PopPanel/m_btnXieyi").GetComponent<Button>();
		m_btnZhengce = transform.Find("m_PopPanel/m_btnZhengce").GetComponent<Button>();
		m_btnAgree = transform.Find("m_PopPanel/m_btnAgree").GetComponent<Button>();
		m_btnRefuse = transform.Find("m_PopPanel/m_btnRefuse").GetComponent<Button>();
		m_VerPanel = transform.Find("m_VerPanel").GetComponent<Image>();
		m_btnDown = transform.Find("m_VerPanel/m_btnDown").GetComponent<Button>();
	}
}
