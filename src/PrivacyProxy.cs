/*
 * Empty ProxyBase singleton for the privacy screen; its Ready and OnClear overrides do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 隐私协议
/// </summary>
public class PrivacyProxy : ProxyBase<PrivacyProxy>
{

    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
