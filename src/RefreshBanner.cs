/*
 * Shows the banner on Start. While the object lives, it asks UAndAManager to refresh the banner
 * every 15 seconds of scaled game time, and it hides the banner when the object is destroyed.
 */
using UnityEngine;

public class RefreshBanner : MonoBehaviour
{
    private float enterTme;

    void Start()
    {
        enterTme = Time.time;

        UAndAManager.Instance.showBanner();
    }


    private void Update()
    {
        if (Time.time > enterTme + 15)
        {
            enterTme = Time.time;
            UAndAManager.Instance.refreshBanner();
        }
    }

    private void OnDestroy()
    {
        UAndAManager.Instance.hideBanner();
    }
}
