using UnityEngine;
using socket_client;

public class TostVideoProxy : ProxyBase<TostVideoProxy>
{
    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
