/*
 * Keeps each open window in a map keyed by name and places it under one of three layer roots,
 * which Awake takes from the loaded canvas; the root is chosen by the window's own CustomFlag.
 * Opening a window reuses the open instance (raised to the top, then Show), or takes a parked
 * instance from the preloading map, or else instantiates one from the "ui_windows" bundle (then
 * WakeUp). Closing calls Sleep, then destroys the window, or parks it inactive if it was
 * registered with AddToDontDestory, and then opens the next queued name. Awake must run before any
 * open call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed class UIManager : MonoSingleton<UIManager>
{
    /// <summary>
    /// Maps to a parent: BACK to RootA, MIDDLE to RootB, FRONT to RootC. Any other value leaves the
    /// window under whatever parent it already had.
    /// </summary>
    public enum RootFlag
    {
        BACK = 1,
        MIDDLE = 2,
        FRONT = 3,
    }

    /// <summary>
    /// Awake overwrites these three roots and LogText with children found in the canvas, so values
    /// set in the inspector are replaced.
    /// </summary>
    public Transform RootA;
    public Transform RootB;
    public Transform RootC;

    public Text LogText;

    /// <summary>
    /// Read only when a window opens: when true, the window gets scale zero. Changing it later does
    /// not affect windows that are already open.
    /// </summary>
    public bool HideUI = false;

    private Camera mUICamera;

    /// <summary>
    /// A window counts as open only while its name is a key here. CheckWndOpened and OpenWndCount
    /// read nothing else.
    /// </summary>
    private Dictionary<string, GameObject> mExistMediators = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds inactive instances waiting to be reused. CreatePreloadingWnd and closes of windows in
    /// mDontDestory fill it, and OpenWnd takes entries out.
    /// </summary>
    private Dictionary<string, GameObject> mPreloadingMediators = new Dictionary<string, GameObject>();

    /// <summary>
    /// 此表中包含的界面，在关闭的时候不会销毁
    /// </summary>
    private List<string> mDontDestory = new List<string>();

    public Camera UICamera
    {
        get { return mUICamera; }
    }


    protected override void Awake()
    {
        base.Awake();

        // The canvas prefab must have children named RootA, RootB, RootC, LogText and UICamera.
        // Otherwise GetComponent is called on a null Find result and throws.
        GameObject go = Instantiate(Resources.Load("Canvas")) as GameObject;
        go.name = "Canvas";

        RootA = go.transform.Find("RootA");
        RootB = go.transform.Find("RootB");
        RootC = go.transform.Find("RootC");

        LogText = go.transform.Find("LogText").GetComponent<Text>();
        mUICamera = go.transform.Find("UICamera").GetComponent<Camera>();

        GameObject go2 = Instantiate(Resources.Load("EventSystem")) as GameObject;
        go2.name = "EventSystem";

        DontDestroyOnLoad(go);
        DontDestroyOnLoad(go2);
    }

    public void SetLog(string log)
    {
        LogText.text = log;
    }

    public GameObject OpenWndBy(string mediatorName)
    {
        return OpenWndByRootFlag(mediatorName);
    }

    /// <summary>
    /// Does nothing for a window that is not open, and the queue does not advance. After a close,
    /// only one queued name is opened, so OpenWndList("A","B","C") shows A, then B after A closes,
    /// then C after B closes.
    /// </summary>
    public void CloseWndBy(string mediatorName)
    {
        if (CheckWndOpened(mediatorName))
        {
            CloseWnd(mediatorName);
            if (mPopQueue.Count > 0)
            {
                OpenWndBy(mPopQueue.Dequeue());
            }
        }
    }

    public GameObject GetWnd(string mediatorName)
    {
        GameObject go = null;
        if (mExistMediators.ContainsKey(mediatorName))
        {
            go = mExistMediators[mediatorName];
        }

        return go;
    }

    /// <summary>
    /// The scale from HideUI is applied on both paths. Only a window that was already open is moved
    /// to the top and gets Show. A newly registered one gets WakeUp instead.
    /// </summary>
    public GameObject OpenWndByRootFlag(string mediatorName)
    {
        var isExist = false;
        GameObject go = OpenWnd(mediatorName, ref isExist);
        if (go != null)
        {
            go.SetActive(true);
            go.transform.localScale = (HideUI == true) ? Vector3.zero : Vector3.one;

            if (isExist)
            {
                go.transform.SetAsLastSibling();
                go.GetComponent<UIBase>().Show();
            }
            else
            {
                go.GetComponent<UIBase>().WakeUp();
            }
        }

        return go;
    }


    private GameObject OpenWnd(string mediatorName, ref bool isExists)
    {
        if (mExistMediators.ContainsKey(mediatorName))
        {
            isExists = true;
            return mExistMediators[mediatorName];
        }

        // Lookup order is the open map, then parked instances, then the bundle. A null result
        // registers nothing.
        GameObject go = PopFromPreloadingMap(mediatorName);
        if (go == null)
        {
            go = BundleManager.Instance.InstantiateGameObject("ui_windows", mediatorName);
        }

        if (go != null)
        {
            go.name = mediatorName;
            RectTransform rect = go.transform as RectTransform;
            // The window must carry a UIBase component, or this line throws.
            RootFlag flag = go.GetComponent<UIBase>().CustomFlag;
            switch (flag)
            {
                case RootFlag.BACK:
                    rect.SetParent(RootA, false);
                    break;
                case RootFlag.MIDDLE:
                    rect.SetParent(RootB, false);
                    break;
                case RootFlag.FRONT:
                    rect.SetParent(RootC, false);
                    break;
                default:
                    break;
            };

            // Later siblings draw on top, so the newest window covers older ones in the same root.
            rect.SetAsLastSibling();
            mExistMediators.Add(mediatorName, go);
        }

        return go;
    }

    private void CloseWnd(string mediatorName)
    {
        if (mExistMediators.ContainsKey(mediatorName))
        {
            GameObject go = mExistMediators[mediatorName];
            if (go != null)
            {
                // Sleep runs before the object is destroyed or parked. Either way, the name is
                // removed from the open map below.
                go.GetComponent<UIBase>().Sleep();
                if (mDontDestory.Contains(mediatorName))
                {
                    PushToPreloadingMap(mediatorName, go);
                }
                else
                {
                    Destroy(go);
                    go = null;
                }
            }

            mExistMediators[mediatorName] = null;
            mExistMediators.Remove(mediatorName);
        }
    }

    public bool CheckWndOpened(string mediatorName)
    {
        return mExistMediators.ContainsKey(mediatorName);
    }

    public int OpenWndCount()
    {
        return mExistMediators.Count;
    }

    private GameObject PopFromPreloadingMap(string mediatorName)
    {
        if (mPreloadingMediators.ContainsKey(mediatorName))
        {
            GameObject go = mPreloadingMediators[mediatorName];
            mPreloadingMediators[mediatorName] = null;
            mPreloadingMediators.Remove(mediatorName);
            return go;
        }

        return null;
    }

    private void PushToPreloadingMap(string mediatorName, GameObject go)
    {
        mPreloadingMediators[mediatorName] = go;
        go.SetActive(false);
    }

    /// <summary>
    /// The callback runs synchronously on every path, including when the window is already open or
    /// parked. Preloaded windows load from Resources "Windows/&lt;name&gt;" and wait under RootA.
    /// OpenWnd re-parents them by flag when they open.
    /// </summary>
    public void CreatePreloadingWnd(string mediatorName, Action callback)
    {
        if (mPreloadingMediators.ContainsKey(mediatorName))
        {
            if (callback != null)
            {
                callback();
            }

            return;
        }

        if (mExistMediators.ContainsKey(mediatorName))
        {
            if (callback != null)
            {
                callback();
            }

            return;
        }

        UnityEngine.Object prefab = Resources.Load(string.Format("Windows/{0}", mediatorName));
        GameObject go = prefab != null ? Instantiate(prefab) as GameObject : null;
        if (go != null)
        {
            go.name = mediatorName;
            go.transform.SetParent(RootA, false);
            go.SetActive(false);
            mPreloadingMediators[mediatorName] = go;
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Skips duplicates. It only affects closes that happen after the call.
    /// </summary>
    public void AddToDontDestory(string mediatorName)
    {
        if (!mDontDestory.Contains(mediatorName))
        {
            mDontDestory.Add(mediatorName);
        }
    }

    private Queue<string> mPopQueue = new Queue<string>();
    /// <summary>
    /// Elements that are not strings are skipped. At least one name must be queued, or Dequeue
    /// throws on the empty queue. Names left over from an earlier call open before this list's
    /// first name.
    /// </summary>
    public GameObject OpenWndList(params object[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].GetType() == typeof(string))
            {
                mPopQueue.Enqueue(list[i].ToString());
            }
        }

        return OpenWndBy(mPopQueue.Dequeue());
    }

    /// <summary>
    /// An open, non-null window is only reactivated: no Show, no reordering and no HideUI scale.
    /// Any other window goes through the full OpenWndBy path.
    /// </summary>
    public void ShowWnd(string mediatorName)
    {
        GameObject go = null;

        if (mExistMediators.ContainsKey(mediatorName))
        {
            go = mExistMediators[mediatorName];
        }

        if (go != null)
        {
            go.SetActive(true);
            return;
        }

        go = OpenWndBy(mediatorName);
    }

    /// <summary>
    /// The window stays in the open map, so CheckWndOpened still returns true and CloseWndBy can
    /// still close it.
    /// </summary>
    public void HideWnd(string mediatorName)
    {
        GameObject go = null;

        if (mExistMediators.ContainsKey(mediatorName))
        {
            go = mExistMediators[mediatorName];
        }

        if (go != null)
        {
            go.SetActive(false);
            return;
        }
    }
}
