// Rule tests of the library parts that live in the engine (managers and MonoBehaviours), run
// in-process on the engine stand-in.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Starts the engine in-process the way the start does, with fresh player data.</summary>
static class InProcess
{
    /// <summary>
    /// Each test boots the player inside the test process through InProcess, with a fresh data
    /// folder and only the components it needs on a "Game" object. It then moves time forward with
    /// Player.RunFor or Player.Command("wait …") and checks what the engine-side managers and
    /// behaviours did: caches, bundle copies, tables, singleton hand-over, camera sizing, timed
    /// destruction, fly-icon animations and the Android calls printed to the output. FlyIcons
    /// relies on a started BundleManager and UIManager, so any test that calls it must pass both to
    /// Start.
    /// </summary>
    public static readonly Type[] Managers = { typeof(BundleManager), typeof(UIManager), typeof(UserManager), typeof(HttpManager), typeof(HttpDriver) };

    /// <summary>
    /// A new folder for each start keeps prefs and player files written by earlier tests out of
    /// this run.
    /// </summary>
    public static GameObject Start(params Type[] components) => StartIn(GameRun.NewDataFolder(), components);

    /// <summary>Scene 0 holds "Game" with these components and the phone's receiver "UAndAManager".</summary>
    public static GameObject StartIn(string dataFolder, params Type[] components)
    {
        // GameRun sets this same variable for a launched game, so in-process runs also read and
        // write player data in the given folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dataFolder);
        // Both singletons are dropped so state left by an earlier test in this process isn't
        // reused. Tests run one at a time, since GameRun turns off parallel runs, so nothing else
        // holds them meanwhile.
        Singleton<ExNotify>.Instance.DeleteInstance();
        Singleton<PlayerInfo>.Instance.DeleteInstance();
        GameObject game = null;
        Player.Start(() =>
        {
            game = new GameObject("Game");
            foreach (Type type in components) game.AddComponent(type);
            new GameObject("UAndAManager").AddComponent<UAndAManager>();
        }, "Entry", "Load", "Game");
        // game is set inside the callback, so it is still null here unless Player.Start has run
        // the callback by the time it returns.
        return game;
    }

    /// <summary>The board's FlyIconManager node, under the canvas as BoardWnd holds it.</summary>
    public static FlyIconManager FlyIcons()
    {
        // The ui_windows bundle comes from BundleManager and RootA from UIManager, so both must be
        // among the started components.
        var board = BundleManager.Instance.loadedAssetBundles["ui_windows"].LoadAsset<GameObject>("BoardWnd");
        // Only the board prefab's FlyIconManager child is copied, under the UI root, not the whole
        // board.
        var fly = Object.Instantiate(board.transform.Find("FlyIconManager").gameObject, UIManager.Instance.RootA).GetComponent<FlyIconManager>();
        // A short run lets the copy's first frames pass before the caller uses it.
        Player.RunFor(0.05f);
        return fly;
    }
}

