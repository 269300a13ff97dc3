/*
 * Two overloads build the parameter string of a request, and only the JSON one escapes its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

public static class HttpUtility
{
    /// <summary>
    /// 表单数据拼成 "k=v&k2=v2"，没有数据时返回 ""
    /// </summary>
    public static string GetOriginalDataString(Dictionary<string, string> data)
    {
        if (data == null)
        {
            return "";
        }
        // Pairs follow the dictionary's enumeration order.
        return string.Join("&", data.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// JSON 对象拼成 "k=v&k2=v2"，值按 URL 编码，没有数据时返回 ""
    /// </summary>
    public static string GetOriginalDataString(JsonData data)
    {
        if (data == null)
        {
            return "";
        }
        // Keys are written as they are and only values are escaped, so {"a":"x y"} gives
        // "a=x%20y".
        return string.Join("&", data.Keys.Select(k => k + "=" + Uri.EscapeDataString(data[k].ToString())));
    }
}
