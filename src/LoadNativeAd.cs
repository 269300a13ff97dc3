/*
 * Ties a native ad to this object's lifetime: it calls UAndAManager.loadNative on Start and
 * closeNative when the object is destroyed.
 */
using UnityEngine;

public class LoadNativeAd : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        UAndAManager.Instance.loadNative();
    }

    void OnDestroy()
    {
        UAndAManager.Instance.closeNative();
    }
}
