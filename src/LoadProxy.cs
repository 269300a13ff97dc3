/*
 * Empty proxy for the loading screen; Ready and OnClear do nothing.
 */
using UnityEngine;


public class LoadProxy : ProxyBase<LoadProxy>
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
