// Rule tests of the library parts that need no engine: StaticFunction, Util, FSM, ExNotify,
// Singleton, Debuger, BIcfg and BypassCertificate, called directly.
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Xunit;

/// <summary>
/// Each fact calls the shared StaticFunction instance and checks exact outputs: list parsing and
/// joining, epoch conversions, countdown text, RSA round-trips and number formatting.
/// </summary>
public class StaticFunctionTests
{
    /// <summary>
    /// Every fact goes through this one instance rather than constructing its own.
    /// </summary>
    static readonly StaticFunction F = StaticFunction.Instance;

    [Fact]
    public void ListsParseJoinAndBecomeJsonArrays()
    {
        // Negative numbers parse inside the brackets. An empty pair "[]" throws FormatException
        // instead of giving an empty list, so callers must not pass it.
        Assert.Equal(new List<int> { 1, 22, -3 }, F.getListIntFromString("[1,22,-3]"));
        Assert.Throws<FormatException>(() => F.getListIntFromString("[]"));
        Assert.Equal("1,2,3", F.JoinListWithChar(new List<int> { 1, 2, 3 }, ','));
        // A null list joins to the empty string rather than throwing.
        Assert.Equal("", F.JoinListWithChar((List<int>)null, ','));
        Assert.Equal("a|b", F.JoinListWithChar(new List<string> { "a", "b" }, '|'));
        // The JsonData from GetJsonDataArrayFromList serialises with no spaces. An empty list
        // still gives the array "[]".
        Assert.Equal("[4,5]", F.GetJsonDataArrayFromList(new List<int> { 4, 5 }).ToJson());
        Assert.Equal("[\"x\",\"y\"]", F.GetJsonDataArrayFromList(new List<string> { "x", "y" }).ToJson());
        Assert.Equal("[]", F.GetJsonDataArrayFromList(new List<int>()).ToJson());
    }

    [Fact]
    public void DatesCountFromTheLocalEpochInSecondsOrMilliseconds()
    {
        // 1970-01-02 gives exactly one day of seconds: 1 × 86400 = 86400.
        Assert.Equal(86400, F.ConvertDateTimeToInt(new DateTime(1970, 1, 2)));
        var time = new DateTime(2021, 3, 4, 5, 6, 7, 890);
        // The seconds form drops the milliseconds, so the round trip loses the 890 ms and lands on
        // time minus 890 ms.
        Assert.Equal(time.AddMilliseconds(-890), F.ConvertIntToDateTime(F.ConvertDateTimeToInt(time)));
        // The long form counts milliseconds: 86400 s × 1000 + 123 ms = 86400123.
        Assert.Equal(86400123L, F.ConvertDateTimeToLong(new DateTime(1970, 1, 2, 0, 0, 0, 123)));
        // With milliseconds kept, a time with whole milliseconds comes back exactly.
        Assert.Equal(time, F.ConvertLongToDateTime(F.ConvertDateTimeToLong(time)));
    }

    [Fact]
    public void CountdownTextsPadAndNeverGoNegative()
    {
        // 3725 s is 1 h 2 min 5 s, and each field is padded to two digits.
        Assert.Equal("01:02:05", F.GetRemainTimeString(3725));
        // 360000 s is 100 h; the hours field widens to three digits instead of wrapping.
        Assert.Equal("100:00:00", F.GetRemainTimeString(360000));
        Assert.Equal("12:34:56", F.GetRemainTimeString(12 * 3600 + 34 * 60 + 56));
        Assert.Equal("00:00:00", F.GetRemainTimeString(-5));
        // The second form has no hours field, so 3725 s shows as 62 minutes and 5 seconds.
        Assert.Equal("62:05", F.GetRemainTimeString2(3725));
        Assert.Equal("00:09", F.GetRemainTimeString2(9));
        Assert.Equal("00:00", F.GetRemainTimeString2(-1));
    }

