/*
 * Runs a two-choice question whose prompt is shown as text. UpdateInfo fills the title and both
 * button labels from the subject record, resets both buttons to their neutral sprite and plays the
 * title's sound. A button press counts only while the base state is eGame. It then stops word
 * reading, shows that button's sign and compares the button's index with pSubject.answer. That
 * comparison decides whether OnWin or OnFail is called and whether right or wrong sprites are set
 * on the button and its sign.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;

public class UI_GuessIdiomCtrl : UI_SubjectCtrl 
{
    Text m_txtTitle;
    Button m_btnLeft;
	Button m_btnRight;

    Text txtButtonLeft;
    Text txtButtonRight;

    Image imgLeftSign;
    Image imgRightSign;

    /// <summary>
    /// Calls base.Awake first so the shared counters, reward panel and slide-in button references
    /// exist, then caches the title, both buttons, their labels and their sign images by child
    /// path.
    /// </summary>
    protected override  void Awake()
    {
        base.Awake();
        m_txtTitle = transform.Find("m_txtTitle").GetComponent<Text>();
        m_btnLeft = transform.Find("CommonSubject/btnLeft").GetComponent<Button>();
        m_btnRight = transform.Find("CommonSubject/btnRight").GetComponent<Button>();
        txtButtonLeft = m_btnLeft.transform.Find("Text").GetComponent<Text>();
        txtButtonRight = m_btnRight.transform.Find("Text").GetComponent<Text>();
        imgLeftSign = m_btnLeft.transform.Find("sign").GetComponent<Image>();
        imgRightSign = m_btnRight.transform.Find("sign").GetComponent<Image>();

    }
    void Start()
    {
        // Click handlers are wired in Start, which Unity runs after this object's Awake has cached
        // the buttons.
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

	public override void UpdateInfo(int Id)
	{
        base.UpdateInfo(Id);
        m_txtTitle.text = pSubject.title;

        // Content holds both choices separated by '|', so "A|B" gives the left label "A" and the
        // right label "B". It needs at least two parts or the indexing below throws.
        string[] answers = pSubject.content.Split('|');
        txtButtonLeft.text = answers[0];
        txtButtonRight.text = answers[1];

        // Signs are hidden and both buttons set back to the neutral sprite because the same view
        // is reused for every question and would otherwise keep the previous result's sprites.
        UIHelper.SetActive(false,imgLeftSign);
        UIHelper.SetActive(false,imgRightSign);
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnLeft.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Normal");
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnRight.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Normal");
        MonoSingleton<Sound>.Instance.PlaySubjectSound(pSubject.title);
    }

    void OnLeft()
    {
		// Ignores presses while the buttons slide in (eStart) or after an answer (eEnd). OnWin and
		// OnFail both set eEnd, so only the first press per question counts.
		if(eSubjectState != SubjectState.eGame)
            return;

        MonoSingleton<Sound>.Instance.StopReadWords();
        UIHelper.SetActive(true,imgLeftSign);

        // The left button is choice index 0, so it is correct only when answer is 0.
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

        MonoSingleton<Sound>.Instance.StopReadWords();
        
        UIHelper.SetActive(true,imgRightSign);

        // The right button is choice index 1, and any other answer value counts as wrong here.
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
