/*
 * Empty ProxyBase singleton for settings; its Ready and OnClear overrides have no body.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置
/// </summary>
public class SetupProxy : ProxyBase<SetupProxy>
{

    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