    [Fact]
    public void RsaTextRoundTripsWithGetKeyAndLongTextGoesInBlocks()
    {
        // GetKey returns a dictionary with the entries "PublicKey" and "PrivateKey".
        var keys = F.GetKey();
        string publicKey = keys["PublicKey"], privateKey = keys["PrivateKey"];
        // In the XML RSA key format the <D> element holds the private exponent, so only the
        // private key may carry it.
        Assert.DoesNotContain("<D>", publicKey);
        Assert.Contains("<D>", privateKey);
        // The string overloads give Base64 text and bring non-ASCII text back unchanged.
        Assert.Equal("成语", F.RSADecrypt(F.RSAEncrypt("成语", publicKey), privateKey));
        // The byte overload returns raw cipher bytes, and decrypting their Base64 gives the text
        // back. So the string overload's output is Base64 of the same kind of bytes.
        byte[] raw = F.RSAEncrypt(Encoding.UTF8.GetBytes("abc"), publicKey);
        Assert.Equal("abc", F.RSADecrypt(Convert.ToBase64String(raw), privateKey));

        // long text goes in several blocks, and decrypting the whole gives it back
        string text = string.Concat(Enumerable.Repeat("0123456789", 10));
        string encrypted = F.RSAEncrypt(text, publicKey);
        // Three bytes fit one block, so a longer ciphertext for the 100 characters shows they were
        // split over several blocks.
        Assert.True(Convert.FromBase64String(encrypted).Length > raw.Length);
        Assert.Equal(text, F.RSADecrypt(encrypted, privateKey));
    }

    [Fact]
    public void NumberFormatsTruncateAndShortenFromOneHundredThousand()
    {
        // Truncation goes toward zero: -3.79 becomes -3.7, not the floor -3.8.
        Assert.Equal(3.7f, F.FormatFloatDot1(3.79f));
        Assert.Equal(-3.7f, F.FormatFloatDot1(-3.79f));
        // 2.468 keeps two decimals without rounding up.
        Assert.Equal(2.46f, F.FormatFloatDot2(2.468f));
        // 123456 / 1000 = 123 with the remainder dropped.
        Assert.Equal("123K", F.ConvertIntToKString(123456));
        // 99999 stays plain, so shortening starts at 100000.
        Assert.Equal("99999", F.ConvertIntToKString(99999));
        // 150999.5 also truncates, giving 150K rather than 151K.
        Assert.Equal("150K", F.ConvertFloatToKString(150999.5f));
        // Below the threshold a float prints as is.
        Assert.Equal("12.5", F.ConvertFloatToKString(12.5f));
    }
}

/// <summary>
/// Checks Util's path helpers, file utilities, time conversions, number text, weighted and plain
/// randomness, and start options. Some facts write to disk, and some reseed Unity's static random
/// state.
/// </summary>
public class UtilTests
{
    [Fact]
    public void PathsBuildOnThePersistentAndStreamingFolders()
    {
        // DataPath must already exist when the tests run. The derived paths are plain '/'
        // concatenations on top of it.
        Assert.True(Directory.Exists(Util.DataPath));
        Assert.EndsWith("/PersistentData", Util.DataPath);
        Assert.Equal(Util.DataPath + "/Resources", Util.DataResourcePath);
        Assert.Equal(Util.DataPath + "/Resources/assetbundles/a.ab", Util.GetAssetBundlePath("a.ab"));
        // The expected streaming-assets bundle path carries an Android segment.
        Assert.Equal(UnityEngine.Application.streamingAssetsPath + "/Android/Resources/assetbundles/a.ab",
            Util.GetAssetBundleStreamingAssetsPath("a.ab"));
        // This is the jar:file URL form for reading inside an Android package, with "!/assets"
        // after the data path.
        Assert.Equal("jar:file://" + UnityEngine.Application.dataPath + "!/assets", Util.WWWFromStreamingAssetsPath);
    }

