/*
 * Plays the sound effects of the "sound" bundle and reads a question's title out: the server
 * turns the title into speech and answers with the address of the audio, which is downloaded and
 * played. StopReadWords stops the reading, also one whose answer or download is still on its way.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

[RequireComponent(typeof(AudioSource))]
public class Sound : MonoSingleton<Sound>
{
    private AudioSource audioSource;

    /// <summary>
    /// Raised by every read and stop, so only the latest read may still start playing.
    /// </summary>
    private int readIndex = 0;

    protected override void Awake()
    {
        base.Awake();
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayEffect(string name)
    {
        audioSource.PlayOneShot(MonoSingleton<BundleManager>.Instance.LoadAudioClip(Const.Bundle_Sound, name));
    }

    /// <summary>
    /// 语音播报题目
    /// </summary>
    public void PlaySubjectSound(string title)
    {
        StopReadWords();
        int index = readIndex;
        MonoSingleton<HttpManager>.Instance.RequestMusicAudio(title, (jsonStr) =>
        {
            JsonData jd = JsonMapper.ToObject(jsonStr);
            if (index == readIndex && jd.ContainsKey("data"))
            {
                StartCoroutine(ReadWords(index, jd["data"]["url"].ToString()));
            }
        });
    }

    IEnumerator ReadWords(int index, string url)
    {
        UnityWebRequest req = UnityWebRequestMultimedia.GetAudioClip(url, AudioType.MPEG);
        yield return req.SendWebRequest();
        if (req.isNetworkError || req.isHttpError)
        {
            Debug.Log("语音下载失败：" + req.error);
        }
        else if (index == readIndex)
        {
            audioSource.clip = DownloadHandlerAudioClip.GetContent(req);
            audioSource.Play();
        }
        req.Dispose();
    }

    public void StopReadWords()
    {
        readIndex++;
        audioSource.Stop();
    }
}
