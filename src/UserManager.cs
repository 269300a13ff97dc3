/*
 * Loads the player profile from player.dt in persistent data, or creates one keyed by the device
 * identifier. It stamps the login time, marks FirstLoginDate when the day of year or the year of the
 * last login differs from the stored one, and saves again. Pause and quit record the logout time and save the profile.
 */
using UnityEngine;
using System;
using System.IO;

public class UserManager : MonoSingleton<UserManager>
{
    // 退出获得的时间
    public long LastOfflineTime = 0;

    public UBase Owner { get; set; }

    protected override void Awake()
    {
        base.Awake();
        LoadUserData();
        long lastLoginTime = Owner.LastLoginTime;
        Owner.LastLoginTime = Util.NowUnixTime();
        // The day of year and the year of the last login are compared, so the same day number in
        // another year counts as a new day.
        if (System.DateTime.Now.DayOfYear != Owner.LastLoginDate || Util.ConvertLocalTime(lastLoginTime).Year != System.DateTime.Now.Year)
        {
            Owner.LastLoginDate = System.DateTime.Now.DayOfYear;
            Owner.FirstLoginDate = true;
        }
        else
        {
            Owner.FirstLoginDate = false;
        }

        MaybeChanged();
        // Taken after loading, so it holds the previous session's logout time before pause or quit
        // overwrite it.
        LastOfflineTime = Owner.LastLogoutTime;
    }

    public void MaybeChanged()
    {
        // Rewrites the whole file with the full profile on every call.
        var path = Application.persistentDataPath + "/player.dt";
        var json = JsonUtility.ToJson(Owner, true);
        File.WriteAllText(path, json);
    }

    private void LoadUserData()
    {
        Debug.Log("存档路径：" + Application.persistentDataPath);
        var json = "";
        var path = Application.persistentDataPath + "/player.dt";

        if (File.Exists(path))
        {
            json = File.ReadAllText(path);
        }

        if (string.IsNullOrEmpty(json))
        {
            CreateDefaultUser();
        }
        else
        {
            Owner = JsonUtility.FromJson<UBase>(json);
        }
    }

    void CreateDefaultUser()
    {
        Owner = new UBase();
        Owner.Id = SystemInfo.deviceUniqueIdentifier;
        MaybeChanged();
    }

    /// <summary>
    /// Saves only when the app is paused, not when it resumes.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == true)
        {
            Owner.LastLogoutTime = Util.NowUnixTime();
            MaybeChanged();
        }
    }

    void OnApplicationQuit()
    {
        Singleton<ExNotify>.Instance.SendNotification(CLIENT_NOTIFI_ID.APPLICATION_QUIT);
        Owner.LastLogoutTime = Util.NowUnixTime();
        MaybeChanged();
    }
}