    [Fact]
    public void FilesHashCopyListAndClear()
    {
        // Two folders from NewDataFolder serve as source and target for the copies.
        string from = GameRun.NewDataFolder(), to = GameRun.NewDataFolder();
        Directory.CreateDirectory(from + "/sub");
        // Every file holds "abc": two .meta files, one .manifest, and files one level down in sub.
        foreach (var f in new[] { "a.txt", "b.meta", "c.manifest", "sub/d.txt", "sub/e.meta" })
            File.WriteAllText(from + "/" + f, "abc");
        // The expected hex is the MD5 of the three bytes "abc" written above.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Util.GenerateFileMd5(from + "/a.txt"));
        // Assert.Throws matches the exact type, so a missing file must raise a plain Exception
        // whose message names GenerateFileMd5, not a FileNotFoundException.
        Assert.Contains("GenerateFileMd5 fail", Assert.Throws<Exception>(() => Util.GenerateFileMd5(from + "/none")).Message);

        // The listing skips .meta files but keeps .manifest. Top-level files come before the sub
        // folder's, so sub/d.txt is last.
        var files = Util.RecursivePathGetFiles(from);
        Assert.Equal(new[] { from + "/a.txt", from + "/c.manifest", from + "/sub/d.txt" }, files.OrderBy(f => f));
        Assert.Equal(from + "/sub/d.txt", files.Last());

        // With only a name, the copy keeps the sub folder layout but leaves out both .meta and
        // .manifest; only a.txt and sub/d.txt arrive.
        Util.CopyFiles("all", from, to);
        Assert.Equal(new[] { "a.txt", "sub/d.txt" }, Util.RecursivePathGetFiles(to).Select(f => f.Substring(to.Length + 1)).OrderBy(f => f));
        // The target is cleared between copies so each listing sees only the newest copy.
        Util.ClearDirectory(to);
        // A fourth argument of "d.txt" limits the copy to that file and keeps its sub path.
        Util.CopyFiles("only d", from, to, "d.txt");
        Assert.Equal(new[] { to + "/sub/d.txt" }, Util.RecursivePathGetFiles(to));
        // With ".meta" given as the exclusion, the .manifest file is now copied while .meta files
        // still are not.
        Util.CopyFiles("flat", from, to, "", ".meta", false);
        Assert.True(File.Exists(to + "/c.manifest"));
        Assert.False(File.Exists(to + "/b.meta"));

        // ClearDirectory empties the folder's contents but keeps the folder itself.
        Util.ClearDirectory(to);
        Assert.True(Directory.Exists(to));
        Assert.Empty(Directory.GetFileSystemEntries(to));
    }

    [Fact]
    public void UnixTimeCountsWholeSecondsFromTheEpoch()
    {
        // 1 min 30.7 s after the UTC epoch gives 90; the fractional second is dropped.
        Assert.Equal(90, Util.ConvertUnixTime(new DateTime(1970, 1, 1, 0, 1, 30, 700, DateTimeKind.Utc)));
        var local = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Local);
        // A Local-kind time with whole seconds round-trips exactly through Unix seconds.
        Assert.Equal(local, Util.ConvertLocalTime(Util.ConvertUnixTime(local)));
        // NowUnixTime must be within 2 s of the system UTC clock.
        Assert.InRange(Util.NowUnixTime() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
    }

    [Fact]
    public void NumbersReadShortAndZeroHasATolerance()
    {
        // 999.9 truncates to 999, and with no suffix below 1000.
        Assert.Equal("999", Util.ToReadableNumber(999.9f));
        Assert.Equal("1K", Util.ToReadableNumber(1000));
        // 1999 / 1000 = 1.999, truncated to 1.99K rather than rounded to 2K.
        Assert.Equal("1.99K", Util.ToReadableNumber(1999));
        Assert.Equal("1.23M", Util.ToReadableNumber(1234567));
        Assert.Equal("1.5B", Util.ToReadableNumber(1500000000));
        // Trailing zeros are dropped: 5.00 billion shows as 5B.
        Assert.Equal("5B", Util.ToReadableNumber(5000000000));
        // Values below zero and as large as 1e12 give null, so callers must handle a null text.
        Assert.Null(Util.ToReadableNumber(-1));
        Assert.Null(Util.ToReadableNumber(1e12f));
        // The tolerance lies between 1e-7 and 1e-5.
        Assert.True(Util.isFloatZero(1e-7f));
        Assert.False(Util.isFloatZero(1e-5f));
        // A price of exactly 10 still gives "a", 10.5 gives "b" and 100 gives "c".
        Assert.Equal("a", Util.GetSpineAnimTypeBySellPrice(10));
        Assert.Equal("b", Util.GetSpineAnimTypeBySellPrice(10.5f));
        Assert.Equal("c", Util.GetSpineAnimTypeBySellPrice(100));
    }

