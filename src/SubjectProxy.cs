/*
 * Empty ProxyBase singleton; both its Ready and OnClear overrides do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubjectProxy : ProxyBase<SubjectProxy>
{

    public override void Ready()
    {

    }

    public override void OnClear()
    {

    }
}
