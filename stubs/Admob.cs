// Stand-in for the AdMob plug-in (namespace admob), which no machine here has: not the ad service.
// It shows no ads; it keeps which banners are up and whether an interstitial is loaded, and logs
// each show and removal.
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
    public class Admob
    {
        static readonly Admob instance = new Admob();
        readonly HashSet<string> banners = new HashSet<string>();
        bool interstitialLoaded;

        public static Admob Instance() => instance;

        public void showBanner(string adUnitId, string name)
        {
            banners.Add(name);
            Debug.Log("[admob] banner " + name + " shown (" + adUnitId + ")");
        }

        public void removeBanner(string name)
        {
            if (banners.Remove(name)) Debug.Log("[admob] banner " + name + " removed");
        }

        public void removeNativeBanner(string name) => removeBanner(name);

        public void loadInterstitial(string adUnitId)
        {
            interstitialLoaded = true;
            Debug.Log("[admob] interstitial loaded (" + adUnitId + ")");
        }

        public bool isInterstitialReady() => interstitialLoaded;

        public void showInterstitial()
        {
            interstitialLoaded = false;
            Debug.Log("[admob] interstitial shown");
        }
    }
}
