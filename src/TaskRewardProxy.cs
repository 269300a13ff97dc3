using UnityEngine;
using socket_client;

public class TaskRewardProxy : ProxyBase<TaskRewardProxy>
{
    public override void Ready()
    {
    }

    public override void OnClear()
    {

    }


}
