/*
 * Caches a Chartboost interstitial at startup and requests showing it on the first frame.
 */
using UnityEngine;

public class callboost : MonoBehaviour
{
    public bool adBool = true;
    void Start ()
    {
        adBool = true;
        ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);

    }
    void Update ()
    {
        if (adBool) {
            ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
            // Cleared so the show call isn't repeated each frame.
            adBool = false;
        }
    }
}
