/*
 * Empty ProxyBase singleton for the user agreement; its Ready and OnClear overrides do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用户协议
/// </summary>
public class ProtocolProxy : ProxyBase<ProtocolProxy>
{

    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
