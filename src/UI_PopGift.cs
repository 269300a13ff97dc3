/*
 * Looks up the controls of a popup that holds three alternative panels (cash gift, withdraw finish
 * and withdraw gear) by fixed child paths. Init only caches references, while UI_PopGiftLogic
 * chooses which panel is visible and wires the buttons. If a child is renamed or moved, Find
 * returns null and the chained access throws during Init.
 */
using UnityEngine.UI;
using UnityEngine;

public class UI_PopGift : UIBase
{
	/// <summary>
	/// Cash gift panel; its OK button collects the reward, and its title and content texts are
	/// refilled each time it is shown.
	/// </summary>
	protected GameObject m_CashGift;
	protected Button m_btnCashGiftOK;
	protected Text m_TitleCashGift;
	protected Text m_ContentCashGift;

    protected GameObject m_WithdrawFinish;
    protected Button m_btnWithdrawFinishOK;
    protected Text m_TitleWithdrawFinish;

	/// <summary>
	/// Withdraw gear panel, which has both an OK and a close button.
	/// </summary>
	protected GameObject m_WithdrawGear;
	protected Button m_btnWithdrawGearOK;
	protected Button m_btnWithdrawGearClose;
	protected Text m_TitleWithdrawGear;


    public override void Init()
	{
		m_CashGift = transform.Find("m_CashGift").gameObject;
		m_btnCashGiftOK = transform.Find("m_CashGift/m_btnCashGiftOK").GetComponent<Button>();
		m_TitleCashGift = transform.Find("m_CashGift/m_TitleCashGift").GetComponent<Text>();
		m_ContentCashGift = transform.Find("m_CashGift/m_ContentCashGift").GetComponent<Text>();

        m_WithdrawFinish = transform.Find("m_WithdrawFinish").gameObject;
        m_btnWithdrawFinishOK = transform.Find("m_WithdrawFinish/m_btnWithdrawFinishOK").GetComponent<Button>();
        m_TitleWithdrawFinish = transform.Find("m_WithdrawFinish/m_TitleWithdrawFinish").GetComponent<Text>();

		m_WithdrawGear = transform.Find("m_WithdrawGear").gameObject;
		m_btnWithdrawGearOK = transform.Find("m_WithdrawGear/m_btnWithdrawGearOK").GetComponent<Button>();
		m_btnWithdrawGearClose = transform.Find("m_WithdrawGear/m_btnWithdrawGearClose").GetComponent<Button>();
		m_TitleWithdrawGear = transform.Find("m_WithdrawGear/m_TitleWithdrawGear").GetComponent<Text>();
	}
	public UI_PopGift() : base()
	{

	}
}
