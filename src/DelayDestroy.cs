/*
 * Destroys its own GameObject a given number of seconds after Init, first calling an optional
 * callback. Nothing happens until Init starts the coroutine. If the object is destroyed earlier,
 * the coroutine stops with it and the callback never runs.
 */
using System.Collections;
using UnityEngine;

public class DelayDestroy : MonoBehaviour
{
    private float delay;

    /// <summary>
    /// 延迟完成后的回调
    /// </summary>
    private System.Action callback;

    public void Init(float delay, System.Action callback = null)
    {
        this.delay = delay;
        this.callback = callback;

        StartCoroutine(WaitAndDestroy());
    }

    private IEnumerator WaitAndDestroy()
    {
        yield return new WaitForSeconds(delay);

        if (callback != null)
        {
            callback();
        }

        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        callback = null;
    }
}
