// The "my" page's withdraw, WeChat login, the withdraw log and setup.
using Xunit;
using static JobSteps;

public class WithdrawTests
{
    /// <summary>Answers the first question, collects 0.5智力, binds WeChat on the "my" page and
    /// withdraws the novice tier.</summary>
    const string WithdrawNovice = @"
        click WinWnd/m_root/m_btnGoNext
        click ProblemWnd/m_btnGo
        click BoardWnd/m_Bottom/m_btnMy
        wait 0.3
        show
        click m_Withdraw/m_btnWithdraw
        click WeChatLoginWnd/panel/m_btnLogin
        wait 0.6
        click m_Withdraw/m_btnWithdraw
        wait 1
        ";

    [Fact]
    public void TheNoviceTierIsChosenFirstAndWithdrawsAfterAVideoWithATipFreshRecordsAndBalance()
    {
        // Screens: 0 is the "my" page before any answer, 1 is the page inside WithdrawNovice, 2
        // follows the withdraw, 3 is the page reopened, and 4 follows another withdraw tap.
        var output = Checked(GameRun.Play(Enter + @"
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            show
            click BoardWnd/m_Bottom/m_btnSubject" + Right(1) + WithdrawNovice + @"
            show
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            show
            click m_Withdraw/m_btnWithdraw
            show"));
        var screens = Screens(output);
        // The novice 0.3 tier is the first item and starts checked.
        Assert.Matches("m_RedPackageItem\\(Clone\\) [^\n]*\n *Checked [^\n]*\n *txtMoney \"0.3智力\"\n *Novice", screens[0]);
        Assert.Equal("0.3智力提现条件：", TextOf(screens[0], "m_txtWithTitle"));
        Assert.Equal("需要0.3智力，当前只有0智力", TextOf(screens[0], "m_txtWithContent"));
        Assert.Equal("0%", TextOf(screens[0], "m_txtWithNum"));
        Assert.Equal("条件已满足，请提现", TextOf(screens[1], "m_txtWithContent"));
        Assert.Equal(0.5, Balance(screens[1]));
        // The withdraw plays its video, and only one video is played in the whole run.
        Assert.Contains("[Android] showRewardVideo(0, ", output);
        Assert.Equal("提现成功，优先审批中~", TextOf(screens[2], "m_Text"));
        Assert.Equal(0.7, Balance(screens[2]));
        Assert.Matches("txtMoney \"0.3智力\"\n *Withdraw ", screens[2]);
        Assert.Equal("已提现，试试其它档位吧", TextOf(screens[3], "m_txtWithContent"));
        // Tapping the taken tier again only tips the message and plays no video.
        Assert.Equal("已提现，试试其它档位吧", TextOf(screens[4], "m_Text"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, @"showRewardVideo\("));
    }

    [Fact]
    public void AWithdrawWithoutABindOpensWeChatLoginWhichSignsInBindsAndClosesOnTheBind()
    {
        // Screen 0 shows the tip with the login window, screen 1 follows closing it, and screen 2
        // follows a login.
        var output = Checked(GameRun.Play(Enter + @"
            click BoardWnd/m_Bottom/m_btnMy
            click m_Withdraw/m_btnWithdraw
            show
            click WeChatLoginWnd/panel/m_Close
            wait 0.1
            show
            click m_Withdraw/m_btnWithdraw
            click WeChatLoginWnd/panel/m_btnLogin
            wait 0.6
            show"));
        var screens = Screens(output);
        Assert.Equal("需要绑定微信哦！", TextOf(screens[0], "m_Text"));
        Assert.Contains("WeChatLoginWnd", screens[0]);
        Assert.DoesNotContain("WeChatLoginWnd", screens[1]);
        Assert.Contains("[Android] wxLogin()", output);
        Assert.Equal("微信绑定成功!", TextOf(screens[2], "m_Text"));
        Assert.DoesNotContain("WeChatLoginWnd", screens[2]);
        // The head image comes from the local test server after binding.
        Assert.Contains("m_Head [Image http://127.0.0.1:17800/static/head.png]", screens[2]);
        Assert.DoesNotContain("showRewardVideo", output);
    }

    [Fact]
    public void TheWithdrawLogListsProcessedRecordsAndLeavesUnpaidOnesOut()
    {
        // Screen 0 comes from WithdrawNovice's own show, screen 1 is the log right after the
        // withdraw, and screen 2 is the log reopened from the "my" page.
        var screens = Screens(Checked(GameRun.Play(Enter + Right(1) + WithdrawNovice + @"
            click m_Withdraw/m_withdrawLog
            show
            click WithDrawLogWnd/m_btnClose
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            click m_Withdraw/m_withdrawLog
            show")));
        // Cutting from WithDrawLogWnd makes TextOf read the log's nodes instead of earlier nodes
        // with the same names.
        var unpaid = screens[1].Substring(screens[1].IndexOf("WithDrawLogWnd"));
        var paid = screens[2].Substring(screens[2].IndexOf("WithDrawLogWnd"));
        Assert.DoesNotContain("txtTitle", unpaid);
        Assert.Equal("0.3智力提现", TextOf(paid, "txtTitle"));
        Assert.Equal("已处理", TextOf(paid, "txtContent"));
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", TextOf(paid, "txtTime"));
    }

    [Fact]
    public void SetupShowsTheBoundAccountAndSixteenTapsOnTheHeadThenBackWipeTheDataAndQuit()
    {
        // Two scripts produce two outputs: the second run only waits until EntryWnd/m_PopPanel is
        // active.
        var outputs = GameRun.Play(new string[0], null, Enter + @"
            click BoardWnd/m_Bottom/m_btnMy
            click m_Withdraw/m_btnWithdraw
            click WeChatLoginWnd/panel/m_btnLogin
            wait 0.6
            click WithdrawWnd/m_btnSetup
            wait 0.3
            show" + string.Concat(Enumerable.Repeat("\nclick right/HeadMask/m_Head", 16)) + @"
            click SetupWnd/m_back
            wait 0.1
            show", @"
            waitfor EntryWnd/m_PopPanel");
        var first = Checked(outputs[0]);
        var screen = Screens(first).Single();
        // The setup screen shows the bound account as 100001 and a clickable head.
        Assert.Equal("100001", TextOf(screen, "m_Name"));
        Assert.Contains("m_Head [Button] [Image http://127.0.0.1:17800/static/head.png]", screen);
        // Sixteen head taps followed by back end the first run with a quit.
        Assert.Contains("[Application] Quit", first);
        Assert.Contains("waitfor EntryWnd/m_PopPanel: active", Checked(outputs[1]));
    }
}
