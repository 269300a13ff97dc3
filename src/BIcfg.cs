/// <summary>
/// Lazily created single object holding analytics event key strings. Each field's value equals its
/// own name, so callers read keys through Instance instead of repeating literals. The fields are
/// plain public instance strings rather than constants, so code elsewhere can reassign them at
/// runtime, and every reader then sees the new value. Groups cover reward videos, tasks, sign-in,
/// seven-day rewards, withdrawals, gains and sharing.
/// </summary>
public class BIcfg
{
    private static BIcfg instance;
    public static BIcfg Instance
    {
        get
        {
            // The object is created on first access, and every later read returns that same
            // object.
            if (instance == null)
            {
                instance = new BIcfg();
            }
            return instance;
        }
    }

    /// <summary>
    /// Renaming a field leaves its key unchanged, and editing the string changes the key without
    /// touching callers.
    /// </summary>
    public string decorate_num = "decorate_num";
    public string tuhao_viode = "tuhao_viode";
    public string zhubo_viode = "zhubo_viode";
    public string batai_viode = "batai_viode";
    public string waiter_num = "waiter_num";
    public string menu_num = "menu_num";
    public string luck_video = "luck_video";


    public string dayTask_video = "dayTask_video";
    public string achieveTask_video = "achieveTask_video";
    public string upLvTask_video = "upLvTask_video";
    public string qingli_viode = "qingli_viode";
    public string lanke_viode = "lanke_viode";
    public string diancan = "diancan";

    public string yindao_goto = "yindao_goto";
    public string yindao_receive = "yindao_receive";
    public string everyDayTask_video = "everyDayTask_video";
    public string everyDayTask_signinInTx = "everyDayTask_signinInTx";
    //弹窗看视频签到
    public string layer_dialog_signinInVideo = "layer_dialog_signinInVideo";

    //弹窗看视频转盘
    public string layer_dialog_signinInTx = "layer_dialog_signinInTx";
    //7日奖励看视频获得双倍奖励
    public string task_7days_in_Video = "task_7days_in_Video";
    //7日奖励看视频做任务获得双倍奖励
    public string task_7days_taskVideo = "task_7days_taskVideo";

    public string everyDayTask_viewOpen = "everyDayTask_viewOpen";


    public string game_level = "game_level";
    public string game_infinite = "game_infinite";

    public string layer_rank_list = "layer_rank_list";


    public string layer_gift = "layer_gift";
    public string layer_signin = "layer_signin";
    //看视频签到后的界面
    public string layer_signin_finish = "layer_signin_finish";
    public string layer_openserver = "layer_openserver";
    //看视频7日奖励界面
    public string layer_openserver_finish = "layer_openserver_finish";

    /// <summary>
    /// Withdraw keys come in pairs that differ only by the _finish or _gain suffix, so each pair
    /// has its own key.
    /// </summary>
    public string layer_day_withdraw = "layer_day_withdraw";
    public string layer_day_withdraw_finish = "layer_day_withdraw_finish";
    public string layer_day_withdraw_gain = "layer_day_withdraw_gain";
    public string layer_paopao = "layer_paopao";
    public string layer_video_redpacket = "layer_video_redpacket";
    public string layer_video_redpacket_gain = "layer_video_redpacket_gain";
    public string layer_withdraw = "layer_withdraw";
    public string layer_withdraw_gain = "layer_withdraw_gain";

    public string layer_level_double = "layer_level_double";
    public string layer_level_get = "layer_level_get";
    public string layer_pop_box_gain = "layer_pop_box_gain";
    public string layer_pop_paopao_gain = "layer_pop_paopao_gain";
    public string layer_pop_stage_gain = "layer_pop_stage_gain";
    public string layer_rank_gain = "layer_rank_gain";
    public string layer_startitem_video = "layer_startitem_video";
    /// <summary>
    /// The last keys label sharing and invitation actions and follow the same rule: the value
    /// equals the field name.
    /// </summary>
    public string money_friends = "money_friends";
    public string save_picture = "save_picture";
    public string copy_link = "copy_link";
    public string share_wechat = "share_wechat";
    public string Invitation_succeeded = "Invitation_succeeded";

}
