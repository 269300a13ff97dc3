/*
 * Turns an endpoint key into a full server address, looking the base address up on the first call
 * only.
 */
using System.Linq;

/// <summary>
/// 服务器接口地址：基地址取 cfg_pconfig 的 HttpURL，接口名的 "_" 换成 "/"
/// </summary>
public class HttpURLManager : Singleton<HttpURLManager>
{
    // 这些接口在地址后面直接拼 id/列表/后缀，所以以 "/" 结尾
    static readonly string[] suffixKeys =
    {
        "userAccount_findAccount", "userAccount_listSum", "task_gain", "task_unGainNum", "prizeInfo_prizewinning",
        "prizeInfo_gain", "profitTaskinfo_gain", "profitTaskinfo_reset", "battle_gain", "battle_gainProps",
        "battle_reset", "user_costPropInfo", "shorturl"
    };

    private string baseURL;

    public string GetHttpURL(string key)
    {
        if (baseURL == null)
        {
            baseURL = Util.GetPConfigByKey("HttpURL");
        }
        // For example, "task_gain" gives base + "task/gain/", while an unlisted key such as
        // "game_info" gives base + "game/info".
        return baseURL + key.Replace('_', '/') + (suffixKeys.Contains(key) ? "/" : "");
    }
}
