// Rule tests of UIManager: layers, reopening, the window queue, parked windows and hide/show, with
// the game's own windows from the ui_windows bundle.
using UnityEngine;
using Xunit;

public class UIManagerTests
{
    /// <summary>
    /// Starts only BundleManager and UIManager in-process, so the windows load from the bundle
    /// without the rest of the game, and returns the singleton.
    /// </summary>
    static UIManager Start()
    {
        InProcess.Start(typeof(BundleManager), typeof(UIManager));
        return UIManager.Instance;
    }

    /// <summary>
    /// In Unity UI the last sibling draws on top, so this returns the topmost window of a layer.
    /// </summary>
    static Transform Top(Transform root) => root.GetChild(root.childCount - 1);

    [Fact]
    public void WindowsGoUnderTheirLayerAndReopenOnTop()
    {
        var ui = Start();
        var protocol = ui.OpenWndBy("ProtocolWnd");
        var name = ui.OpenWndBy("CheckNameWnd");
        var privacy = ui.OpenWndBy("PrivacyWnd");
        Assert.Equal("ProtocolWnd", protocol.name);
        // ProtocolWnd and PrivacyWnd go under RootC, and CheckNameWnd goes under RootB.
        Assert.Same(ui.RootC, protocol.transform.parent);
        Assert.Same(ui.RootB, name.transform.parent);
        Assert.Same(privacy.transform, Top(ui.RootC));

        // Reopening an open window returns the same object, moves it back to the top of RootC and
        // leaves the count at 3.
        Assert.Same(protocol, ui.OpenWndBy("ProtocolWnd"));
        Assert.Same(protocol.transform, Top(ui.RootC));
        Assert.Equal(3, ui.OpenWndCount());
        Assert.Same(privacy, ui.GetWnd("PrivacyWnd"));

        // With HideUI set, a newly opened window gets a zero scale; the flag is cleared right away
        // so later opens are scaled normally.
        ui.HideUI = true;
        Assert.Equal(Vector3.zero, ui.OpenWndBy("TipWnd").transform.localScale);
        ui.HideUI = false;

        ui.CloseWndBy("ProtocolWnd");
        Assert.False(ui.CheckWndOpened("ProtocolWnd"));
        Assert.Null(ui.GetWnd("ProtocolWnd"));
        // The destroy completes only after some play time, and == null is used because Unity's
        // overloaded equality reports a destroyed object as null.
        Player.RunFor(0.05f);
        Assert.True(protocol == null);
        // Closing a name that is already closed changes nothing; TipWnd, PrivacyWnd and
        // CheckNameWnd stay open.
        ui.CloseWndBy("ProtocolWnd");
        Assert.Equal(3, ui.OpenWndCount());
    }

    [Fact]
    public void QueuedWindowsOpenOneAtATimeAsEachCloses()
    {
        var ui = Start();
        // Only the first name opens at once, and the rest waits in the queue.
        Assert.Equal("ProtocolWnd", ui.OpenWndList("ProtocolWnd", 5, "PrivacyWnd").name);
        Assert.Equal(1, ui.OpenWndCount());

        // closing a window that isn't open leaves the queue as it is
        ui.CloseWndBy("TipWnd");
        Assert.False(ui.CheckWndOpened("PrivacyWnd"));

        // names left from the first list come before a new list's
        Assert.Equal("PrivacyWnd", ui.OpenWndList("CheckNameWnd").name);
        // Closing ProtocolWnd lets the queued CheckNameWnd open.
        ui.CloseWndBy("ProtocolWnd");
        Assert.True(ui.CheckWndOpened("CheckNameWnd"));
        ui.CloseWndBy("CheckNameWnd");
        // In the end only PrivacyWnd is still open.
        Assert.Equal(new[] { true, false, false }, new[] { "PrivacyWnd", "ProtocolWnd", "CheckNameWnd" }.Select(ui.CheckWndOpened));
    }

    [Fact]
    public void ParkedWindowsAreKeptInactiveAndReused()
    {
        var ui = Start();
        // The name is registered before opening, so the close deactivates the window and keeps it.
        ui.AddToDontDestory("ProtocolWnd");
        var parked = ui.OpenWndBy("ProtocolWnd");
        ui.CloseWndBy("ProtocolWnd");
        Player.RunFor(0.05f);
        Assert.False(parked == null);
        Assert.False(parked.activeSelf);
        Assert.False(ui.CheckWndOpened("ProtocolWnd"));

        var reopened = ui.OpenWndBy("ProtocolWnd");
        Assert.Same(parked, reopened);
        Assert.True(reopened.activeSelf);
        // The reused window goes back under its own layer.
        Assert.Same(ui.RootC, reopened.transform.parent);
    }

    [Fact]
    public void HiddenWindowsStayOpenAndShowAgainInPlace()
    {
        var ui = Start();
        var protocol = ui.OpenWndBy("ProtocolWnd");
        ui.HideWnd("ProtocolWnd");
        // Hiding a window that was never opened does not open it.
        ui.HideWnd("PrivacyWnd");
        Assert.False(protocol.activeSelf);
        Assert.True(ui.CheckWndOpened("ProtocolWnd"));
        Assert.False(ui.CheckWndOpened("PrivacyWnd"));

        var privacy = ui.OpenWndBy("PrivacyWnd");
        ui.ShowWnd("ProtocolWnd");
        Assert.True(protocol.activeSelf);
        // ShowWnd reactivates the window without raising it, so the later PrivacyWnd stays on top.
        Assert.Same(privacy.transform, Top(ui.RootC));

        // ShowWnd on a window that is not open opens it.
        ui.ShowWnd("CheckNameWnd");
        Assert.True(ui.CheckWndOpened("CheckNameWnd"));

        ui.HideWnd("ProtocolWnd");
        // A hidden window can still be closed.
        ui.CloseWndBy("ProtocolWnd");
        Assert.False(ui.CheckWndOpened("ProtocolWnd"));
    }

    [Fact]
    public void ATipShownWhileAnotherIsUpGetsItsFullTime()
    {
        var ui = Start();
        // The second tip arrives 1.6 s into the first; one second later it still shows its own
        // text at full alpha.
        UIHelper.ShowTips("需要绑定微信哦！");
        Player.RunFor(1.6f);
        UIHelper.ShowTips("继续答对5道题可以抽奖哦");
        Player.RunFor(1f);
        var tip = ui.GetWnd("TipWnd");
        Assert.Equal("继续答对5道题可以抽奖哦", tip.transform.Find("m_Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(1f, tip.GetComponent<CanvasGroup>().alpha);
    }
}
