/*
 * Empty proxy for the video toast window; Ready and OnClear do nothing.
 */
using UnityEngine;

public class TostVideoProxy : ProxyBase<TostVideoProxy>
{
    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
