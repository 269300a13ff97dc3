/*
 * Runs the settings window. Ready wires its buttons and, when wxopenId is not empty, downloads the
 * avatar from wxImgUrl and shows user_uid as the name. Privacy and protocol open their own
 * windows, and quit exits the app. Head taps are counted in changeIndex; after more than 15 taps,
 * Back resets local player data and quits instead of closing the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// 设置
/// </summary>
public class UI_SetupLogic : UI_Setup
{
    /// <summary>
	/// 感兴趣的通知
	/// </summary>
    public override void SetInterestNotify()
    {
        mNotificationList = new CLIENT_NOTIFI_ID[0];
    }

    /// <summary>
    /// 成员变量初始化
    /// </summary>
    public override void OnMemberVars()
    {

    }


    /// <summary>
    /// 控件准备完毕后进入
    /// </summary>
    public override void Ready()
    {
        OnInitEvent();
        OnInitContext();
    }

    public override void OnClear()
    {

    }

    /// <summary>
    /// 消息处理
    /// </summary>
    public override void HandleNotification(NotifyArgs notification)
    {

    }


    /// <summary>
    /// 初始化按钮响应
    /// </summary>
    private void OnInitEvent()
    {
        UIHelper.AddButtonClick(m_quit, () => { OnQuit(); });

        UIHelper.AddButtonClick(m_Head, () => { OnHead(); });
        UIHelper.AddButtonClick(m_back, () => { OnBack(); });

        UIHelper.AddButtonClick(m_btnPrivacy, () => { onPrivacy(); });
        UIHelper.AddButtonClick(m_btnProtocol, () => { onProtocol(); });



    }



    /// <summary>
    /// 初始化显示数据
    /// </summary>
    private void OnInitContext()
    {
        setWx();
    }

    private void setWx()
    {
        // When wxopenId is empty, the default head and name are left untouched.
        if (PlayerInfo.Instance.wxopenId == "")
        {
           
        }
        else 
        {
            StartCoroutine(DownSprite()); 
            m_Name.text = PlayerInfo.Instance.user_uid;
        }
    }
    IEnumerator DownSprite()
    {
        // The texture handler is created readable, and the request runs in a coroutine so the
        // window does not block while it downloads.
        UnityEngine.Networking.UnityWebRequest wr = new UnityEngine.Networking.UnityWebRequest(PlayerInfo.Instance.wxImgUrl);
        UnityEngine.Networking.DownloadHandlerTexture texD1 = new UnityEngine.Networking.DownloadHandlerTexture(true);
        wr.downloadHandler = texD1;
        yield return wr.SendWebRequest();
        int width = 1920;
        int height = 1080;

        // On a network or HTTP error the head keeps its old sprite; the Dispose call below runs in
        // both cases.
        if (!wr.isNetworkError && !wr.isHttpError)
        {
            Texture2D tex = new Texture2D(width, height);

            tex = texD1.texture;


            // The sprite covers the whole downloaded texture with a centred pivot, whatever the
            // texture's size.
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

            m_Head.GetComponent<Image>().sprite = sprite;
        }
        wr.Dispose();
    }


    /// <summary>
    /// Counts head taps; nothing in this class resets it.
    /// </summary>
    int changeIndex;

    private void OnHead()
    {
        changeIndex++;
    }


    private void OnBack()
    {
        // The test is strictly greater than 15, so the 16th tap is the first one that makes Back
        // reset instead of close.
        if (changeIndex > 15)
        {
            OnChange();
        }
        else
        {
            UIManager.Instance.CloseWndBy("SetupWnd");
        }
        
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    private void OnQuit()
    {
          
        Application.Quit();
    }

    private void OnChange()
    {
        // Clears the in-memory owner, the player.dt save under persistentDataPath and all
        // PlayerPrefs before quitting; File.Delete does nothing if the file is missing.
        UserManager.Instance.Owner = new UBase();


        File.Delete(Application.persistentDataPath + "/" + "player" + ".dt");

        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        // After the wipe, a fresh device id built from the current Unix time is stored.
        string deviceId = "test" + Util.NowUnixTime();

        PlayerPrefs.SetString("restaurant_divceID", deviceId);
        // Application.Quit does not return early, so the log line below still runs, and the call
        // is ignored in the Editor.
        Application.Quit ();


        Debug.LogError("++++++++Quit");
    }



    /// <summary>
    /// 用户协议
    /// </summary>
    private void onProtocol( )
    {
        UIManager.Instance.OpenWndBy("ProtocolWnd");
    }


    /// <summary>
    /// 隐私协议
    /// </summary>
    private void onPrivacy()
    {
        UIManager.Instance.OpenWndBy("PrivacyWnd");
    }
}