    [Fact]
    public void RandomByWeightPicksByBandsAndNeverAZeroWeight()
    {
        // The weights sum to 10, so 6000 draws expect about 1200, 1800 and 3000. Each range allows
        // ±200.
        var counts = new int[3];
        for (int i = 0; i < 6000; i++) counts[Util.RandomByWeight(new[] { 2, 3, 5 })]++;
        Assert.InRange(counts[0], 1000, 1400);
        Assert.InRange(counts[1], 1600, 2000);
        Assert.InRange(counts[2], 2800, 3200);
        // An index whose weight is zero is never returned. Empty or all-zero weights give -1.
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal(1, Util.RandomByWeight(new[] { 0, 4, 0 })));
        Assert.Equal(-1, Util.RandomByWeight(new int[0]));
        Assert.Equal(-1, Util.RandomByWeight(new[] { 0, 0 }));

        // In 300 draws only 1, 2 and 3 appear, so the upper bound 4 is exclusive.
        var drawn = Enumerable.Range(0, 300).Select(_ => Util.Range(1, 4)).ToHashSet();
        Assert.Equal(new[] { 1, 2, 3 }, drawn.OrderBy(n => n));
        // Range leaves Unity's random sequence as it was
        UnityEngine.Random.InitState(5);
        int next = UnityEngine.Random.Range(0, 1000000);
        UnityEngine.Random.InitState(5);
        Util.Range(0, 10);
        Assert.Equal(next, UnityEngine.Random.Range(0, 1000000));
        // a shuffle of two keeps or swaps them
        var orders = Enumerable.Range(0, 40).Select(_ => string.Concat(Util.ListRandom(new List<int> { 1, 2 }))).ToHashSet();
        // Both orders must appear at least once in 40 shuffles.
        Assert.Equal(new[] { "12", "21" }, orders.OrderBy(o => o));
        // Three values covering 1..3 with no repeats: here the upper bound 3 is inclusive, unlike
        // Range.
        Assert.Equal(new[] { 1, 2, 3 }, Util.GetRandomArray(3, 1, 3).OrderBy(n => n));
    }

    [Fact]
    public void StartOptionsKeepTheLastValueOfEachKey()
    {
        // A pair without '=' (so_c) is not stored, so its default comes back. For so_x=1=2 only
        // "1" is kept.
        Util.SetStartOptions("so_a=1|so_b=2|so_c|so_x=1=2");
        // A later call overrides only the keys it names; so_b keeps its earlier value.
        Util.SetStartOptions("so_a=3");
        Assert.Equal("3", Util.GetStartOption("so_a", "d"));
        Assert.Equal("2", Util.GetStartOption("so_b", "d"));
        Assert.Equal("1", Util.GetStartOption("so_x", "d"));
        Assert.Equal("d", Util.GetStartOption("so_c", "d"));
    }
}

/// <summary>
/// Runs the FSM, ExNotify, Singleton, Debuger, BIcfg and BypassCertificate directly, checking call
/// order and results.
/// </summary>
public class CoreLibraryTests
{
    /// <summary>
    /// Each state writes its concrete type name and callback into the list the FSM owns, so the log
    /// records the order of the FSM's calls.
    /// </summary>
    abstract class Step : IFSMState<List<string>>
    {
        public void Enter(List<string> log) => log.Add(GetType().Name + " enter");
        public void Execute(List<string> log) => log.Add(GetType().Name + " execute");
        public void Exit(List<string> log) => log.Add(GetType().Name + " exit");
    }
    class Walk : Step { }
    class Run : Step { }

