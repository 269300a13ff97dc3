/// <summary>
/// 客户端通知ID
/// </summary>
public enum CLIENT_NOTIFI_ID
{
    APPLICATION_QUIT,
    TIP_OPEN,
    OpenNextSubject,
    OpenFly,
    SubjectFinishNum,
    ShowPanelMy,
    RefreshMy,
    PopGift,
    TaskRewardTaskId,
    TaskRewardGain,
    TostVideo,
    /// <summary>
    /// PlayerInfo sends this both right after a local balance increase and after reading the
    /// balance from the server.
    /// </summary>
    add_RedPacketNum_Success,
    wx_bind,
    interstitialAd_loadFinish,
    interstitialAd_loadFail,
}
