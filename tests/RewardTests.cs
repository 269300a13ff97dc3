// The win window, tasks, the daily withdraw and the lucky draw.
using System.Text.RegularExpressions;
using Xunit;
using static JobSteps;

/// <summary>
/// Each test plays one full game run with GameRun.Play, checks the output with Checked, and splits
/// it with Screens, so screens[i] is the screen printed by the i-th "show" in the script.
/// </summary>
public class RewardTests
{
    [Fact]
    public void TheWinWindowShowsTheTableRewardAndDoublingPaysItTwiceAfterAVideo()
    {
        // Three shows: the win window as it first opens, the screen with the toast after the
        // doubling video, and the "my" page, where the balance is read.
        var output = Checked(GameRun.Play(Enter + Right(1) + @"
            show
            click WinWnd/m_root/m_btnDoubleGet
            waitfor TostVideoWnd
            show
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            show"));
        var screens = Screens(output);
        Assert.Equal("+0.50智力", TextOf(screens[0], "m_txtReward"));
        Assert.Equal("领取奖励", TextOf(screens[0], "m_txtDoubleGet"));
        // Nothing has been collected when the first screen is printed, so the withdraw figure
        // still reads 0智力 while the reward shows +0.50.
        Assert.Equal("0智力", TextOf(screens[0], "m_txtWithdraw"));
        Assert.Equal("0.3智力", TextOf(screens[0], "m_barTarget"));
        // The exact text of the video call is pinned, so any change to its arguments fails here.
        Assert.Contains("[Android] showRewardVideo(2, \"98\", \"\")", output);
        Assert.Equal("获得翻倍奖励+0.50智力", TextOf(screens[1], "m_txtTost"));
        Assert.DoesNotContain("WinWnd", screens[1]);
        Assert.Contains("ProblemWnd", screens[1]);
        // The doubling pays 0.50 twice, so the "my" page shows a balance of 1.
        Assert.Equal(1, Balance(screens[2]));
    }

    [Fact]
    public void PlainCollectsPayAndFlyRedPacketsEveryThirdPaysDoubleAfterAVideoAndASixStreakAddsTenPercent()
    {
        // Screen 0 follows the first plain collect, screen 1 follows question 3's collect, which
        // needs a video, and screen 2 is question 6's win window, which is never collected.
        var output = Checked(GameRun.Play(Enter + Right(1) + @"
            click WinWnd/m_root/m_btnGoNext
            wait 0.1
            show
            click ProblemWnd/m_btnGo
            wait 2.5" + AnswerRight(2, 2) + Right(3) + @"
            click WinWnd/m_root/m_btnGoNext
            waitfor TostVideoWnd
            show
            wait 2.5" + AnswerRight(4, 5) + Right(6) + @"
            show"));
        var screens = Screens(output);
        // The screen dump lists the flying red-packet icon under FlyIconContainer right after a
        // plain collect.
        Assert.Contains("FlyIconContainer\n          FlyIcon(Clone) [Image redPacket", screens[0]);
        Assert.Single(Regex.Matches(output, @"\[Android\] showRewardVideo\("));
        // Five collects each play the gold sound once and send one changeAmount request, and only
        // one of them needs a video.
        Assert.Equal(5, Regex.Matches(output, @"\[Audio\] play once gold").Count);
        Assert.Equal(5, Regex.Matches(output, "^客户端请求：URL地址：.*/userAccount/changeAmount", RegexOptions.Multiline).Count);
        // The doubled toast on screen 1 shows 0.30, which is 3000 in units of 1/10000 (the same
        // scale puts 1000 at 0.1 elsewhere), and paying it twice sends 6000.
        Assert.Contains("\"changeAmount\":6000,", output);
        Assert.Equal("获得翻倍奖励+0.30智力", TextOf(screens[1], "m_txtTost"));
        Assert.Equal("+0.20智力", TextOf(screens[2], "m_txtReward"));
        // The six-answer streak adds 10% of the 0.20 reward, which is 0.02, shown apart from the
        // +0.20.
        Assert.Equal("连对x6加成10%(0.02智力)", TextOf(screens[2], "m_txtDouble"));
        // Question 6 is the next third collect, so its button carries the doubled label.
        Assert.Equal("领取双倍奖励", TextOf(screens[2], "m_txtDoubleGet"));
    }

    [Fact]
    public void TasksMoveOnWithEachRightAnswerAndAClaimDoubledByAVideoPaysTwiceAndCloses()
    {
        // Screens: 0 is the task list at the start, 1 is the balance before the claim, 2 is the
        // list after five right answers, 3 is TaskRewardWnd, 4 is the list after the doubled
        // claim, and 5 is the final balance.
        var output = Checked(GameRun.Play(Enter + @"
            click BoardWnd/m_Bottom/m_btnTask
            wait 0.3
            show
            click BoardWnd/m_Bottom/m_btnSubject" + AnswerRight(1, 5) + @"
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            show
            click BoardWnd/m_Bottom/m_btnTask
            show
            click btnGain
            show
            click TaskRewardWnd/m_btnDouble
            wait 1
            show
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            show"));
        var screens = Screens(output);
        Assert.Equal(3, Regex.Matches(screens[0], "btnLoading").Count);
        Assert.Matches("txtTitle \"答对5道题\"\n *bar_txt \"0/5\"", screens[0]);
        Assert.Matches("txtTitle \"答对5道题\"\n *bar_txt \"5/5\"", screens[2]);
        // After five right answers exactly one row offers btnGain.
        Assert.Single(Regex.Matches(screens[2], "btnGain"));
        Assert.Equal("+0.3智力", TextOf(screens[3], "m_txtReward"));
        Assert.DoesNotContain("TaskRewardWnd", screens[4]);
        // The claimed task leaves the list and the next target, ten answers, takes its place.
        Assert.DoesNotContain("答对5道题", screens[4]);
        Assert.Contains("答对10道题", screens[4]);
        // The +0.3 reward, doubled by the video, adds 0.6 to the balance read before claiming; the
        // comparison uses two decimal places.
        Assert.Equal(Balance(screens[1]) + 0.6, Balance(screens[5]), 2);
    }

    [Fact]
    public void TheDailyWithdrawShowsWhatIsMissingOrClaimsAFinishedTaskAndOpensTheLuckyDraw()
    {
        // Screen 0 is the daily withdraw list, screen 1 follows the tap on the unfinished Item1,
        // and screen 2 follows the tap on the finished Item0.
        var screens = Screens(Checked(GameRun.Play(Enter + AnswerRight(1, 5) + @"
            click BoardWnd/m_Bottom/m_btnDayWithdraw
            wait 0.3
            show
            click DayWithdrawWnd/m_root/Item1/btnGo
            show
            click DayWithdrawWnd/m_root/Item0/btnGo
            wait 0.3
            show")));
        // Item0 needs 5 right answers and has them, so its button uses BtnWithYes; Item1 needs 10
        // and has 5, so its button uses BtnWithNo.
        Assert.Matches("Item0 [^\n]*\n *txtRate \"5/5\"\n *txtState \"已完成\"\n *btnGo [^\n]*BtnWithYes", screens[0]);
        Assert.Matches("Item1 [^\n]*\n *txtRate \"5/10\"\n *txtState \"未完成\"\n *btnGo [^\n]*BtnWithNo", screens[0]);
        // Tapping the unfinished item only tips the 10 − 5 = 5 answers still missing and opens
        // nothing.
        Assert.Equal("继续答对5道题可以抽奖哦", TextOf(screens[1], "m_Text"));
        Assert.DoesNotContain("LuckDrawWnd", screens[1]);
        // Claiming the finished item opens the lucky draw and closes the daily withdraw window.
        Assert.Contains("LuckDrawWnd", screens[2]);
        Assert.DoesNotContain("DayWithdrawWnd", screens[2]);
    }

    [Fact]
    public void TheLuckyDrawCountdownOpensTheDrawWhoseGiftIsPaidAndClosesBothWindows()
    {
        // Screen 0 is the "my" page with the countdown, screen 1 is the draw result, and screen 2
        // comes after the OK buttons.
        var output = Checked(GameRun.Play(Enter + AnswerRight(1, 3) + @"
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            show
            click m_LuckTime/btnLuck
            click LuckDrawWnd/m_btnGo
            show
            click m_btnCashGiftOK
            click m_btnWithdrawFinishOK
            click m_btnWithdrawGearOK
            wait 0.3
            show"));
        var screens = Screens(output);
        // Both 10:00 and 09:50 to 09:59 are accepted, so a few seconds passing before the show
        // still matches.
        Assert.Matches("本次抽奖机会即将失效，剩余(10:00|09:5\\d)", TextOf(screens[0], "txtTitle"));
        // The trailing space keeps a group name from matching longer node names that begin with
        // it; exactly one group must be shown.
        var shown = new[] { "m_CashGift", "m_WithdrawFinish", "m_WithdrawGear" }.Where(group => screens[1].Contains(group + " ")).ToArray();
        Assert.Single(shown);
        Assert.Contains("LuckDrawWnd", screens[1]);
        Assert.DoesNotContain("LuckDrawWnd", screens[2]);
        Assert.DoesNotContain("PopGiftWnd", screens[2]);
        if (shown[0] == "m_CashGift")
        {
            var gift = Regex.Match(TextOf(screens[1], "m_TitleCashGift"), "^获得现金奖励([1-4])智力$");
            Assert.True(gift.Success);
            // With 3 answers right, 7 more are needed for the next chance.
            Assert.Equal("距离下次抽奖机会，还差7道题", TextOf(screens[1], "m_ContentCashGift"));
            // The drawn cash of 1 to 4 is added to the earlier balance, compared to two decimal
            // places.
            Assert.Equal(Balance(screens[0]) + int.Parse(gift.Groups[1].Value), Balance(screens[2]), 2);
        }
        else if (shown[0] == "m_WithdrawGear")
        {
            var gear = Regex.Match(TextOf(screens[1], "m_TitleWithdrawGear"), "^可提现(\\d+)智力$");
            Assert.InRange(int.Parse(gear.Groups[1].Value), 300, 600);
            // The drawn gear amount must appear in a txtMoney line somewhere under m_ItemTime once
            // the windows close; the lazy group allows any lines in between.
            Assert.Matches("m_ItemTime [^\n]*\n(.*\n)*? *txtMoney \"" + gear.Groups[1].Value + "智力\"", screens[2]);
        }
    }
}
