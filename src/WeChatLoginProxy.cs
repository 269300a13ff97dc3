using UnityEngine;
using socket_client;

public class WeChatLoginProxy : ProxyBase<WeChatLoginProxy>
{
    public override void Ready()
    {
    }

    public override void OnClear()
    {

    }
}
