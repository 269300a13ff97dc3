// Rule tests of the windows' branches: the cash-out conditions, the win reward's range, and
// HttpManager's batching of add-prop requests. The game's windows open through UIManager in-process.
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WithdrawRuleTests
{
    /// <summary>
    /// The managers, tables and config are set up, and the balance (in units of 1/10000, so 1000
    /// shows as 0.1) and right-answer count are set before opening, so the window's first refresh
    /// reads them.
    /// </summary>
    static UI_WithdrawLogic OpenWithdraw(int balance, int rightAnswers)
    {
        InProcess.Start(InProcess.Managers);
        TableManager.Instance.LoadTableData();
        GameConfig.Apply();
        PlayerInfo.Instance.redPacketNum = balance;
        UserManager.Instance.Owner.uSubject.MaxWinCount = rightAnswers;
        return UIManager.Instance.OpenWndBy("WithdrawWnd").GetComponent<UI_WithdrawLogic>();
    }

    static string Text(Component window, string node) => window.transform.GetChildByName(node).GetComponent<Text>().text;

    /// <summary>The tier button showing that amount.</summary>
    static UI_WithdrawItemCtrl Tier(Component window, string money)
    {
        var tiers = window.transform.GetChildByName("m_RedContent");
        // Only active tier buttons count, and Single fails if none or more than one shows that
        // amount.
        return Enumerable.Range(0, tiers.childCount).Select(tiers.GetChild)
            .Single(t => t.gameObject.activeSelf && t.Find("txtMoney").GetComponent<Text>().text == money)
            .GetComponent<UI_WithdrawItemCtrl>();
    }

    static bool Active(Component item, string node) => item.transform.Find(node).gameObject.activeSelf;

    [Fact]
    public void ConditionsAreCheckedBalanceThenGradeThenRightAnswersUnlessTheTierIsTaken()
    {
        // A balance of 0.1 against 0.3 needed gives 1/3, shown as 33.33% and a bar fill of about
        // 0.333.
        var withdraw = OpenWithdraw(1000, 3);
        Assert.Equal("0.3智力提现条件：", Text(withdraw, "m_txtWithTitle"));
        Assert.Equal("需要0.3智力，当前只有0.1智力", Text(withdraw, "m_txtWithContent"));
        Assert.Equal("33.33%", Text(withdraw, "m_txtWithNum"));
        Assert.Equal(1 / 3f, withdraw.transform.GetChildByName("m_barWith").GetComponent<Image>().fillAmount, 3);
        Assert.True(Active(Tier(withdraw, "0.3智力"), "Novice"));
        Assert.False(Active(Tier(withdraw, "10智力"), "Novice"));

        // The order is balance first: while the balance is short, only the balance is reported; at
        // 400000 (40) the grade, 1 of 2 (50%), is reported next.
        withdraw.OnWithdrawItem(30);
        Assert.Equal("需要30智力，当前只有0.1智力", Text(withdraw, "m_txtWithContent"));
        PlayerInfo.Instance.redPacketNum = 400000;
        withdraw.OnWithdrawItem(30);
        Assert.Equal("需要等级达到2级，当前只有1级", Text(withdraw, "m_txtWithContent"));
        Assert.Equal("50%", Text(withdraw, "m_txtWithNum"));
        // The next tier fails only on right answers, 3 of 10, and the tier after that meets every
        // condition, which hides the progress bar.
        withdraw.OnWithdrawItem(20);
        Assert.Equal("需要答对10道题，当前只答对3道", Text(withdraw, "m_txtWithContent"));
        withdraw.OnWithdrawItem(10);
        Assert.Equal("条件已满足，请提现", Text(withdraw, "m_txtWithContent"));
        Assert.False(withdraw.transform.GetChildByName("m_barWithBg").gameObject.activeSelf);

        // the hand shows on a tier whose conditions are all met
        var tier10 = Tier(withdraw, "0.3智力");
        var tier20 = Tier(withdraw, "10智力");
        tier10.UpdateInfo();
        tier20.UpdateInfo();
        Assert.True(Active(tier10, "Hand"));
        Assert.False(Active(tier20, "Hand"));

        // The log marks choices 20 and 10 as taken, and CheckLog returns false for a taken tier
        // and true for 30, which is absent.
        PlayerInfo.Instance.infoLog = JsonMapper.ToObject("[{\"choose\":20},{\"choose\":10}]");
        Assert.False(withdraw.CheckLog(10));
        Assert.True(withdraw.CheckLog(30));
        withdraw.OnWithdrawItem(10);
        Assert.Equal("已提现，试试其它档位吧", Text(withdraw, "m_txtWithContent"));
        // A taken tier shows only its Withdraw mark, with no Hand, even though its conditions are
        // still met.
        tier10.UpdateInfo();
        Assert.Equal(new[] { true, false, false, false, false },
            new[] { "Withdraw", "Hand", "Unchecked", "Checked", "Novice" }.Select(n => Active(tier10, n)));
    }

    [Fact]
    public void ABoundWithdrawWithUnmetConditionsTipsWhatIsMissingAndPlaysNoVideo()
    {
        var withdraw = OpenWithdraw(0, 0);
        PlayerInfo.Instance.wxopenId = "wx1";
        // Player.Command returns the output of that one step, which is then searched for a video
        // call.
        string bound = Player.Command("click m_Withdraw/m_btnWithdraw");
        Assert.Equal("需要0.3智力，当前只有0智力", Text(UIManager.Instance.GetWnd("TipWnd").transform, "m_Text"));
        Assert.DoesNotContain("showRewardVideo", bound);
    }

    [Fact]
    public void AnExpiredDrawChanceMovesTheBadgeOnUntilNoChanceIsLeft()
    {
        var withdraw = OpenWithdraw(0, 0);
        var subject = UserManager.Instance.Owner.uSubject;
        subject.LuckdrawGearIndex = 2;
        // A timer one second in the past makes the badge's countdown expire on its next update.
        subject.LuckdrawTimer = Util.NowUnixTime() - 1;
        var badge = withdraw.transform.GetChildByName("m_LuckTime").gameObject;
        badge.SetActive(true);
        Player.RunFor(0.1f);
        // The expired chance moves the index to 1 and starts a new 600 s timer; 599 allows for a
        // second ticking over.
        Assert.Equal(1, subject.LuckdrawGetIndex);
        Assert.InRange(subject.LuckdrawTimer - Util.NowUnixTime(), 599, 600);
        Assert.True(badge.activeSelf);

        subject.LuckdrawTimer = Util.NowUnixTime() - 1;
        Player.RunFor(1.1f);
        // The second expiry brings the index to the gear index 2, so no chance is left and the
        // badge hides.
        Assert.Equal(2, subject.LuckdrawGetIndex);
        Assert.False(badge.activeSelf);
    }
}

