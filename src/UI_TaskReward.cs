/*
 * Caches the reward window's double button, get button and reward text by fixed child path in
 * Init, for UI_TaskRewardLogic to use.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TaskReward : UIBase
{
    protected Button m_btnDouble;
    protected Button m_btnGet;
    protected Text m_txtReward;

    public override void Init()
    {
        m_btnDouble = transform.Find("m_btnDouble").GetComponent<Button>();
        m_btnGet = transform.Find("m_btnGet").GetComponent<Button>();
        m_txtReward = transform.Find("m_txtReward").GetComponent<Text>();
    }
}
