/*
 * Empty proxy for the task reward window; Ready and OnClear do nothing.
 */
using UnityEngine;

public class TaskRewardProxy : ProxyBase<TaskRewardProxy>
{
    public override void Ready()
    {
    }

    public override void OnClear()
    {

    }


}
