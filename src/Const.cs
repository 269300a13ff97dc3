/// <summary>
/// Holds fixed values that the rest of the game reads directly: frame-rate caps, UI resource paths,
/// timer lengths and reward counts, key strings, sprite names, asset bundle names and sound names.
/// Nothing here is computed or changed at run time. Var_WithdrawTimeGear and Var_LuckdrawTime are
/// seconds, because USubject adds them to Util.NowUnixTime to set unlock times, so 600 means a
/// ten-minute wait.
/// </summary>
public class Const {

    /// <summary>
    /// Target frame rate, in frames per second, for normal running.
    /// </summary>
    public const int NORMAL_FRAMERATE = 60; // 设置 低手机帧数
    /// <summary>
    /// Reduced frames-per-second cap, a sixth of NORMAL_FRAMERATE.
    /// </summary>
    public const int LIMIT_FRAMERATE = 10; // 超出时，对限制手机帧数
    /// <summary>
    /// Because this is a const false, any branch that tests it is fixed when the game is built and
    /// cannot be switched while it runs.
    /// </summary>
    public const bool SHOW_WITHDRAW = false;//是否显示提现界面



    public const string PIC_UI_TARGET = "UI/Target";
    public const string PIC_UI_STARTITEM = "UI/StartItem";
    public const string PIC_UI_MAP = "UI/Map";






    public const string KEY_FEE_PER_COIN = "FeePerCoin";




    /// <summary>
    /// 关卡倒计时
    /// </summary>
    public const int Var_LevelTimer = 30;
    /// <summary>
    /// 小时看完广告后道具增加时间
    /// </summary>
    public const int Var_ItemAddTimer = 10;
    /// <summary>
    /// 提示 倒计时
    /// </summary>
    public const int Var_HintTimer = 10;
    /// <summary>
    /// 视频弹框持续时间
    /// </summary>
    public const int Var_ReviveTimer = 30;
    /// <summary>
    /// 点击错误倒计时
    /// </summary>
    public const int Var_ClickErrorTimer = 5;

    /// <summary>
    /// 观看激励广告次数
    /// </summary>
    public const int Var_WatchVideoAd = 4;
    /// <summary>
    /// 通关红包次数
    /// </summary>
    public const int Var_CloseLevelRedPacket = 3;
    /// <summary>
    /// 提现特效 转圈次数
    /// </summary>
    public const int Var_OpenWithdrawCount = 2;

    /// <summary>
    /// 连胜次数达到规定国值
    /// </summary>
    public const int Var_LevelPop = 100;

    /// <summary>
    /// 红包飞条  倒计时关数条件
    /// </summary>
    public const int Var_TimerRedPacket_Level = 6;
    /// <summary>
    /// 红包飞条 倒计时 倒计时 秒数
    /// </summary>
    public const int Var_TimerRedPacket_Time = 40;
    /// <summary>
    /// 红包飞条 倒计时 次数
    /// </summary>
    public const int Var_TimerRedPacket_Count = 2;




    /// <summary>
    /// 提现档次解锁时间
    /// </summary>
    public const int Var_WithdrawTimeGear = 600;
    /// <summary>
    /// 幸运抽奖解锁时间
    /// </summary>
    public const int Var_LuckdrawTime = 600;
    /// <summary>
    /// 动态位置修改间隔
    /// </summary>
    public const int Var_DynamicGear = 60;


    /// <summary>
    /// 新红包领取
    /// </summary>
    public const string Var_GetNewGift = "Var_GetNewGift";








    public const string LAYER_MASK = "mask";

    /// <summary>
    /// Each value is spelled the same as its identifier. Changing a value changes the key string
    /// that callers look up, so anything already saved under the old string would no longer be
    /// found.
    /// </summary>
    public const string Prefs_First_Login = "Prefs_First_Login";
    public const string Prefs_CheckName = "Prefs_CheckName";

    public const string Prefs_First_StartAnswer = "Prefs_First_StartAnswer";



    public const string Prefs_FlyState = "Prefs_FlyState";



    public const string Subject = "Subject";
    public const string UI_Pic = "UI_Pic";
    public const string Fill_Bg = "Fill_Bg";
    public const string Fill_Check = "Fill_Check";
    public const string Fill_UnCheck = "Fill_UnCheck";
    public const string Fill_Right = "Fill_Right";
    public const string Fill_Wrong = "Fill_Wrong";
    public const string Sub_Normal = "Sub_Normal";
    public const string Sub_Right = "Sub_Right";
    public const string Sub_Wrong = "Sub_Wrong";

    public const string BtnWithYes = "BtnWithYes";
    public const string BtnWithNo = "BtnWithNo";

    public const string RankIcon = "RankIcon";
    public const string TipBg = "TipBg";
    public const string TipHeightBg = "TipHeightBg";
    public const string Word_Win = "Word_Win";
    public const string Word_Error = "Word_Error";


    /// <summary>
    /// TableData passes Bundle_Data_Config, together with a table name, to BundleManager.LoadBundle
    /// to get the JSON text of that table.
    /// </summary>
    public const string Bundle_UI_Windows = "ui_windows";
    public const string Bundle_SpriteAtlas = "sprite_atlas";
    public const string Bundle_Data_Config = "data_config";
    public const string Bundle_Sound = "sound";
    public const string Bundle_SpriteSubject = "sprite_subject";



    public const string Sound_Bgm = "bgm";
    public const string Sound_Win = "win";
    public const string Sound_Fail = "fail";
    public const string Sound_Gold = "gold";
}