public class WinRuleTests
{
    static GameObject OpenWin(int questionAnswered)
    {
        Player.RunFor(0.02f);
        // Id is set one past the answered count before the window opens.
        UserManager.Instance.Owner.uSubject.Id = questionAnswered + 1;
        return UIManager.Instance.OpenWndBy("WinWnd");
    }

    static string Text(GameObject window, string node) => window.transform.GetChildByName(node).GetComponent<Text>().text;

    [Fact]
    public void ARangedRewardRollsWithinItsBounds()
    {
        using (GameRun.Server())
        {
            InProcess.Start(typeof(Game));
            GameConfig.Apply();
            // question 2 pays 3000 to 6000
            var rewards = new HashSet<int>();
            for (int i = 0; i < 40; i++)
            {
                var win = OpenWin(2);
                // The shown amount, such as +0.42, is parsed and scaled by 10000 to units, and
                // rounding removes float error: 0.42 becomes 4200.
                rewards.Add((int)Math.Round(double.Parse(Regex.Match(Text(win, "m_txtReward"), @"[\d.]+").Value) * 10000));
                UIManager.Instance.CloseWndBy("WinWnd");
            }
            Assert.All(rewards, r => Assert.InRange(r, 3000, 6000));
            // Across 40 opens, more than one distinct value shows that the reward is rolled rather
            // than fixed.
            Assert.True(rewards.Count > 1);
        }
    }
}

public class HttpManagerRuleTests
{
    [Fact]
    public void AddPropRequestsWithinThreeSecondsGoOutAsOneMergedList()
    {
        using (GameRun.Server())
        {
            InProcess.Start(typeof(BundleManager), typeof(HttpManager), typeof(HttpDriver));
            TableManager.Instance.LoadTableData();
            var http = HttpManager.Instance;
            // Three requests within 3 s: nothing is sent by 2 s, and by 3.5 s one addList has gone
            // out.
            http.RequestAddProp(101, 1);
            http.RequestAddProp(102, 1, income: 5);
            http.RequestAddProp(101, 2, income: 7);
            Assert.DoesNotContain("/user/add", Player.Command("wait 2"));
            string batch = Player.Command("wait 1.5");
            // The pattern also matches /user/addList, so this checks that the merged list is the
            // only request.
            Assert.Single(Regex.Matches(batch, "客户端请求：URL地址：http://127.0.0.1:17800/user/add"));
            // Prop 101 is merged to 1 + 2 = 3 with the last income given, 7, and prop 102 keeps
            // num 1 and income 5.
            Assert.Matches(@"URL地址：http://127.0.0.1:17800/user/addList\n数据:\[\{""propId"":101,""num"":3,""seed"":""\d+"",""income"":7\},\{""propId"":102,""num"":1,""income"":5,""seed"":""\d+""\}\]", batch);

            // more than 3 s after the last send a request goes out alone at once
            Player.RunFor(3.2f);
            http.RequestAddProp(101, 4);
            Assert.Matches(@"URL地址：http://127.0.0.1:17800/user/add\n数据:\{""propId"":101,""num"":4,", Player.Command("wait 0.3"));
        }
    }
}
