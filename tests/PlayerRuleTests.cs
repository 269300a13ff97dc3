// Rule tests of the player's numbers: the game config's tasks and cash-out tiers (PlayerInfo), the
// next tier to reach, and the lucky-draw gears with their timer (USubject).
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The game config as game/config answers it (the server stand-in's config): each value is JSON text.</summary>
static class GameConfig
{
    public static JsonData Parse() => JsonMapper.ToObject(JsonMapper.ToJson(new Dictionary<string, string>
    {
        ["user_withdraw_value"] = "{\"10\":3000,\"20\":100000,\"30\":300000,\"40\":500000,\"50\":1000000}",
        ["withdraw_level"] = "{\"20\":10,\"30\":30,\"40\":60,\"50\":100}",
        ["withdraw_grade"] = "{\"30\":2,\"40\":3,\"50\":5}",
        ["user_withdraw_limit"] = "{\"10\":1,\"20\":1,\"30\":1,\"40\":1,\"50\":1}",
        ["task"] = "[{\"id\":2101,\"title\":\"答对5道题\",\"num\":5,\"reward\":3000},{\"id\":2102,\"title\":\"答对10道题\",\"num\":10,\"reward\":5000}]",
        ["task_withdraw"] = "[{\"id\":3101,\"title\":\"抽奖1\",\"num\":3,\"reward\":0},{\"id\":3102,\"title\":\"抽奖2\",\"num\":10,\"reward\":0},{\"id\":3103,\"title\":\"抽奖3\",\"num\":20,\"reward\":0}]",
    }));

    /// <summary>What the login's config step does with it.</summary>
    public static void Apply()
    {
        PlayerInfo.Instance.gameCfg = Parse();
        PlayerInfo.Instance.SetGameCfg(PlayerInfo.Instance.gameCfg);
    }
}

public class PlayerRuleTests
{
    [Fact]
    public void GameConfigBuildsTasksGearsAndTiersAfreshEachTime()
    {
        var player = new PlayerInfo();
        player.SetGameCfg(GameConfig.Parse());
        player.SetGameCfg(GameConfig.Parse());
        Assert.Equal(new[] { 2101, 2102 }, player.TaskList);
        Assert.Equal(new Dictionary<int, int> { [2101] = 5, [2102] = 10 }, player.TaskDayDic);
        Assert.Equal(new[] { 3101, 3102, 3103 }, player.TaskWithdraw);
        Assert.Equal(5, player.TaskDataDic.Count);
        Assert.True(player.TaskDataDic[3102].IsWithdraw);
        Assert.False(player.TaskDataDic[2102].IsWithdraw);
        Assert.Equal(("答对10道题", 10, 5000), (player.TaskDataDic[2102].Title, player.TaskDataDic[2102].TaskNum, player.TaskDataDic[2102].Rewards));
        Assert.Equal(new[] { 10, 20, 30, 40, 50 }, player.WithList);
        Assert.Equal(100000, player.WithDic[20]);
        Assert.Equal(new[] { 0, 10, 30, 60, 100 }, player.WithList.Select(t => player.WithLevelDic[t]));
        Assert.Equal(new[] { 0, 0, 2, 3, 5 }, player.WithList.Select(t => player.WithGradeDic[t]));
    }

    [Theory]
    [InlineData(0, 0, 3000, "还差0.3智力可提现", "0.3智力")]         // the first tier above the balance
    [InlineData(5000, 0, 100000, "还差9.5智力可提现", "10智力")]     // a tier the balance has reached is passed
    [InlineData(0, 10, 100000, "还差10智力可提现", "10智力")]        // a tier already taken is passed
    [InlineData(2000000, 0, 1000000, "还差0智力可提现", "100智力")]  // none left: the last tier
    public void NextTierIsTheFirstNotReachedNorTaken(int balance, int taken, int target, string surplus, string targetText)
    {
        var player = new PlayerInfo { redPacketNum = balance };
        player.SetGameCfg(GameConfig.Parse());
        if (taken > 0) player.WithDicLog[taken] = true;
        player.SetWithdraw(out int gotTarget, out string gotSurplus, out string gotTargetText);
        Assert.Equal((target, surplus, targetText), (gotTarget, gotSurplus, gotTargetText));
    }

    static USubject StartPlayer()
    {
        InProcess.Start(typeof(UserManager));
        GameConfig.Apply();
        return UserManager.Instance.Owner.uSubject;
    }

    [Fact]
    public void LuckGearSurplusCountsNeverGoBelowZero()
    {
        var subject = StartPlayer();
        subject.MaxWinCount = 4;
        subject.LuckdrawGearIndex = 1;
        Assert.Equal(10, subject.GetLuckGearMaxCount());
        Assert.Equal(6, subject.GetLuckGearSurplusCount());
        Assert.Equal(3, subject.GetLuckGetMaxCount());
        Assert.Equal(0, subject.GetLuckGetSurplusCount());
    }

    [Fact]
    public void LuckGearRisesOneStepAtATimeAndStartsOneTimerForAnUnclaimedGear()
    {
        var subject = StartPlayer();
        long now = Util.NowUnixTime();
        subject.MaxWinCount = 2;
        subject.SetLuckGear();
        Assert.Equal((0, 0L), (subject.LuckdrawGearIndex, subject.LuckdrawTimer));

        subject.MaxWinCount = 100;
        subject.SetLuckGear();
        Assert.Equal(1, subject.LuckdrawGearIndex);
        Assert.InRange(subject.LuckdrawTimer, now + 600, now + 602);
        var saved = JsonUtility.FromJson<UBase>(File.ReadAllText(Application.persistentDataPath + "/player.dt"));
        Assert.Equal(1, saved.uSubject.LuckdrawGearIndex);

        // a running timer is not extended
        subject.LuckdrawTimer = now + 100;
        subject.SetLuckGear();
        subject.SetLuckGear();
        Assert.Equal((2, now + 100), (subject.LuckdrawGearIndex, subject.LuckdrawTimer));

        // an expired one starts again while a gear waits; none once every gear is claimed
        subject.LuckdrawTimer = now - 1;
        subject.AddLuckTimer();
        Assert.InRange(subject.LuckdrawTimer, now + 600, now + 602);
        subject.LuckdrawGetIndex = 2;
        subject.LuckdrawTimer = 0;
        subject.AddLuckTimer();
        Assert.Equal(0, subject.LuckdrawTimer);
    }
}
