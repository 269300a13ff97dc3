/*
 * Singleton component with no behaviour of its own beyond the base Awake.
 */
using kernel.data;
using Message;
using UnityEngine;


public class StaticData
        : MonoSingleton<StaticData>
{
    #region Override & Virutal Methods

    protected override void Awake()
    {
        base.Awake();
    }

    #endregion
}
