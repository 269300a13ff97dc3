/*
 * Instance is set in Awake to the latest such object, so it is null before any Awake runs.
 * Subclasses that override Awake must call base.Awake.
 */
using UnityEngine;

/// <summary>
/// 继承自unity的单例类
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{

    private static T m_instance;

    public static T Instance
    {
        get
        {
            return m_instance;
        }
    }

    protected virtual void Awake()
    {
        m_instance = this as T;
    }
}
