/*
 * Binds the fail screen's widgets by hierarchy path: the root panel, a top bar with the withdraw
 * balance button and text, the revive and continue buttons, and a hint text.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_Fail : UIBase
{
	protected GameObject m_root;
	protected GameObject m_Top;
	protected Button m_btnWithdraw;
	protected Text m_txtWithdraw;
	protected Button m_btnRevive;
	protected Button m_btnGoNext;
	protected Text m_txtHint;
	/// <summary>
	/// Each path is relative to this transform, and a missing node makes Init throw.
	/// </summary>
	public override void Init()
	{
		m_root = transform.Find("m_root").gameObject;
		m_Top = transform.Find("m_root/m_Top").gameObject;
		m_btnWithdraw = transform.Find("m_root/m_Top/Withdraw/m_btnWithdraw").GetComponent<Button>();
		m_txtWithdraw = transform.Find("m_root/m_Top/Withdraw/m_txtWithdraw").GetComponent<Text>();
		m_btnRevive = transform.Find("m_root/m_btnRevive").GetComponent<Button>();
		m_btnGoNext = transform.Find("m_root/m_btnGoNext").GetComponent<Button>();
		m_txtHint = transform.Find("m_root/m_txtHint").GetComponent<Text>();
	}
}
