/*
 * Runs a two-choice question in which one character of a four-character title is hidden.
 * UpdateInfo first clears the previous question's view and labels both buttons from the
 * '|'-separated content. It then writes each title character into one of four slots and covers
 * with a shade any slot whose character equals the correct choice. Presses count only in the eGame
 * state set by the base slide-in. The button's index compared with pSubject.answer decides between
 * OnWin and OnFail and between right and wrong sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;

public class UI_GuessWordCtrl : UI_SubjectCtrl 
{
    /// <summary>
    /// These are parallel lists with one entry per slot Title0 to Title3, so index i in each list
    /// refers to the same slot.
    /// </summary>
    List<Transform> TsTitleList;
    List<Text> TxtTitleList;
    List<Transform> TsShadeList;
    Button m_btnLeft;
	Button m_btnRight;

    Text txtButtonLeft;
    Text txtButtonRight;

    Image imgLeftSign;
    Image imgRightSign;


    protected override  void Awake()
    {
        base.Awake();

        TsTitleList = new List<Transform>();
        TxtTitleList = new List<Text>();
        TsShadeList = new List<Transform>();
        // Exactly four slots are looked up, and each TitleN child must have "txt" and "shade"
        // children or the lookups throw.
        for(int i=0; i<4; i++)
        {
            Transform ts = transform.Find(string.Format("Title{0}",i));
            TsTitleList.Add(ts);
            TxtTitleList.Add(ts.Find("txt").GetComponent<Text>());
            TsShadeList.Add(ts.Find("shade"));
        }

        m_btnLeft = transform.Find("CommonSubject/btnLeft").GetComponent<Button>();
        m_btnRight = transform.Find("CommonSubject/btnRight").GetComponent<Button>();

        txtButtonLeft = m_btnLeft.transform.Find("Text").GetComponent<Text>();
        txtButtonRight = m_btnRight.transform.Find("Text").GetComponent<Text>();

        imgLeftSign = m_btnLeft.transform.Find("sign").GetComponent<Image>();
        imgRightSign = m_btnRight.transform.Find("sign").GetComponent<Image>();

    }
    void Start()
    {
        UIHelper.AddButtonClick(m_btnLeft,()=>
		{
            OnLeft();
		});
		UIHelper.AddButtonClick(m_btnRight,()=>
		{
            OnRight();
		});
    }
    
    void Update()
    {
    }

    /// <summary>
    /// Returns every slot to visible text with no shade, hides both signs and sets the neutral
    /// button sprite, clearing whatever the previous question left behind.
    /// </summary>
    void ResetInfo()
    {

        for(int i=0; i<4; i++)
        {
            UIHelper.SetActive(false,TsShadeList[i]);
            UIHelper.SetActive(true,TxtTitleList[i]);
        }

        UIHelper.SetActive(false,imgLeftSign);
        UIHelper.SetActive(false,imgRightSign);
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnLeft.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Normal");
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnRight.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Normal");
    }

	public override void UpdateInfo(int Id)
	{
        base.UpdateInfo(Id);
        // The reset runs before the new title is written, so shades from the last question don't
        // remain on slots whose character no longer matches.
        ResetInfo();

        // Content must split on '|' into at least two parts. The part at index pSubject.answer is
        // the correct text used for shading below.
        string[] answers = pSubject.content.Split('|');
        txtButtonLeft.text = answers[0];
        txtButtonRight.text = answers[1];
        

        // The title needs at least as many characters as there are slots (four). Any extra
        // characters are not shown.
        char[] arrTitle = pSubject.title.ToCharArray();
        for(int i=0; i<TxtTitleList.Count; i++)
        {
            TxtTitleList[i].text = arrTitle[i].ToString();

            // Compares each character with the correct choice's text. For example, title "ABCD",
            // content "C|X" and answer 0 hide slot 2 behind its shade. A choice longer than one
            // character never matches, and every slot holding a repeated matching character is
            // shaded.
            if(answers[pSubject.answer] == arrTitle[i].ToString())
            {
                UIHelper.SetActive(true,TsShadeList[i]);
                UIHelper.SetActive(false,TxtTitleList[i]);
            }
            else
            {
                UIHelper.SetActive(false,TsShadeList[i]);
            }
        }
    }

    void OnLeft()
    {
		// Ignores presses until SlideInButtons has reached eGame, and after OnWin or OnFail has
		// set eEnd.
		if(eSubjectState != SubjectState.eGame)
            return;

        UIHelper.SetActive(true,imgLeftSign);

        // The left button is choice index 0.
        if(pSubject.answer == 0)
        {
            OnWin();
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnLeft.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Right");
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(imgLeftSign,"sprite_atlas","UI_Pic","Fill_Right");

        }
        else
        {
            OnFail();
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnLeft.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Wrong");
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(imgLeftSign,"sprite_atlas","UI_Pic","Fill_Wrong");

        }


    }

    void OnRight()
    {
		if(eSubjectState != SubjectState.eGame)
            return;

        
        UIHelper.SetActive(true,imgRightSign);
       
        // The right button is choice index 1, and any other answer value is treated as wrong.
        if(pSubject.answer == 1)
        {
            OnWin();
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnRight.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Right");
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(imgRightSign,"sprite_atlas","UI_Pic","Fill_Right");

        }
        else
        {
            OnFail();
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnRight.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Wrong");
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(imgRightSign,"sprite_atlas","UI_Pic","Fill_Wrong");

        }
    }
}
