/*
 * Switches scenes by build index and swaps UI windows when each scene finishes loading. EnterGame
 * records the game scene as the target in eEnterScene and loads the load scene. OnLevelWasLoaded
 * then closes the entry window and opens the load window. When the game scene arrives, it closes
 * the load window and opens the board window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
public class SceneMgr : MonoSingleton<SceneMgr>
{
    public bool isEntryLoad = true;
    public SceneIndex eEnterScene { get; set; }
    protected override void Awake()
    {
        base.Awake();
    }

    private void LoadScene()
    {
        Debug.Log("LoadScene加载界面");
        // Single mode unloads the current scene.
        SceneManager.LoadScene((int)SceneIndex.eLoad, LoadSceneMode.Single);
    }

    public void EnterGame()
    {
        eEnterScene = SceneIndex.eGame;
        LoadScene();
    }

    void OnLevelWasLoaded(int level)
    {
        Debug.Log("进入新场景：" + level);
        // The level index is cast to SceneIndex, so enum values must match build indices.
        switch ((SceneIndex)level)
        {
            case SceneIndex.eEntry:
                break;
            case SceneIndex.eLoad:
                UIManager.Instance.CloseWndBy("EntryWnd");
                UIManager.Instance.OpenWndBy("LoadWnd");
                break;
            case SceneIndex.eGame:
                UIManager.Instance.CloseWndBy("LoadWnd");
                UIManager.Instance.OpenWndBy("BoardWnd");
                break;
            default:
                break;
        }
    }
}
