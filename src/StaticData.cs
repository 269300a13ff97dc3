/*
 * Singleton component with no behaviour of its own beyond the base Awake.
 */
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
