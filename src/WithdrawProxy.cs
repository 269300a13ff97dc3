/*
 * Empty proxy whose Ready and OnClear hooks do nothing.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Events;

public class WithdrawProxy : ProxyBase<WithdrawProxy>
{
    public override void Ready()
    {
    }

    public override void OnClear()
    {
    }
}
