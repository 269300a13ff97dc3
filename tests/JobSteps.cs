// Typed-command steps that the job tests share, and the reading of a run's output.
using System.Text.RegularExpressions;
using Xunit;

public static class JobSteps
{
    /// <summary>A first player agrees, gives a name and reaches the board.</summary>
    public const string ToBoard = @"
        waitfor EntryWnd/m_PopPanel
        click EntryWnd/m_PopPanel/m_btnAgree
        type CheckNameWnd/m_InputName 小明
        click CheckNameWnd/m_btnOK
        waitfor BoardWnd 15
        ";

    /// <summary>ToBoard, then the start window is closed and the first question's buttons have slid in
    /// (they take taps 1.4 s after a question opens; the steps wait 2.5 s).</summary>
    public const string Enter = ToBoard + @"
        click StartAnswerWnd/Panel/m_Go
        wait 2.5
        ";

    /// <summary>The taps that answer questions 1..7 of cfg_psubject right. Fill-word puts the two
    /// missing characters on the buttons at random: left, right, left fills both blanks either way
    /// (a wrong pick is marked and may be retried; the last tap finds no button once both are used).</summary>
    static readonly string[] RightTaps =
    {
        "",
        "click GuessIdiom/CommonSubject/btnLeft",
        "click GuessWord/CommonSubject/btnLeft",
        "click LookPicture/CommonSubject/btnLeft",
        "click FillWord/CommonSubject/btnLeft\nclick FillWord/CommonSubject/btnRight\nclick FillWord/CommonSubject/btnLeft",
        "click GuessIdiom/CommonSubject/btnRight",
        "click LookPicture/CommonSubject/btnRight",
    };

    public static string Right(int question) => "\n" + RightTaps[question] + "\nwaitfor WinWnd\n";

    /// <summary>Answers the questions first..last right from a fresh save, collecting each reward
    /// plainly, and waits until the next question takes taps. Every third plain collect plays a
    /// video instead, whose doubled reward opens TostVideoWnd.</summary>
    public static string AnswerRight(int first, int last)
    {
        var script = "";
        for (int question = first; question <= last; question++)
            script += Right(question) + "click WinWnd/m_root/m_btnGoNext\n" + (question % 3 == 0 ? "waitfor TostVideoWnd\n" : "") + "wait 2.5\n";
        return script;
    }

    /// <summary>The run's output with its colour tags dropped, once it is seen to hold no exception.</summary>
    public static string Checked(string output)
    {
        var exception = Regex.Matches(output, @"^\[Exception\] .*(\n   at .*)*", RegexOptions.Multiline).FirstOrDefault();
        Assert.True(exception == null, exception?.Value);
        return Regex.Replace(output, "</?color[^>]*>", "");
    }

    /// <summary>Fails unless each of the steps appears in the output after the one before.</summary>
    public static void InOrder(string output, params string[] steps)
    {
        int at = -1;
        foreach (var step in steps)
        {
            int next = output.IndexOf(step, at + 1);
            Assert.True(next > at, step + " missing or out of order");
            at = next;
        }
    }

    /// <summary>What each show command printed, in order.</summary>
    public static string[] Screens(string output) =>
        Regex.Matches(output, @"^> show\n(.*?)(?=^> |\z)", RegexOptions.Multiline | RegexOptions.Singleline)
            .Select(match => match.Groups[1].Value).ToArray();

    /// <summary>The text a Text node shows on a screen ("name "text"" lines), or null when it isn't shown.</summary>
    public static string TextOf(string screen, string node)
    {
        var match = Regex.Match(screen, "^ *" + Regex.Escape(node) + " \"(.*)\"", RegexOptions.Multiline);
        return match.Success ? match.Groups[1].Value : null;
    }

    /// <summary>The balance that the "my" page shows on a screen, in 智力.</summary>
    public static double Balance(string screen) =>
        double.Parse(Regex.Match(TextOf(screen, "m_txtRedPackage"), @"现金帐户:([\d.]+)智力").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
}
