/*
 * Empty proxy for the login window; Ready and OnClear do nothing.
 */
using UnityEngine;

public class WeChatLoginProxy : ProxyBase<WeChatLoginProxy>
{
    public override void Ready()
    {
    }

    public override void OnClear()
    {

    }
}
