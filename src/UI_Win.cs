/*
 * Caches the win window's widgets by fixed hierarchy paths into protected fields for the
 * UI_WinLogic subclass, which fills and wires them.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_Win : UIBase
{
    protected GameObject  m_root;
	protected Button  m_btnDoubleGet;
	protected Text  m_txtDoubleGet;
	protected Button  m_btnGoNext;
	protected Text  m_txtReward;
	protected Text  m_txtDouble;
	/// <summary>
	/// Group under m_root that holds the withdraw button and text, the Tip texts and the progress
	/// bar.
	/// </summary>
	protected GameObject  m_Top;
	protected Button  m_btnWithdraw;
	protected Text  m_txtWithdraw;
	protected Text  m_TipSurplus;
	protected Text  m_TipTarget;
	protected Image  m_bar;
	protected Text  m_barRate;
	protected Text  m_barTarget;

    /// <summary>
    /// Each path must match the window's hierarchy; if a node is renamed, Find returns null and the
    /// chained GetComponent call fails during Init.
    /// </summary>
    public override void Init()
    {
        m_root = transform.Find("m_root").gameObject;
		m_btnDoubleGet = transform.Find("m_root/m_btnDoubleGet").GetComponent<Button>();
		m_txtDoubleGet = transform.Find("m_root/m_btnDoubleGet/m_txtDoubleGet").GetComponent<Text>();
		m_btnGoNext = transform.Find("m_root/m_btnGoNext").GetComponent<Button>();
		m_txtReward = transform.Find("m_root/m_txtReward").GetComponent<Text>();
		m_txtDouble = transform.Find("m_root/m_txtDouble").GetComponent<Text>();
		m_Top = transform.Find("m_root/m_Top").gameObject;
		m_btnWithdraw = transform.Find("m_root/m_Top/Withdraw/m_btnWithdraw").GetComponent<Button>();
		m_txtWithdraw = transform.Find("m_root/m_Top/Withdraw/m_txtWithdraw").GetComponent<Text>();
		m_TipSurplus = transform.Find("m_root/m_Top/Tip/m_TipSurplus").GetComponent<Text>();
		m_TipTarget = transform.Find("m_root/m_Top/Tip/m_TipTarget").GetComponent<Text>();
		m_bar = transform.Find("m_root/m_Top/Bar/m_bar").GetComponent<Image>();
		m_barRate = transform.Find("m_root/m_Top/Bar/m_barRate").GetComponent<Text>();
		m_barTarget = transform.Find("m_root/m_Top/Bar/m_barTarget").GetComponent<Text>();
    }
}
