/*
 * Empty proxy for the entry screen; Ready and OnClear do nothing.
 */
using UnityEngine;


public class EntryProxy : ProxyBase<EntryProxy>
{

    public override void Ready()
    {
    }
    public override void OnClear()
    {
    }


    #region 逻辑
    #endregion

}
