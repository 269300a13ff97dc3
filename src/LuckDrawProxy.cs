/*
 * Empty proxy for the lottery window; Ready and OnClear do nothing.
 */
using UnityEngine;


public class LuckDrawProxy : ProxyBase<LuckDrawProxy>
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
