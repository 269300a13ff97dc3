/*
 * Drives the question screen: on OpenNextSubject it hides the four question panels and shows the
 * one matching the current subject's category, and it also runs a scrolling notice strip under
 * m_fly. Ready first schedules the first notice through Invoke, then caches the panel controllers,
 * so OpenNextSubject depends on OnInitContext having run. Each notice is a cloned template tweened
 * left for 20 seconds. Its completion callback builds the next notice and destroys the old one, so
 * one chain keeps running while the object lives.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UI_SubjectLogic : UI_Subject
{
    /// <summary>
    /// Controllers for the four question kinds, found under Bottom in OnInitContext;
    /// OpenNextSubject shows at most one of them at a time.
    /// </summary>
    private UI_GuessIdiomCtrl _UI_GuessIdiomCtrl;
    private UI_GuessWordCtrl _UI_GuessWordCtrl;
    private UI_LookPictureCtrl _UI_LookPictureCtrl;
    private UI_FillWordCtrl _UI_FillWordCtrl;

    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[]
        {
            CLIENT_NOTIFI_ID.OpenNextSubject,
            CLIENT_NOTIFI_ID.OpenFly
        };
    }

    public override void OnMemberVars()
    {

    }

    public override void Ready()
    {
        OnInitEvent();

        OnInitContext();
    }

    public override void OnClear()
    {

    }

    public override void HandleNotification(NotifyArgs notification)
    {
        if (notification.NotifyID == CLIENT_NOTIFI_ID.OpenNextSubject)
        {
            OpenNextSubject();
        }
        else if (notification.NotifyID == CLIENT_NOTIFI_ID.OpenFly)
        {
            // Args must be a boxed bool, or the unboxing cast throws.
            SetFly((bool)notification.Args);
        }
    }

    //---------

    /// <summary>
    /// 初始化事件
    /// </summary>
    private void OnInitEvent()
    {
        // Invoke finds the method by its string name, so renaming setMsg stops the first notice;
        // after the 2-second delay, each later notice is started by the previous one's tween.
        Invoke("setMsg",2);

        UIHelper.SetActive(false, m_fly);
    }

    /// <summary>
    /// 初始化类容
    /// </summary>
    private void OnInitContext()
    {
        // These are fixed child paths; if a child is missing, Find returns null and GetComponent
        // throws a NullReferenceException here.
        _UI_GuessIdiomCtrl = transform.Find("Bottom/GuessIdiom").GetComponent<UI_GuessIdiomCtrl>();
        _UI_GuessWordCtrl = transform.Find("Bottom/GuessWord").GetComponent<UI_GuessWordCtrl>();
        _UI_LookPictureCtrl = transform.Find("Bottom/LookPicture").GetComponent<UI_LookPictureCtrl>();
        _UI_FillWordCtrl = transform.Find("Bottom/FillWord").GetComponent<UI_FillWordCtrl>();
    }

    private void OpenNextSubject()
    {
        UIHelper.SetActive(false, _UI_GuessWordCtrl.transform);
        UIHelper.SetActive(false, _UI_GuessIdiomCtrl.transform);
        UIHelper.SetActive(false, _UI_LookPictureCtrl.transform);
        UIHelper.SetActive(false, _UI_FillWordCtrl.transform);

        var subject = Singleton<TableManager>.Instance.GetPSubjectByKey(MonoSingleton<UserManager>.Instance.Owner.uSubject.Id);
        var subjectCate = Singleton<TableManager>.Instance.GetPSubjectCateByKey(subject.cate_id);
        // A cate_id that matches no case leaves every panel hidden.
        switch((SubjectType)subject.cate_id)
        {
            case SubjectType.eLookPicture:
                UIHelper.SetActive(true, _UI_LookPictureCtrl.transform);
                _UI_LookPictureCtrl.UpdateInfo(subject.id);
                break;
            case SubjectType.eGuessWord:
                UIHelper.SetActive(true, _UI_GuessWordCtrl.transform);
                _UI_GuessWordCtrl.UpdateInfo(subject.id);
                break;
            case SubjectType.eGuessIdiom:
                UIHelper.SetActive(true, _UI_GuessIdiomCtrl.transform);
                _UI_GuessIdiomCtrl.UpdateInfo(subject.id);
                break;
            case SubjectType.eFillWord:
                UIHelper.SetActive(true, _UI_FillWordCtrl.transform);
                _UI_FillWordCtrl.UpdateInfo(subject.id);
                break;
        }
    }

    private void SetFly(bool state)
    {
        UIHelper.SetActive(false, m_fly);
    }

    private void setMsg()
    {
        string[] sentences =
        {
         "白衣衣衣俊郎",
         "帅萌的酷",
         "女骑士人",
         "傲氣衣逼人",
         "分享拥抱",
         "炫彩衣衣死神",
         "天使在唱歌",
         "不要活给别人看",
         "逆向衣的风",
         "更适合飞翔",
         "活给别人看",
         "在网络里",
         "不细心的相遇",
         "万人瞩目",
         "仰望明天",
         "我在青山之颠",
         "为梦衣加油",
         "我相信的",
         "我能衣衣衣够的",
         "过得比你好",
         "一边得到",
         "一边衣失去",
         "请别缺席",
         "眉眼如初工",
         "转身後微笑",
         "今日不走明天要跑",
         "明天会更好",
         "倔强说不痛",
         "詯胜悧衣衣在",
         "漫长的青春",
         "成王败衣寇",
         "你爱我像谁",
         "奋斗衣衣终身",
         "默数衣忧伤",
         "心比衣天高",
         "名骏衣衣衣自强",
         "要有女王心",
         "幸福如覆薄冰",
         "一路狂奔",
         "得不到的人",
         "有志竟衣衣成",
         "天天好心境",
         "用灵魂述说",
         "心疼到衣爆",
         "强颜欢笑",
         "以身报国",
         "追逐幸福的脚步",
         "一米阳光三寸暖",
         "生气不如争气",
         "安于得失",
         "淡于成败",
         "好好学衣习",
         "无处安放",
         "有生之衣年",
         "你若盛开",
         "谁给我未来",
         "笑而不衣语",
         "不想努力",
         "不想长衣大",
         "高傲的存在",
         "嘶啸江山",
         "疯子无厘头",
         "不再依恋她",
         "别深拥一个梦",
         "不合脚的鞋",
         "随遇而安",
         "急起直衣追",
         "凿壁偷光",
         "唯有坚衣持",
         "幸福之后",
         "一花一世界",
         "给时间时间",
         "不再犹衣衣豫",
         "凤翔九天",
         "浅酌低唱",
         "只知坚持",
         "云卷云衣衣舒",
         "晟功恠望",
         "一张一衣弛",
         "永不言弃",
         "燕雀之上",
         "爱拼就能赢",
         "崛起的年",
         "勇敢的从",
         "微笑向前行",
         "学会坚强。",
         "风云再起",
         "永不言弃",
         "有恃无恐",
         "笑脸赢人脉",
         "艳压群芳",
         "骏马当自强",
         "天使不曾离开"
         };
        // Index i of moneys pairs with index i of weightProgress.
        string[] moneys = { "0.3", "0.5", "1", "5", "300", "500" };

        //权重数组
        int[] weightProgress = { 30, 10, 10, 30, 20, 10 };
        // Turns the weights into running totals: {30,10,10,30,20,10} becomes
        // {30,40,50,80,100,110}, and maxWeightProgres ends at 110.
        int maxWeightProgres = 0;
        for (int i = 0; i < weightProgress.Length; i++)
        {
            weightProgress[i] += maxWeightProgres;
            maxWeightProgres = weightProgress[i];
        }
        // Integer Random.Range excludes its upper bound, so progress runs from 0 to 110 inclusive.
        int progress = UnityEngine.Random.Range(0, maxWeightProgres + 1);

        string money = "";
        // The first running total at or above progress wins: 45 passes 30 and 40 and stops at 50,
        // giving "1"; values 0 to 30 give "0.3", so that amount has 31 of the 111 outcomes.
        for (int i = 0; i < weightProgress.Length; i++)
        {
            if (progress <= weightProgress[i])
            {
                money = moneys[i];
                break;
            }
        }
        // 取1个
        string csentence = sentences[UnityEngine.Random.Range(0, sentences.Length)];
        //取全名第一个字和最后一个字符
        string nname = "";
        // Keeps the first and last characters and replaces the rest with stars: a five-character
        // phrase becomes its first character, three stars and its last; a one-character phrase
        // stays as it is.
        for (int i = 0; i < csentence.Length; i++)
        {
            if (i == 0 || i == csentence.Length - 1)
            {
                nname += csentence[i];
            }
            else
            {
                nname += "*";
            }

        }

        string lastmsgw = "";

        // Range(1,3) returns 1 or 2, which picks template item1 or item2 under m_fly.
        int randomNum = UnityEngine.Random.Range(1,3);
        
        Transform tp = CustomExtendMethod.GetChildByName(m_fly.transform, "item"+randomNum);
        // The clone copies the template's state, so below it is explicitly activated, reparented
        // and given the template's local position.
        Transform f = Instantiate(tp);
        // Width estimate: 8 plus the masked name length, times 35, plus 100; a five-character name
        // gives 13 * 35 + 100 = 555.
        int cLen = 8 +nname.Length;

        // Only the two largest amounts get white and yellow text and the TipHeightBg sprite; the
        // others use red highlights and TipBg.
        if (money == "300" || money == "500")
        {
            lastmsgw = "<color=white>恭喜<color=yellow>" + nname + "</color>成功提现<color=yellow>" + money + "</color>智力</color>";
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(f.GetComponent<Image>(), "sprite_atlas", "UI_Pic", "TipHeightBg");
        }
        else
        {
            lastmsgw = "恭喜<color=red>" + nname + "</color>成功提现<color=red>" + money + "</color>智力";
            MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(f.GetComponent<Image>(), "sprite_atlas", "UI_Pic", "TipBg");
        }

        f.gameObject.SetActive(true);
        // SetParent keeps the world position by default, so scale and local position are reset
        // afterwards to match the template.
        f.transform.SetParent(m_fly.transform);
        f.transform.localScale = new Vector3(1, 1, 1);
        f.transform.localPosition = new Vector3(tp.localPosition.x, tp.localPosition.y, tp.localPosition.z);
        CustomExtendMethod.GetChildByName(f.transform, "txt").GetComponent<Text>().text = lastmsgw;
        //计算宽度
        f.GetComponent<RectTransform>().sizeDelta = new Vector2(cLen*35+100,f.GetComponent<RectTransform>().rect.size.y);

        // Random.Range(0, 21) gives 0 to 20, which is used as the RankIcon sprite name.
        MonoSingleton<BundleManager>.Instance.SetAssetBundleSpriteAtlas(CustomExtendMethod.GetChildByName(f.transform, "head").GetComponent<Image>(), "sprite_atlas", "RankIcon", UnityEngine.Random.Range(0, 21).ToString());
        // After 20 seconds at constant speed, the callback starts the next notice before
        // destroying this one, so within one chain the notices follow one after another.
        f.DOLocalMoveX(-1000f, 20)//20秒飘到-1000坐标
        .SetEase(Ease.Linear)//使用线性速率
        .OnComplete(() => {//一段移动动画执行完毕后执行的回调
            setMsg();
            Destroy(f.gameObject);
        });

    }
}
