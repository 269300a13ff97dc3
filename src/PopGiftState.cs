/// <summary>
/// 抽奖结果：现金奖励、提现完成、限时提现档位
/// </summary>
public enum PopGiftState
{
    eCashGift,
    eWithdrawFinish,
    eWithdrawGear,
}
