/*
 * Boots the game on a persistent object: it keeps this object across scene loads, sets the frame
 * rate and screen-sleep policy, caches the manager singletons, loads tables, resources and idiom
 * data, and opens the entry window.
 */
using UnityEngine;


/// <summary>
/// Unity adds any missing listed component to this object, so every manager cached in Start lives
/// on the same object.
/// </summary>
[RequireComponent(typeof(BundleManager))]
[RequireComponent(typeof(Sound))]
[RequireComponent(typeof(UIManager))]
[RequireComponent(typeof(UserManager))]
[RequireComponent(typeof(HttpManager))]
[RequireComponent(typeof(HttpDriver))]
[RequireComponent(typeof(SceneMgr))]
[RequireComponent(typeof(StaticData))]

public class Game : MonoSingleton<Game>
{
    [HideInInspector]
    public BundleManager bundleManager;
    [HideInInspector]
    public Sound sound;
    [HideInInspector]
    public UIManager uIManager;
    [HideInInspector]
    public UserManager userManager;
    [HideInInspector]
    public HttpManager httpManager;
    [HideInInspector]
    public HttpDriver httpDriver;
    [HideInInspector]
    public SceneMgr sceneMgr;
    [HideInInspector]
    public StaticData staticData;

    // Start is called before the first frame update
    void Start()
    {
        // Without this, loading another scene would destroy this object and every manager
        // component on it.
        DontDestroyOnLoad(gameObject);
        Debug.Log("开始游戏初始化");
        Application.targetFrameRate = Const.NORMAL_FRAMERATE;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        bundleManager = BundleManager.Instance;
        sound = Sound.Instance;
        uIManager = UIManager.Instance;
        userManager = UserManager.Instance;
        httpManager = HttpManager.Instance;
        httpDriver = HttpDriver.Instance;
        sceneMgr = SceneMgr.Instance;
        staticData = StaticData.Instance;
        // Data and resources are loaded before the entry window opens, so the window can read them
        // as soon as it is created.
        TableManager.Instance.LoadTableData();
        ResourceManager.Instance.Init();
        IdiomDataMager.Instance.Init();
        UIManager.Instance.OpenWndBy("EntryWnd");
        Debug.Log("结束初始化");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