public class EngineLibraryTests
{
    [Fact]
    public void ResourceManagerCachesEachLoadEvenANullOne()
    {
        InProcess.Start();
        var resources = ResourceManager.Instance;
        // Two calls give the very same object, so the first load is cached rather than repeated.
        Assert.Same(resources.GetObject("Prefab/FlyIcon/FlyIcon"), resources.GetObject("Prefab/FlyIcon/FlyIcon"));
        Assert.NotNull(resources.GetObject("Prefab/FlyIcon/FlyIcon").GetComponent<FlyIconController>());
        Assert.Equal("gold", resources.GetSprite("UI/Icon/gold").name);
        Assert.Equal("tex", resources.GetTexture("UI/tex").name);

        // A random name means no file by that name can exist beforehand, and the finally removes
        // the file even when an assertion fails.
        string name = "probe" + Guid.NewGuid().ToString("N"), file = Path.Combine(Application.dataPath, "Resources", name + ".json");
        Assert.True(resources.GetTextAsset(name) == null);
        File.WriteAllText(file, "{}");
        try
        {
            // This is still null although the file now exists, because the earlier miss was cached
            // and GetTextAsset doesn't look again.
            Assert.True(resources.GetTextAsset(name) == null);
            Assert.Equal("{}", resources.LoadTextAsset(name).text);
            // Once LoadTextAsset has read the file, GetTextAsset returns its text, so the fresh
            // load replaced the cached null.
            Assert.Equal("{}", resources.GetTextAsset(name).text);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void BundleManagerLoadsTheFiveBundlesAndHandsOutCopies()
    {
        var bundles = InProcess.Start(typeof(BundleManager)).GetComponent<BundleManager>();
        // The five names must come in exactly this order, not just as a set.
        Assert.Equal(new[] { "ui_windows", "data_config", "sound", "sprite_atlas", "sprite_subject" }, bundles.loadedAssetBundles.Keys);
        Assert.All(bundles.loadedAssetBundles.Values, b => Assert.True(b != null));

        var tip = bundles.InstantiateGameObject("ui_windows", "TipWnd");
        // Each call makes a new copy rather than returning the same object.
        Assert.NotSame(tip, bundles.InstantiateGameObject("ui_windows", "TipWnd"));
        Assert.NotNull(tip.GetComponent<UI_TipLogic>());
        Assert.Contains("HttpURL", ((TextAsset)bundles.LoadBundle("data_config", "cfg_pconfig")).text);
        Assert.Equal("win", bundles.LoadAudioClip("sound", "win").name);

        var image = new GameObject("image").AddComponent<Image>();
        bundles.SetAssetBundleSprite(image, "sprite_subject", "S10");
        Assert.Equal("S10", image.sprite.name);
        bundles.SetAssetBundleSpriteAtlas(image, "sprite_atlas", "UI_Pic", "Fill_Bg");
        Assert.Equal("Fill_Bg", image.sprite.name);
        // A null image target is accepted without an exception.
        bundles.SetAssetBundleSprite(null, "sprite_subject", "S11");
        // An unknown bundle name doesn't give null but throws KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => bundles.LoadBundle("none", "cfg_pconfig"));
    }

    [Fact]
    public void TablesLoadIntoSharedInstancesKeyedById()
    {
        InProcess.Start(typeof(BundleManager));
        var tables = TableManager.Instance;
        tables.LoadTableData();
        Assert.Equal(150, tables.GetPSubjectData().Count);
        // Each row of the 150 is the very instance its id lookup returns.
        Assert.All(tables.GetPSubjectData(), row => Assert.Same(row, tables.GetPSubjectByKey(row.id)));
        Assert.Equal("3000|6000", tables.GetPSubjectByKey(2).redpackage);
        // TableManager hands out the rows held by Singleton<TableData<PSubject>>, not copies of
        // them.
        Assert.Same(tables.GetPSubjectByKey(2), Singleton<TableData<PSubject>>.Instance.GetDataByKey(2));
        // An id with no row gives null.
        Assert.Null(tables.GetPSubjectByKey(151));
        Assert.Equal("填字", tables.GetPSubjectCateByKey(4).name);
        Assert.Equal(new[] { "win", "fail", "gold" }, tables.GetPSoundData().Select(s => s.name));
        Assert.Equal("HttpURL", tables.GetPConfigByKey(1).key);
        Assert.Equal("http://127.0.0.1:17800/", Util.GetPConfigByKey("HttpURL"));
        // Unlike the id lookups, an unknown config key throws instead of giving null.
        Assert.Throws<InvalidOperationException>(() => Util.GetPConfigByKey("none"));
    }

    [Fact]
    public void MonoSingletonIsTheLatestToAwake()
    {
        var first = InProcess.Start(typeof(BundleManager)).GetComponent<BundleManager>();
        Assert.Same(first, BundleManager.Instance);
        var second = new GameObject("second").AddComponent<BundleManager>();
        // A newly added active component takes over Instance from the first one.
        Assert.Same(second, BundleManager.Instance);
        var sleeping = new GameObject("sleeping");
        sleeping.SetActive(false);
        // The object is inactive, so the component doesn't awake, and Instance stays with second
        // until the object is activated.
        var third = sleeping.AddComponent<BundleManager>();
        Assert.Same(second, BundleManager.Instance);
        sleeping.SetActive(true);
        Assert.Same(third, BundleManager.Instance);
    }

    /// <summary>
    /// Only portrait widths other than 1080 change the preset size of 1. Width 1000 gives
    /// 5.4×1920/1000 ≈ 10.37, and 1200 gives 9.6, which equals 5.4×1920/1080. Width 1080 itself and
    /// any landscape width leave the size at 1.
    /// </summary>
    [Theory]
    [InlineData(1000, ScreenOrientation.Portrait, 5.4f * 1920 / 1000)]
    [InlineData(1200, ScreenOrientation.Portrait, 9.6f)]
    [InlineData(1080, ScreenOrientation.Portrait, 1f)]
    [InlineData(1000, ScreenOrientation.LandscapeLeft, 1f)]
    public void CameraAutoFixKeepsTheLayoutWidthOnPortraitScreens(int width, ScreenOrientation orientation, float size)
    {
        InProcess.Start();
        try
        {
            // Screen.width and Screen.orientation are statics shared with every later test, so the
            // finally puts back 1080 portrait.
            Screen.width = width;
            Screen.orientation = orientation;
            var go = new GameObject("camera");
            var camera = go.AddComponent<Camera>();
            // A preset of 1 lets the check tell when the size was left untouched.
            camera.orthographicSize = 1;
            go.AddComponent<CameraAutoFix>();
            // The size is checked to three decimals straight after AddComponent, with no time run,
            // so the camera must be fixed as the component is added.
            Assert.Equal(size, camera.orthographicSize, 3);
        }
        finally
        {
            Screen.width = 1080;
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    [Fact]
    public void DelayDestroyCallsBackThenDestroysAfterTheDelay()
    {
        InProcess.Start();
        int called = 0;
        var idle = new GameObject("idle");
        idle.AddComponent<DelayDestroy>();
        var timed = new GameObject("timed");
        timed.AddComponent<DelayDestroy>().Init(0.3f, () => called++);
        var early = new GameObject("early");
        early.AddComponent<DelayDestroy>().Init(0.2f, () => called += 10);
        // This object is destroyed before its 0.2 s delay, so its callback must not run. If it
        // did, it would add 10 and leave called at 11 instead of 1.
        Object.Destroy(early);
        Player.RunFor(0.1f);
        // The comparison uses == so the engine's object equality, under which a destroyed object
        // equals null, is what gets tested.
        Assert.False(timed == null);
        Assert.Equal(0, called);
        // 0.1 + 0.4 = 0.5 s, past the 0.3 s delay, so the callback has run exactly once and the
        // object is gone.
        Player.RunFor(0.4f);
        Assert.True(timed == null);
        Assert.Equal(1, called);
        // Without Init, DelayDestroy leaves its object in place.
        Assert.False(idle == null);
    }

    [Fact]
    public void ArrowStartsWithItsImageHidden()
    {
        InProcess.Start();
        var go = new GameObject("arrow");
        var image = go.AddComponent<Image>();
        go.AddComponent<Arrow>();
        // The Image is hidden as soon as Arrow is added, before any frame runs.
        Assert.False(image.enabled);
    }

    [Fact]
    public void FlyIconsLaunchStaggeredOrAllAtOnceAndGoWhenTheyLand()
    {
        InProcess.Start(typeof(BundleManager), typeof(UIManager));
        var fly = InProcess.FlyIcons();
        Assert.Same(fly, FlyIconManager.Instance);
        var container = fly.transform.Find("FlyIconContainer");
        var gold = ResourceManager.Instance.GetSprite("UI/Icon/gold");

        fly.FlyIcon(gold, new Vector2(80, 78), Vector2.zero, new Vector2(100, 300), 1f, 5);
        Player.RunFor(0.1f);
        // The five icons come out one after another, so after 0.1 s between one and four exist.
        Assert.InRange(container.childCount, 1, 4);
        Player.RunFor(0.3f);
        // By 0.4 s all five exist and none has been removed yet.
        Assert.Equal(5, container.childCount);
        var icon = container.GetChild(0);
        Assert.Same(gold, icon.GetComponent<Image>().sprite);
        // FlyIcon's icons are turned away from the identity rotation.
        Assert.NotEqual(Quaternion.identity, icon.rotation);
        Player.RunFor(1.2f);
        // Icons leave the container as they land, so 1.6 s after the launch none are left.
        Assert.Equal(0, container.childCount);

        fly.FlyIcon2(gold, new Vector2(80, 78), Vector2.zero, new Vector2(100, 300), 0.3f, 4, 0.3f, false);
        // FlyIcon2 with these arguments creates all four icons at once, before any time runs, and
        // below it keeps them unrotated.
        Assert.Equal(4, container.childCount);
        Player.RunFor(0.1f);
        Assert.Equal(Quaternion.identity, container.GetChild(0).rotation);
        Player.RunFor(1f);
        Assert.Equal(0, container.childCount);
    }

    [Fact]
    public void RedEnvelopesShowTheirCountAsRisingTextThatFadesAway()
    {
        InProcess.Start(typeof(BundleManager), typeof(UIManager));
        var fly = InProcess.FlyIcons();
        var container = fly.transform.Find("FlyIconContainer");

        fly.FlyRedEnvelopeIcon(new Vector2(100, 1800));
        // Without a count, 30 icons are created at once, and after 1.8 s all are gone with no text
        // left behind.
        Assert.Equal(30, container.childCount);
        Player.RunFor(1.8f);
        Assert.Equal(0, container.childCount);

        // With a count of 7, one text stays in the container once the icons are gone.
        fly.FlyRedEnvelopeIcon(new Vector2(100, 1800), 7);
        Player.RunFor(1.8f);
        Assert.Equal(1, container.childCount);
        var text = container.GetChild(0).GetComponent<FlyTextController>();
        Assert.Equal("+7", text.GetComponent<Text>().text);
        Assert.Equal("+7", text.transform.Find("FlyText1").GetComponent<Text>().text);
        // The text and its FlyText1 child both read +7, and the text is scaled up past 1.
        Assert.True(text.transform.localScale.x > 1);
        Player.RunFor(3f);
        // The text removes itself within the next 3 seconds.
        Assert.True(text == null);
    }

    [Fact]
    public void SpriteAtlasLoaderAnswersAtlasRequestsWhileEnabled()
    {
        InProcess.Start();
        var loader = new GameObject("SpriteAtlasLoader").AddComponent<SpriteAtlasLoader>();
        string folder = GameRun.NewDataFolder();
        // Other is indented under Probe and is found below as its child, and each Image names its
        // sprite as atlas/sprite.
        File.WriteAllText(folder + "/Probe.prefab", "Probe : Image(sprite=UI_Pic/Fill_Bg)\n  Other : Image(sprite=Other/Bg)\n");
        var probe = AssetBundle.LoadFromFile(folder).LoadAsset<GameObject>("Probe");

        var shown = Object.Instantiate(probe);
        // Other is turned off before any frame runs, so only Probe's atlas request is made while
        // the loader listens.
        shown.transform.Find("Other").gameObject.SetActive(false);
        string answered = Player.Command("wait 0.1");
        Assert.Contains("UI_Pic.spriteatlas", answered);
        Assert.DoesNotContain("[Warning]", answered);

        // Once disabled, the loader stops listening, so activating Other then logs a request that
        // nobody answered.
        loader.enabled = false;
        shown.transform.Find("Other").gameObject.SetActive(true);
        Assert.Contains("atlasRequested wasn't listened to while Other requested", Player.Command("wait 0.1"));
    }

    [Fact]
    public void RefreshBannerShowsRefreshesEveryFifteenSecondsAndHides()
    {
        InProcess.Start();
        var banner = new GameObject("banner");
        banner.AddComponent<RefreshBanner>();
        // timeScale 10 speeds up the banner's timer so its 15-second refresh fits within the short
        // waits: none in the first wait and exactly one in the second.
        Time.timeScale = 10;
        try
        {
            string first = Player.Command("wait 0.5");
            Assert.Contains("[Android] showBanner()", first);
            Assert.DoesNotContain("refreshBanner", first);
            Assert.Single(Regex.Matches(Player.Command("wait 1.5"), @"\[Android\] refreshBanner\(\)"));
        }
        finally { Time.timeScale = 1; }
        // The banner is destroyed after timeScale is back at 1, and destroying it calls
        // hideBanner.
        Object.Destroy(banner);
        Assert.Contains("[Android] hideBanner()", Player.Command("wait 0.1"));
    }

    [Fact]
    public void LoadNativeAdLoadsOnStartAndClosesOnDestroy()
    {
        InProcess.Start();
        var ad = new GameObject("native");
        ad.AddComponent<LoadNativeAd>();
        Assert.Contains("[Android] loadNative()", Player.Command("wait 0.1"));
        Object.Destroy(ad);
        Assert.Contains("[Android] closeNativeView()", Player.Command("wait 0.1"));
    }
}
