/*
 * Empty ProxyBase singleton; both its Ready and OnClear overrides have no body.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProblemProxy : ProxyBase<ProblemProxy>
{
    

    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
