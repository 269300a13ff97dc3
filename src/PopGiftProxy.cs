/*
 * Empty proxy for the gift popup; Ready and OnClear do nothing.
 */
using UnityEngine;


public class PopGiftProxy : ProxyBase<PopGiftProxy>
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
