/*
 * Runs a fill-in-the-blank word subject on a fixed grid of 48 tiles built in Awake. UpdateInfo
 * parses pSubject.title as an index into IdiomDataMager.mIdiomList and reads three parallel lists:
 * IndexList gives each word's tile, WordList gives its text, and AnswerList gives the word
 * positions left blank. The first two blank words go on the left and right buttons in random
 * order. A click writes the chosen word into the current blank and marks it right or wrong, and
 * Win advances AnswerIndex until two correct picks trigger OnWin. Awake must run before
 * UpdateInfo, because every later step indexes the tile lists that Awake fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 题目 填词
/// </summary>
public class UI_FillWordCtrl : UI_SubjectCtrl
{
    /// <summary>
    /// Prefab cloned once per grid tile; it needs a child named txt with a Text, and an Image on
    /// its root.
    /// </summary>
    public GameObject FillWordTitle;
    /// <summary>
    /// Tile text and background lists are index-aligned, so slot n in both belongs to the nth
    /// clone; IndexList values address these slots.
    /// </summary>
    List<Text> FillTextList;
    List<Image> FillImageList;

    Transform tsTitle;
    Button m_btnLeft;
    Button m_btnRight;
    Text txtButtonLeft;
    Text txtButtonRight;
    /// <summary>
    /// Position within AnswerList of the blank being answered; only 0 and 1 are reached, because
    /// Win clamps it at 1.
    /// </summary>
    int AnswerIndex;

    protected override void Awake()
    {
        base.Awake();

        FillTextList = new List<Text>();
        FillImageList = new List<Image>();

        tsTitle = transform.Find("Title");

        m_btnLeft = transform.Find("CommonSubject/btnLeft").GetComponent<Button>();
        m_btnRight = transform.Find("CommonSubject/btnRight").GetComponent<Button>();
        txtButtonLeft = m_btnLeft.transform.Find("Text").GetComponent<Text>();
        txtButtonRight = m_btnRight.transform.Find("Text").GetComponent<Text>();

        // Builds the 48 tiles in child order under Title; every IndexList value must fall in 0–47,
        // or the list lookups below throw.
        for (int i = 0; i < 48; i++)
        {
            GameObject gDesc = GameObject.Instantiate<GameObject>(FillWordTitle);
            gDesc.transform.SetParent(tsTitle, false);

            FillTextList.Add(gDesc.transform.Find("txt").GetComponent<Text>());
            FillImageList.Add(gDesc.transform.GetComponent<Image>());
        }
    }


    void Start()
    {
        // Clicks are wired in Start, after Awake has found the buttons.
        UIHelper.AddButtonClick(m_btnLeft, () => { OnLeft(); });
        UIHelper.AddButtonClick(m_btnRight, () => { OnRight(); });
    }

    void Update()
    {

    }

    /// <summary>
    /// 重置题目 数据
    /// </summary>
    private void ResetInfo()
    {
        // Resetting to 0 makes the first AnswerList entry the active blank for the new subject.
        AnswerIndex = 0;

        // Every tile starts hidden with the plain background, so tiles that no IndexList entry
        // uses stay blank.
        for (int i = 0; i < 48; i++)
        {
            UIHelper.SetActive(false, FillTextList[i]);
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[i], "sprite_atlas", "UI_Pic", "Fill_Bg");
        }

        // A correct pick hides its button, so both buttons are shown again and given the normal
        // sprite.
        UIHelper.SetActive(true, m_btnLeft);
        UIHelper.SetActive(true, m_btnRight);
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnLeft.GetComponent<Image>(), "sprite_atlas", "UI_Pic", "Sub_Normal");
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(m_btnRight.GetComponent<Image>(), "sprite_atlas", "UI_Pic", "Sub_Normal");
    }

    public override void UpdateInfo(int Id)
    {
        base.UpdateInfo(Id);

        ResetInfo();


        // The title is parsed as an index; a title that is not an integer makes int.Parse throw.
        PIdiomList  mp = Singleton<IdiomDataMager>.Instance.mIdiomList[int.Parse(pSubject.title)];
        List<int> xy = mp.IndexList;
        List<string> wy = mp.WordList;
        List<int> ay = mp.AnswerList;

        // Non-answer words are shown on an unchecked tile. The active blank,
        // AnswerList[AnswerIndex] (the first answer at this point), gets the check sprite, and
        // other blanks stay unchecked with their text hidden. Example: with IndexList [3,4,5,6]
        // and AnswerList [1,3], tiles 3 and 5 show words 0 and 2, tile 4 is checked, and tile 6 is
        // unchecked.
        for (int i = 0; i < xy.Count; i++)
        {
            if (!ay.Contains(i))
            {    
                UIHelper.SetActive(true, FillTextList[xy[i]]);

                FillTextList[xy[i]].text = wy[i];
                MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[xy[i]], "sprite_atlas", "UI_Pic", "Fill_UnCheck");
            }
            else if (xy[ay[AnswerIndex]] == xy[i] )
            {
                MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[xy[i]], "sprite_atlas", "UI_Pic", "Fill_Check");
            }
            else
            {
                MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[xy[i]], "sprite_atlas", "UI_Pic", "Fill_UnCheck");
            }
        }

        // Integer Random.Range excludes its upper bound, so btnTxt is 0 or 1. With 1, the left
        // button shows word AnswerList[1] and the right shows AnswerList[0]. Only the first two
        // answers ever reach the buttons, so AnswerList needs at least two entries.
        int btnTxt = UnityEngine.Random.Range(0, 2);
        txtButtonLeft.text = wy[ay[btnTxt]];
        if (btnTxt == 0)
        {
            txtButtonRight.text = wy[ay[1]];
        }
        else 
        {
            txtButtonRight.text = wy[ay[0]];
        }
    }

    /// <summary>
    /// 点击左按钮
    /// </summary>
    private void OnLeft()
    {
        // Clicks count only while the subject is in the eGame state.
        if (eSubjectState != SubjectState.eGame) return;

        PIdiomList mp = Singleton<IdiomDataMager>.Instance.mIdiomList[int.Parse(base.pSubject.title)];
        List<string> wy = mp.WordList;
        List<int> ay = mp.AnswerList;
        List<int> xy = mp.IndexList;

        // The picked word is written into the active blank whether or not it is right, so a wrong
        // pick stays visible until the next click overwrites it.
        Text txtAnswer = FillTextList[xy[ay[AnswerIndex]]];
        UIHelper.SetActive(true, txtAnswer);
        txtAnswer.text = txtButtonLeft.text;

        // A correct pick hides this button so its word can't be chosen again; a wrong pick only
        // gives the tile the error sprite.
        if (txtButtonLeft.text == wy[ay[AnswerIndex]])
        {
            Debug.Log("正确");

            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[xy[ay[AnswerIndex]]], "sprite_atlas", "UI_Pic", "Word_Win");
            

            Win();

            UIHelper.SetActive(false, m_btnLeft);
        }
        else
        {
            Debug.Log("错误");
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[xy[ay[AnswerIndex]]], "sprite_atlas", "UI_Pic", "Word_Error");
        }
    }
    /// <summary>
    /// 点击右按钮
    /// </summary>
    private void OnRight()
    {
        // Mirrors OnLeft for the right button; only the button whose text is compared and hidden
        // differs.
        if (eSubjectState != SubjectState.eGame) return;

        PIdiomList mp = Singleton<IdiomDataMager>.Instance.mIdiomList[int.Parse(base.pSubject.title)];
        List<string> wy = mp.WordList;
        List<int> ay = mp.AnswerList;
        List<int> xy = mp.IndexList;

        Text txtAnswer = FillTextList[xy[ay[AnswerIndex]]];
        UIHelper.SetActive(true, txtAnswer);
        txtAnswer.text = txtButtonRight.text;

        if (txtButtonRight.text == wy[ay[AnswerIndex]])
        {
            Debug.Log("正确");

            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[xy[ay[AnswerIndex]]], "sprite_atlas", "UI_Pic", "Word_Win");

            Win();

            UIHelper.SetActive(false, m_btnRight);
        }
        else
        {
            Debug.Log("错误");
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(FillImageList[xy[ay[AnswerIndex]]], "sprite_atlas", "UI_Pic", "Word_Error");
        }
    }


    /// <summary>
    /// Counts correct picks. The first moves AnswerIndex from 0 to 1. The second makes it 2, which
    /// is clamped back to 1 so later AnswerList indexing stays in range, and then OnWin is called.
    /// </summary>
    private void Win()
    {
        PIdiomList mp = Singleton<IdiomDataMager>.Instance.mIdiomList[int.Parse(base.pSubject.title)];
        List<int> xy = mp.IndexList;
        List<int> ay = mp.AnswerList;
        AnswerIndex++;
        if (AnswerIndex > 1)
        {
            AnswerIndex = 1;
            OnWin();
        }
    }
}
