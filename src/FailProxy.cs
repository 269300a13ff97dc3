/*
 * Empty proxy for the fail screen; Ready and OnClear do nothing.
 */
using UnityEngine;


public class FailProxy : ProxyBase<FailProxy>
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
