// Stand-in for the Google Mobile Ads SDK: no ad service here; Initialize only logs and records the app id.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string InitializedAppId;

        public static void Initialize(string appId)
        {
            InitializedAppId = appId;
            Debug.Log("MobileAds initialized: " + appId);
        }
    }
}
