// The player profile, ads and the phone bridge, the server API and the sounds.
using System.Text.RegularExpressions;
using Xunit;
using static JobSteps;

/// <summary>
/// Plays whole sessions through GameRun and checks the saved profile, the ad and bridge calls, the
/// server traffic and the audio in the captured output.
/// </summary>
public class PlatformTests
{
    [Fact]
    public void ThePlayerProfileIsCreatedStampedAndSavedWithTheProgressOnQuit()
    {
        var folder = GameRun.NewDataFolder();
        // Play returns one output per script; [0] is this run's. The profile is read only after
        // the pause and resume steps have run.
        Checked(GameRun.Play(new string[0], folder, Enter + Right(1) + @"
            click WinWnd/m_root/m_btnGoNext
            pause
            resume")[0]);
        var profile = File.ReadAllText(Path.Combine(folder, "player.dt"));
        // The profile's Id must equal the trimmed contents of device.id.
        Assert.Matches("\"Id\": *\"" + File.ReadAllText(Path.Combine(folder, "device.id")).Trim() + "\"", profile);
        Assert.Matches("\"Name\": *\"小明\"", profile);
        // LastLoginDate holds the day of the year, so a run crossing midnight can fail here.
        Assert.Matches("\"LastLoginDate\": *" + DateTime.Now.DayOfYear + ",", profile);
        Assert.Matches("\"FirstLoginDate\": *true", profile);
        // After answering question 1 the saved question Id is 2.
        Assert.Matches("\"Id\": *2,", profile);
        long login = long.Parse(Regex.Match(profile, "\"LastLoginTime\": *(\\d+)").Groups[1].Value);
        long logout = long.Parse(Regex.Match(profile, "\"LastLogoutTime\": *(\\d+)").Groups[1].Value);
        // The login time must be within the last 120 s and no later than the logout time.
        Assert.InRange(login, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 120, logout);
    }

    [Fact]
    public void ARewardedVideoUploadsItsEcpmRefreshesTheGameInfoThenRewardsAndASecondPauseShowsTheSplash()
    {
        // A wrong tap on question 1 opens FailWnd, and revive then plays a rewarded video.
        var output = Checked(GameRun.Play(Enter + @"
            click GuessIdiom/CommonSubject/btnRight
            waitfor FailWnd
            click FailWnd/m_root/m_btnRevive
            wait 1.2
            show
            pause
            resume
            pause
            resume"));
        InOrder(output, "[Android] BILog2(\"fail_page\", \"1\", \"relive_video\")", "[Android] showRewardVideo(0, ",
            "RequestUserEcpmSuccess", "RequestGameInfoSuccess", "[Android] showInterstitial()", "> pause", "> pause", "[Android] showSplash()");
        // Two pauses give exactly one splash, and it comes after the second pause.
        Assert.Single(Regex.Matches(output, @"showSplash\(\)"));
        // The first screen shows question 2 (GuessWord) with the fail window closed.
        Assert.DoesNotContain("FailWnd", Screens(output)[0]);
        Assert.Contains("GuessWord", Screens(output)[0]);
    }

    [Fact]
    public void EveryRequestOfASessionReachesTheServerAndItsHandler()
    {
        var output = Checked(GameRun.Play(Enter + Right(1) + @"
            click WinWnd/m_root/m_btnGoNext
            click BoardWnd/m_Bottom/m_btnTask
            wait 0.3
            click BoardWnd/m_Bottom/m_btnMy
            wait 0.3
            click BoardWnd/m_Bottom/m_btnDayWithdraw
            wait 0.3"));
        // Every line starting with the request marker must be matched by exactly one success line.
        int sent = Regex.Matches(output, "^客户端请求：", RegexOptions.Multiline).Count;
        Assert.True(sent > 15, sent + " requests");
        Assert.Equal(sent, Regex.Matches(output, "^请求成功：", RegexOptions.Multiline).Count);
        Assert.DoesNotContain("服务器报错", output);
        Assert.DoesNotContain("网络错误", output);
        Assert.DoesNotContain("HTTP引擎正在请求服务器数据", output);
        foreach (var handler in new[] { "RequestUserPingSuccess", "RequestCheckFinishTaskSuccess", "RequestChangeAccountSuccess",
            "RequestBattleScoreUpdateSuccess", "RequestTaskDetailSuccess", "RequestWithDrawRecordSuccess", "RequestMusicAudioSuccess" })
            Assert.Contains(handler, output);
    }

    [Fact]
    public void AGuessIdiomTitleIsReadOutAndStoppedByTheAnswerAndWinGoldAndFailPlayTheirEffects()
    {
        var output = Checked(GameRun.Play(Enter + Right(1) + @"
            click WinWnd/m_root/m_btnGoNext
            click ProblemWnd/m_btnGo
            wait 2.5
            click GuessWord/CommonSubject/btnRight
            wait 0.1"));
        // The speech clip plays once the audio request succeeds and stops when the GuessIdiom
        // answer is tapped. Then come win, gold on going next, and fail on the wrong GuessWord
        // tap.
        InOrder(output, "RequestMusicAudioSuccess", "[Audio] play http://127.0.0.1:17800/static/speech.mp3", "> click GuessIdiom",
            "[Audio] stop http://127.0.0.1:17800/static/speech.mp3", "[Audio] play once win", "> click WinWnd",
            "[Audio] play once gold", "> click GuessWord", "[Audio] play once fail");
        // Only one clip from the server is played in the whole session.
        Assert.Single(Regex.Matches(output, @"\[Audio\] play http"));
    }
}
