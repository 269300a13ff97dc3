/*
 * Serializable player save data. UBase holds identity and login and logout times, and always owns
 * a USubject created in its constructor. USubject holds win counts and the lucky-draw and withdraw
 * tiers. Its tier methods use entries of PlayerInfo.TaskWithdraw as keys into TaskDataDic to read
 * each tier's TaskNum, and they report changes through UserManager.MaybeChanged. Times are Unix
 * seconds from Util.NowUnixTime.
 */
using System;

[Serializable]
public class UBase {
    public string Id;
    /// <summary>
    /// USER_ID
    /// </summary>
    public string UserId;
    //用户名称
    public string Name;
    //上次登录日期
    public int LastLoginDate;
    //上次登录时间
    public long LastLoginTime;
    //上次退出游戏时间
    public long LastLogoutTime;
    //自第一次登录后，设为true
    public bool FirstLoginDate;

    /// <summary>
    /// 玩家参数
    /// </summary>
    public USubject uSubject;

    public UBase() {
        uSubject = new USubject();
    }
}

/// <summary>
/// 玩家参数
/// </summary>
[Serializable]
public class USubject {
    public int Id;

    /// <summary>
    /// 答题成功数
    /// </summary>
    public int MaxWinCount;

    public int DayWinCount;

    public int ContinueWinCount;












    /// <summary>
    /// 幸运抽奖档次
    /// </summary>
    public int LuckdrawGearIndex;

    /// <summary>
    /// 幸运抽奖获取档次
    /// </summary>
    public int LuckdrawGetIndex;

    /// <summary>
    /// 幸运抽奖解锁时间
    /// </summary>
    public long LuckdrawTimer;









    /// <summary>
    /// 提现档次
    /// </summary>
    public int WithdrawGear;
    /// <summary>
    /// 提现档次解锁时间
    /// </summary>
    public long WithdrawGearTime;

    /// <summary>
    /// 提示弹窗次数
    /// </summary>   
    public int LevelPopTostCount;





    public USubject() {
        Id = 1;
    }

    /// <summary>
    /// 剩余档次差值次数
    /// </summary>
    public int GetLuckGearSurplusCount()
    {
        // Wins still needed for the current tier. TaskNum 50 and MaxWinCount 42 give 8, and the
        // result never drops below 0.
        return Math.Max(0, GetLuckGearMaxCount() - MaxWinCount);
    }

    /// <summary>
    /// 获取档次最大值
    /// </summary>
    public int GetLuckGearMaxCount()
    {
        return PlayerInfo.Instance.TaskDataDic[PlayerInfo.Instance.TaskWithdraw[LuckdrawGearIndex]].TaskNum;
    }

    /// <summary>
    /// 设置档次
    /// </summary>
    public void SetLuckGear()
    {
        // Moves up at most one tier per call and never past the last TaskWithdraw entry.
        // AddLuckTimer runs whether or not the tier moved.
        if (MaxWinCount >= GetLuckGearMaxCount() && LuckdrawGearIndex < PlayerInfo.Instance.TaskWithdraw.Count - 1)
        {
            LuckdrawGearIndex += 1; 
            MonoSingleton<UserManager>.Instance.MaybeChanged();
        }
        AddLuckTimer();
    }

    /// <summary>
    /// 添加幸运抽奖倒计时
    /// </summary>
    public void AddLuckTimer()
    {
        // Starts the 600-second timer only when a tier is unlocked but not yet claimed and no
        // earlier timer is still running, so a running timer is never extended.
        if (LuckdrawGearIndex > LuckdrawGetIndex && LuckdrawTimer < Util.NowUnixTime())
        {
            LuckdrawTimer = Util.NowUnixTime() + Const.Var_LuckdrawTime;
        }
    }


    /// <summary>
    /// 剩余档次-领取差值次数
    /// </summary>
    public int GetLuckGetSurplusCount()
    {
        return Math.Max(0, GetLuckGetMaxCount() - MaxWinCount);
    }

    /// <summary>
    /// 领取最大值
    /// </summary>
    public int GetLuckGetMaxCount()
    {
        return PlayerInfo.Instance.TaskDataDic[PlayerInfo.Instance.TaskWithdraw[LuckdrawGetIndex]].TaskNum;
    }

    public void CreateWithdrawGear()
    {
        // Gives 300 to 600 inclusive, because the int max is exclusive and 600 + 1 is passed. The
        // unlock time is set 600 seconds ahead.
        WithdrawGear = UnityEngine.Random.Range(300, 600 + 1);
        WithdrawGearTime = Util.NowUnixTime() + Const.Var_WithdrawTimeGear;
        MonoSingleton<UserManager>.Instance.MaybeChanged();
    }
}
