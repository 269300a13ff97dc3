/*
 * Runs a two-choice question whose prompt is a picture. UpdateInfo loads the image named by the
 * subject title from a sprite atlas chosen by the number in that title, then sizes it natively. It
 * also labels both buttons from the '|'-separated content and resets the buttons and signs. Button
 * handlers accept a press only in the eGame state. They compare the button index with
 * pSubject.answer to call OnWin or OnFail and show right or wrong sprites.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using LitJson;

public class UI_LookPictureCtrl : UI_SubjectCtrl 
{
    Image imgTitle;
    Button m_btnLeft;
	Button m_btnRight;

    Text txtButtonLeft;
    Text txtButtonRight;

    Image imgLeftSign;
    Image imgRightSign;


    protected override  void Awake()
    {
        base.Awake();
        imgTitle = transform.Find("imgTitle").GetComponent<Image>();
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
    /// Calls the base first because pSubject is loaded there and every line below reads it.
    /// </summary>
    public override void UpdateInfo(int Id)
	{
        base.UpdateInfo(Id);
        
        // The title is split on 'S' and the second part parsed as an integer, and dividing by 10
        // groups ten subjects per atlas. For example, "S123" gives 12 and loads from "Subject12".
        // The title needs an 'S' followed by only digits up to the next 'S' or the end, or
        // int.Parse throws.
        int num = int.Parse(pSubject.title.Split('S')[1])/10;

        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(imgTitle,"sprite_subject","Subject"+num,pSubject.title);
        // Resizes the image to the sprite's own pixel size, so pictures of different sizes are not
        // stretched to the previous one's rectangle.
        imgTitle.SetNativeSize();

        // Content must split on '|' into at least two parts, one label per button.
        string[] answers = pSubject.content.Split('|');
        txtButtonLeft.text = answers[0];
        txtButtonRight.text = answers[1];

        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnLeft.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Normal");
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnRight.GetComponent<Image>(),"sprite_atlas","UI_Pic","Sub_Normal");

        UIHelper.SetActive(false,imgLeftSign);
        UIHelper.SetActive(false,imgRightSign);

    }

    void OnLeft()
    {
		// Ignores presses while the buttons slide in or once this question has been answered.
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

        // The right button is choice index 1.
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