    [Fact]
    public void FsmExitsTheOldStateBeforeEnteringTheNewAndRevertsToThePrevious()
    {
        var log = new List<string>();
        var fsm = new FSM<List<string>>(log);
        // An Update before any state is set adds nothing to the log.
        fsm.Update();
        var walk = new Walk();
        // The first change only enters Walk; the second exits Walk, then enters Run.
        fsm.ChangeState(walk);
        fsm.ChangeState(new Run());
        fsm.Update();
        Assert.Equal(new[] { "Walk enter", "Walk exit", "Run enter", "Run execute" }, log);
        Assert.Same(walk, fsm.PreviousState);
        // A fresh Run instance counts as current, so IsCurrentState compares by type.
        Assert.True(fsm.IsCurrentState(new Run()));
        Assert.False(fsm.IsCurrentState(walk));

        // Reverting swaps the current and previous states, so a second revert returns to Run.
        fsm.RevertState();
        Assert.Same(walk, fsm.CurrentState);
        fsm.RevertState();
        Assert.True(fsm.IsCurrentState(new Run()));

        log.Clear();
        // Changing to null exits Run. The later Update adds nothing, and Run is no longer current.
        fsm.ChangeState(null);
        fsm.Update();
        Assert.Equal(new[] { "Run exit" }, log);
        Assert.False(fsm.IsCurrentState(new Run()));
    }

    [Fact]
    public void ExNotifyRegistersEachCallbackAndOwnerOnceAndRemovesByOwnerOrAll()
    {
        // A new hub keeps registrations local to this fact.
        var hub = new ExNotify();
        var heard = new List<string>();
        object first = new object(), second = new object();
        void One(NotifyArgs n) => heard.Add("one");
        void Two(NotifyArgs n) => heard.Add("two");
        // The repeated One/first pair is dropped, but One under the second owner counts
        // separately. So three callbacks fire, in registration order.
        hub.RegisterNotify(CLIENT_NOTIFI_ID.wx_bind, One, first);
        hub.RegisterNotify(CLIENT_NOTIFI_ID.wx_bind, One, first);
        hub.RegisterNotify(CLIENT_NOTIFI_ID.wx_bind, Two, second);
        hub.RegisterNotify(CLIENT_NOTIFI_ID.wx_bind, One, second);
        hub.RegisterNotify(CLIENT_NOTIFI_ID.RefreshMy, Two, first);
        hub.SendNotification(CLIENT_NOTIFI_ID.wx_bind);
        Assert.Equal(new[] { "one", "two", "one" }, heard);

        heard.Clear();
        // Removing by owner drops only that owner's callbacks, and only for wx_bind; first's
        // RefreshMy callback still fires.
        hub.UnRegisterNotify(CLIENT_NOTIFI_ID.wx_bind, second);
        hub.SendNotification(CLIENT_NOTIFI_ID.wx_bind);
        hub.SendNotification(CLIENT_NOTIFI_ID.RefreshMy);
        Assert.Equal(new[] { "one", "two" }, heard);

        heard.Clear();
        // A null owner removes every wx_bind callback, while RefreshMy still fires.
        hub.UnRegisterNotify(CLIENT_NOTIFI_ID.wx_bind, null);
        hub.SendNotification(CLIENT_NOTIFI_ID.wx_bind);
        hub.SendNotification(CLIENT_NOTIFI_ID.RefreshMy);
        Assert.Equal(new[] { "two" }, heard);

        // a listener that unregisters its owner while the notice goes round leaves the next one heard
        heard.Clear();
        // Only "two" is heard because the first listener adds nothing; it only unregisters its own
        // owner.
        hub.RegisterNotify(CLIENT_NOTIFI_ID.TostVideo, n => hub.UnRegisterNotify(CLIENT_NOTIFI_ID.TostVideo, first), first);
        hub.RegisterNotify(CLIENT_NOTIFI_ID.TostVideo, Two, second);
        hub.SendNotification(CLIENT_NOTIFI_ID.TostVideo);
        Assert.Equal(new[] { "two" }, heard);
    }

    [Fact]
    public void ExNotifyHandsTheArgumentsAsSent()
    {
        var hub = new ExNotify();
        var got = new List<NotifyArgs>();
        // got.Add serves as the callback, so each NotifyArgs delivered is kept in order.
        hub.RegisterNotify(CLIENT_NOTIFI_ID.TIP_OPEN, got.Add, this);
        hub.SendNotification(CLIENT_NOTIFI_ID.TIP_OPEN);
        hub.SendNotification(CLIENT_NOTIFI_ID.TIP_OPEN, "text");
        hub.SendNotification(CLIENT_NOTIFI_ID.TIP_OPEN, 1, "b");
        Assert.All(got, n => Assert.Equal(CLIENT_NOTIFI_ID.TIP_OPEN, n.NotifyID));
        // With nothing sent, the test expects Args to be of type NotifyArgs.
        Assert.IsType<NotifyArgs>(got[0].Args);
        // One argument arrives as that value, while several arrive together as an object array.
        Assert.Equal("text", got[1].Args);
        Assert.Equal(new object[] { 1, "b" }, got[2].Args);
    }

