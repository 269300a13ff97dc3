/*
 * Empty proxy for the tip window; Ready and OnClear do nothing.
 */
using UnityEngine;

public class TipProxy : ProxyBase<TipProxy>
{
    public override void Ready()
    {
    }

    public override void OnClear()
    {

    }


}
