/*
 * Holds each task's state in TaskData; TaskProxy is an empty proxy whose Ready and OnClear hooks
 * do nothing.
 */
using UnityEngine;

public class TaskData
{
    public int TaskId; 
    public int TaskDetailId; 
    public string Title; 
    /// <summary>
    /// Display code divides this by 10000, so 5000 shows as 0.5.
    /// </summary>
    public int Rewards; 
    public int TaskNum; 
    public bool IsFinish; 
    public bool IsGain; 
    public bool IsWithdraw; 
    public int FinishNum ;

    public TaskData()
    {
    }
}

public class TaskProxy : ProxyBase<TaskProxy>
{
    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