    [Fact]
    public void SingletonHandsOutOneInstanceUntilDeleted()
    {
        var all = new ExNotify[16];
        // Sixteen parallel reads must all return one object, which exercises the first creation
        // across threads.
        Parallel.For(0, all.Length, i => all[i] = Singleton<ExNotify>.Instance);
        Assert.All(all, n => Assert.Same(all[0], n));
        // DeleteInstance makes the next Instance a new object, which then stays the same on later
        // reads.
        all[0].DeleteInstance();
        Assert.NotSame(all[0], Singleton<ExNotify>.Instance);
        Assert.Same(Singleton<ExNotify>.Instance, Singleton<ExNotify>.Instance);
    }

    [Fact]
    public void DebugerLogsAtEachLevelOnlyWhileEnabled()
    {
        // Console.Out is captured here, and the finally block restores it and the static
        // EnableLog. Without that, a failure would leave later tests writing into the StringWriter
        // with logging off.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Debuger.Log("l1");
            Debuger.LogError("e1");
            Debuger.LogWarning("w1");
            Debuger.LogFormat("f{0}", 1);
            Debuger.LogWarningFormat("wf{0}", 1);
            Debuger.EnableLog = false;
            Debuger.Log("l2");
            Debuger.LogError("e2");
            Debuger.LogWarningFormat("wf{0}", 2);
        }
        finally
        {
            Debuger.EnableLog = true;
            Console.SetOut(console);
        }
        // Log has no prefix, while errors and warnings get "[Error] " and "[Warning] ". Nothing is
        // written once EnableLog is false, including errors.
        Assert.Equal(new[] { "l1", "[Error] e1", "[Warning] w1", "f1", "[Warning] wf1" },
            output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
    }

    [Fact]
    public void BIcfgKeysEqualTheirNames()
    {
        Assert.Same(BIcfg.Instance, BIcfg.Instance);
        // Every public instance field must hold its own name as its value, so a field added with
        // any other value fails.
        var fields = typeof(BIcfg).GetFields(BindingFlags.Public | BindingFlags.Instance);
        Assert.NotEmpty(fields);
        Assert.All(fields, f => Assert.Equal(f.Name, f.GetValue(BIcfg.Instance)));
    }

    [Fact]
    public void BypassCertificateAcceptsOnlyACertificateWithAChainForTheRequestedHost()
    {
        // ValidateCertificate is non-public and is reached by reflection. Accepts builds a
        // BypassCertificate for the host, "game.example" unless given.
        var validate = typeof(BypassCertificate).GetMethod("ValidateCertificate", BindingFlags.NonPublic | BindingFlags.Instance);
        bool Accepts(byte[] data, string host = "game.example") => (bool)validate.Invoke(new BypassCertificate(host), new object[] { data });

        // A self-signed certificate for game.example, valid from a day ago to tomorrow: its host
        // matches, but it has no chain and must be refused.
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=game.example", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        byte[] selfSigned = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)).RawData;
        // The machine Root store must hold at least one currently valid certificate with a
        // DNS-like name, or First throws and the fact fails.
        using var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
        store.Open(OpenFlags.ReadOnly);
        // a trusted root whose name reads as a host name
        var root = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false)
            .First(c => c.GetNameInfo(X509NameType.DnsName, false) is var name && name != "" && !name.Contains(' '));
        string rootName = root.GetNameInfo(X509NameType.DnsName, false);

        // Null, empty and malformed bytes must give false rather than an exception.
        Assert.False(Accepts(null));
        Assert.False(Accepts(new byte[0]));
        Assert.False(Accepts(new byte[] { 1, 2, 3 }));
        Assert.False(Accepts(selfSigned));
        // The root is refused for game.example but accepted for its own name, so both the chain
        // and the host must match.
        Assert.False(Accepts(root.RawData));
        Assert.True(Accepts(root.RawData, rootName));
    }
}
