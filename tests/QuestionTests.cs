// The board, answering the four kinds of question, the fail window, the
// survey and the subject page's Fly toggle.
using System.Text.RegularExpressions;
using Xunit;
using static JobSteps;

/// <summary>
/// Drives the board, the four question kinds, the fail window, the survey and the Fly toggle
/// through GameRun scripts, and reads the printed screens.
/// </summary>
public class QuestionTests
{
    [Fact]
    public void TheBoardOpensTheFirstQuestionWithTheStartWindowAndSwitchesPages()
    {
        // Starting from ToBoard rather than Enter, the first screen still shows the start window.
        var screens = Screens(Checked(GameRun.Play(ToBoard + @"
            show
            click StartAnswerWnd/Panel/m_Go
            click BoardWnd/m_Bottom/m_btnTask
            wait 0.3
            show
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            show
            click BoardWnd/m_Bottom/m_btnSubject
            click BoardWnd/m_Bottom/m_btnDayWithdraw
            wait 0.3
            show")));
        Assert.Contains("StartAnswerWnd", screens[0]);
        Assert.Equal("第1题", TextOf(screens[0], "txtSubjectCount"));
        Assert.Contains("TaskWnd", screens[1]);
        Assert.DoesNotContain("SubjectWnd", screens[1]);
        Assert.DoesNotContain("StartAnswerWnd", screens[1]);
        Assert.Contains("WithdrawWnd", screens[2]);
        Assert.DoesNotContain("TaskWnd", screens[2]);
        Assert.Equal("ID:100001", TextOf(screens[2], "m_txtID"));
        Assert.Equal("第1题", TextOf(screens[3], "txtSubjectCount"));
        // \b keeps the match off the WithdrawWnd inside DayWithdrawWnd, where the preceding 'y' is
        // a word character.
        Assert.DoesNotMatch(@"\bWithdrawWnd", screens[3]);
        Assert.Contains("DayWithdrawWnd", screens[3]);
    }

    [Fact]
    public void TheFourKindsOfQuestionTakeTapsAfterSlidingInAndARightAnswerOpensTheWinWindow()
    {
        var folder = GameRun.NewDataFolder();
        // The first tap comes before Go, while the start window is up, and screen 0 shows no
        // WinWnd, so that tap was not taken.
        var output = Checked(GameRun.Play(new string[0], folder, ToBoard + @"
            click GuessIdiom/CommonSubject/btnLeft
            wait 0.1
            show
            click StartAnswerWnd/Panel/m_Go
            wait 2.5" + Right(1) + @"
            click WinWnd/m_root/m_btnGoNext
            click ProblemWnd/m_btnGo
            wait 2.5
            show" + Right(2) + @"
            click WinWnd/m_root/m_btnGoNext
            wait 2.5
            show" + Right(3) + @"
            click WinWnd/m_root/m_btnGoNext
            waitfor TostVideoWnd
            wait 2.5
            show" + Right(4) + @"
            show
            click WinWnd/m_root/m_btnGoNext
            wait 0.1
            show")[0]);
        var screens = Screens(output);
        Assert.DoesNotContain("WinWnd", screens[0]);
        Assert.Equal("比喻做多余的事反而不好", TextOf(screens[0], "m_txtTitle"));
        Assert.Equal("画蛇添足", TextOf(screens[0], "Text"));
        Assert.Equal("第2题", TextOf(screens[1], "txtSubjectCount"));
        Assert.Equal("答对:1", TextOf(screens[1], "txtAnswerCount"));
        // The question 2 image must be directly followed by its shade child.
        Assert.Matches(@"Title1 \[Image[^\n]*\n *shade", screens[1]);
        Assert.Contains("imgTitle [Image S10", screens[2]);
        // The fill-word screen shows five txt nodes, with only one image marked Fill_Check.
        Assert.Equal(5, Regex.Matches(screens[3], "txt \"").Count);
        Assert.Single(Regex.Matches(screens[3], @"\[Image Fill_Check"));
        // After the fill taps, both blanks show Word_Win and the win window is open.
        Assert.Equal(2, Regex.Matches(screens[4], @"\[Image Word_Win").Count);
        Assert.Contains("WinWnd", screens[4]);
        Assert.Equal("第5题", TextOf(screens[5], "txtSubjectCount"));
        Assert.Equal("答对:4", TextOf(screens[5], "txtAnswerCount"));
        // One "回答正确" log line per right answer, four in all.
        Assert.Equal(4, Regex.Matches(output, "回答正确").Count);
        var profile = File.ReadAllText(Path.Combine(folder, "player.dt"));
        // Four right answers leave the saved question Id at 5 and MaxWinCount at 4.
        Assert.Matches("\"Id\": *5,", profile);
        Assert.Matches("\"MaxWinCount\": *4,", profile);
    }

    [Fact]
    public void TheFailWindowRevivesThroughAVideoOrGoesOnWithTheStreakReset()
    {
        var folder = GameRun.NewDataFolder();
        // Question 2 is answered wrong and revived into question 3. Question 3 is also wrong, and
        // going on leads to question 4 without a revive.
        var output = Checked(GameRun.Play(new string[0], folder, Enter + Right(1) + @"
            click WinWnd/m_root/m_btnGoNext
            click ProblemWnd/m_btnGo
            wait 2.5
            click GuessWord/CommonSubject/btnRight
            waitfor FailWnd
            show
            click FailWnd/m_root/m_btnRevive
            waitfor LookPicture
            wait 2.5
            show
            click LookPicture/CommonSubject/btnRight
            waitfor FailWnd
            click FailWnd/m_root/m_btnGoNext
            wait 0.1
            show")[0]);
        var screens = Screens(output);
        // On the first fail, the window's m_txtWithdraw reads "0.5智力".
        Assert.Equal("0.5智力", TextOf(screens[0], "m_txtWithdraw"));
        Assert.Contains("[Android] showRewardVideo(0, ", output);
        Assert.DoesNotContain("FailWnd", screens[1]);
        Assert.Equal("第3题", TextOf(screens[1], "txtSubjectCount"));
        Assert.DoesNotContain("FailWnd", screens[2]);
        Assert.Equal("第4题", TextOf(screens[2], "txtSubjectCount"));
        Assert.Equal(2, Regex.Matches(output, "回答错误").Count);
        var profile = File.ReadAllText(Path.Combine(folder, "player.dt"));
        // MaxWinCount keeps the 1 from the first right answer, while ContinueWinCount is reset to
        // 0 after going on.
        Assert.Matches("\"MaxWinCount\": *1,", profile);
        Assert.Matches("\"ContinueWinCount\": *0,", profile);
    }

    [Fact]
    public void TheSurveyAfterTheFirstQuestionMarksOneSexAndOneAgeAndGoClosesIt()
    {
        var screens = Screens(Checked(GameRun.Play(Enter + Right(1) + @"
            click WinWnd/m_root/m_btnGoNext
            waitfor ProblemWnd
            click sex/boy/m_boy
            click sex/girl/m_girl
            click age/age18/m_age18
            click age/age30/m_age30
            show
            click ProblemWnd/m_btnGo
            wait 0.1
            show")));
        // Each group gets two taps, and only the last toggle in each group carries the flag child,
        // so each group holds a single choice.
        var flagged = Regex.Matches(screens[0], @"(m_\w+) \[Toggle[^\n]*\n *flag").Select(match => match.Groups[1].Value);
        Assert.Equal(new[] { "m_girl", "m_age30" }, flagged);
        // Go closes the survey window.
        Assert.DoesNotContain("ProblemWnd", screens[1]);
    }

    [Fact]
    public void TheFlyToggleFlipsItsIconsAndIsRemembered()
    {
        // Two scripts run in turn with a null folder; the second script's first screen is read as
        // the relaunched game.
        var outputs = GameRun.Play(new string[0], null, Enter + @"
            click GuessIdiom/Fly
            wait 1
            show", @"
            waitfor BoardWnd 15
            show");
        var flipped = Screens(Checked(outputs[0]))[0];
        var relaunched = Screens(Checked(outputs[1]))[0];
        // After the tap, Close is the first child under Fly with no Open line, and the relaunched
        // game shows the same.
        Assert.Matches(@"Fly \[Button\][^\n]*\n *Close \[", flipped);
        Assert.DoesNotMatch(@"\n *Open \[", flipped);
        Assert.Matches(@"Fly \[Button\][^\n]*\n *Close \[", relaunched);
    }
}
