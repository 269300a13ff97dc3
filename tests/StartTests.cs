using Xunit;

public class StartTests
{
    [Fact]
    public void FirstPlayerAgreesGivesNameAndReachesTheBoard()
    {
        var screen = GameRun.Play(@"
            waitfor EntryWnd/m_PopPanel
            click EntryWnd/m_PopPanel/m_btnAgree
            type CheckNameWnd/m_InputName 小明
            click CheckNameWnd/m_btnOK
            waitfor BoardWnd 15
            show");
        Assert.Contains("[Android] checkPermission()", screen);
        Assert.Contains("waitfor BoardWnd: active", screen);
        Assert.Contains("StartAnswerWnd", screen);
    }
}
