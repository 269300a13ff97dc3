/*
 * Caches the title text under Bottom/GuessIdiom and the m_fly image when Init is called, for
 * subclasses to use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UI_Subject : UIBase 
{
	protected Text m_txtTitle;
    protected Image m_fly;
	public override void Init()
	{
		m_txtTitle = transform.Find("Bottom/GuessIdiom/m_txtTitle").GetComponent<Text>();
		m_fly = transform.Find("m_fly").GetComponent<Image>();
	}
	
}
