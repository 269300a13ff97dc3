// The entry gate, the agreement windows, the name check, loading and login, tips.
using Xunit;
using static JobSteps;

/// <summary>
/// Each test launches the built game as a child process through GameRun, feeds it a typed script of
/// waitfor, click, type, wait and show lines, and checks the printed output with helpers from
/// JobSteps. GameRun appends a quit to every script, so when neither that line nor later commands
/// are echoed, the game quit by itself. Some tests reuse one data folder across launches to see
/// what a returning player gets.
/// </summary>
public class EntryTests
{
    [Fact]
    public void ANewerServerVersionShowsTheUpdatePanelWhoseButtonOpensTheDownload()
    {
        var output = Checked(GameRun.Play(new[] { "--version", "101" }, null, @"
            waitfor EntryWnd/m_VerPanel
            click EntryWnd/m_VerPanel/m_btnDown
            show")[0]);
        Assert.Contains("waitfor EntryWnd/m_VerPanel: active", output);
        Assert.Contains("[Application] OpenURL http://127.0.0.1:17800/download/game.apk", output);
        Assert.DoesNotContain("m_PopPanel", Screens(output)[0]);
    }

    [Fact]
    public void RefusingTheConsentQuits()
    {
        var output = Checked(GameRun.Play(@"
            waitfor EntryWnd/m_PopPanel
            click EntryWnd/m_PopPanel/m_btnRefuse
            wait 0.1
            show"));
        // Refusing quits the game at once, so the later show is never echoed and no permission
        // check is made.
        Assert.Contains("[Application] Quit", output);
        Assert.DoesNotContain("> show", output);
        Assert.DoesNotContain("checkPermission", output);
    }

    [Fact]
    public void AReturningPlayerGoesStraightToTheBoard()
    {
        // Two launches share one data folder and one server: the first plays ToBoard, and the
        // second starts from what the first saved.
        var outputs = GameRun.Play(new string[0], null, ToBoard, @"
            waitfor BoardWnd 15
            show");
        Checked(outputs[0]);
        var second = Checked(outputs[1]);
        // The second launch reaches the board by itself, without the consent popup or the name
        // window.
        Assert.Contains("进入游戏", second);
        Assert.Contains("waitfor BoardWnd: active", second);
        Assert.DoesNotContain("m_PopPanel", second);
        Assert.DoesNotContain("CheckNameWnd", second);
    }

    [Fact]
    public void WithTheServerDownTheEntryLogsNoNetworkAndGoesNoFurther()
    {
        var output = Checked(GameRun.PlayWithoutServer(@"
            waitfor EntryWnd/m_PopPanel 2
            show"));
        Assert.Contains("无法连接到网络", output);
        Assert.Contains("RequestVersionFailed", output);
        Assert.Contains("waitfor EntryWnd/m_PopPanel: timed out", output);
        // The update panel isn't shown either.
        Assert.DoesNotContain("m_VerPanel", Screens(output)[0]);
    }

    [Fact]
    public void AgreementAndPrivacyOpenFromTheEntryPopupWeChatLoginAndSetupAndBackClosesThem()
    {
        var output = Checked(GameRun.Play(@"
            waitfor EntryWnd/m_PopPanel
            click EntryWnd/m_PopPanel/m_btnXieyi
            click EntryWnd/m_PopPanel/m_btnZhengce
            show
            click ProtocolWnd/m_back
            click PrivacyWnd/m_back
            wait 0.1
            show" + Enter + @"
            click BoardWnd/m_Bottom/m_btnMy
            click m_Withdraw/m_btnWithdraw
            click WeChatLoginWnd/panel/m_btnXieyi
            click WeChatLoginWnd/panel/m_btnZhengce
            show
            click ProtocolWnd/m_back
            click PrivacyWnd/m_back
            click WeChatLoginWnd/panel/m_Close
            wait 0.1
            click WithdrawWnd/m_btnSetup
            click SetupWnd/root/list/Viewport/Content/Protocol/m_btnProtocol
            click SetupWnd/root/list/Viewport/Content/Privacy/m_btnPrivacy
            show
            click ProtocolWnd/m_back
            click PrivacyWnd/m_back
            wait 0.1
            show
            click SetupWnd/root/m_quit
            wait 0.1
            show"));
        // The five shows are: 0, both documents over the entry; 1, after backing out of them; 2,
        // both over the WeChat login; 3, both over the setup window; 4, after backing out again.
        var screens = Screens(output);
        Assert.True(screens.Length == 5, output);
        Assert.Contains("[Application] Quit", output);
        // SetupWnd's m_quit ends the game, so the quit line that GameRun appends is never read.
        Assert.DoesNotContain("> quit", output);
        foreach (int opened in new[] { 0, 2, 3 })
        {
            Assert.Contains("ProtocolWnd", screens[opened]);
            Assert.Contains("PrivacyWnd", screens[opened]);
        }
        Assert.Contains("EntryWnd", screens[0]);
        Assert.Contains("WeChatLoginWnd", screens[2]);
        Assert.Contains("SetupWnd", screens[3]);
        foreach (int closed in new[] { 1, 4 })
        {
            Assert.DoesNotContain("ProtocolWnd", screens[closed]);
            Assert.DoesNotContain("PrivacyWnd", screens[closed]);
        }
        Assert.Contains("m_PopPanel", screens[1]);
        Assert.Contains("SetupWnd", screens[4]);
        Assert.DoesNotContain("WeChatLoginWnd", screens[4]);
    }

    [Fact]
    public void TheNameIsRememberedInThePrefsAndTheProfileAndEntersTheGame()
    {
        var folder = GameRun.NewDataFolder();
        // The data folder is created here so the prefs file and the player file can be read after
        // the launch, and the name must appear in both.
        var output = Checked(GameRun.Play(new string[0], folder, ToBoard)[0]);
        Assert.Contains("waitfor BoardWnd: active", output);
        Assert.Matches("\"Prefs_CheckName\": *\"小明\"", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
        Assert.Matches("\"Name\": *\"小明\"", File.ReadAllText(Path.Combine(folder, "player.dt")));
    }

    [Fact]
    public void AnEmptyNameIsRefusedWithATipThatFadesOutAndClosesByItself()
    {
        // type with no text leaves the name empty.
        var output = Checked(GameRun.Play(@"
            waitfor EntryWnd/m_PopPanel
            click EntryWnd/m_PopPanel/m_btnAgree
            type CheckNameWnd/m_InputName
            click CheckNameWnd/m_btnOK
            wait 1.8
            show
            wait 0.6
            show"));
        var screens = Screens(output);
        Assert.Equal("请输入名字", TextOf(screens[0], "m_Text"));
        // At 1.8 s the tip is fading, so its alpha prints as 0 followed by decimals; by 2.4 s the
        // tip has closed itself while the name window stays open.
        Assert.Matches(@"TipWnd \[alpha 0\.\d+\]", screens[0]);
        Assert.Contains("CheckNameWnd", screens[0]);
        Assert.DoesNotContain("TipWnd", screens[1]);
        Assert.Contains("CheckNameWnd", screens[1]);
        // A refused name loads no scene.
        Assert.DoesNotContain("LoadScene", output);
    }

    [Fact]
    public void LoadingLogsInThroughTheWholeChainThenTheGameSceneOpensTheBoard()
    {
        var output = Checked(GameRun.Play(@"
            waitfor EntryWnd/m_PopPanel
            click EntryWnd/m_PopPanel/m_btnAgree
            type CheckNameWnd/m_InputName 小明
            click CheckNameWnd/m_btnOK
            waitfor LoadWnd
            show
            waitfor BoardWnd 15
            wait 0.1
            show"));
        var screens = Screens(output);
        Assert.Contains("LoadWnd", screens[0]);
        Assert.DoesNotContain("EntryWnd", screens[0]);
        Assert.Contains("BoardWnd", screens[1]);
        Assert.DoesNotContain("LoadWnd", screens[1]);
        // The server replies must come in this order. The user find answers error_code -1 for a
        // new player, who is then registered, given a token and authorised. After that, game info,
        // config, time, account and props are loaded, and only then does scene 2, Game, open.
        InOrder(output, "RequestUserFindSuccess:{\"error_code\":-1", "RequestUserRegisterSuccess", "RequestGetTokenSuccess",
            "RequestUserAuthSuccess", "RequestGameInfoSuccess", "RequestGameConfigSuccess", "RequestGetGameTimeSuccess",
            "RequestFindAccountSuccess", "RequestUserPropSuccess", "[Scene] loaded 2 Game");
    }
}
