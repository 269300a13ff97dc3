/*
 * Empty ProxyBase singleton; its Ready and OnClear overrides have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartAnswerProxy : ProxyBase<StartAnswerProxy>
{

    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
