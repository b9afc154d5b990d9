using admob;
using UnityEngine;

/// <summary>
/// Shows the banner and the full-screen ads through the AdMob plug-in.
/// </summary>
public class admobdemo : MonoBehaviour
{
    public static admobdemo instance;
    public string bannerID;
    public string interstitialID;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Admob.Instance().loadInterstitial(interstitialID);
    }

    /// <summary>
    /// The banner is named "defaultBanner", the name Ads and DefultSmokeOff remove.
    /// </summary>
    public void ShowBanerAds()
    {
        Admob.Instance().showBanner(bannerID, "defaultBanner");
    }

    public void fullscreenads()
    {
        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
        }
        Admob.Instance().loadInterstitial(interstitialID);
    }
}
