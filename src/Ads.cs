/*
 * Shows a banner ad while this object is enabled, unless the isAdsHaunted preference is set, and
 * removes the banner and native banner when disabled.
 */
using admob;
using UnityEngine;

public class Ads : MonoBehaviour {

    // Update is called once per frame
    void Update ()
    {

    }
    void Start()
    {
     
    }
    public void OnEnable()
    {
        LevelTransaction.instance.isNext = false;
        CheckWinPosition.instance.isFirstTimeCollide = false;
        // GetInt returns 0 for a key never saved, so ads show by default.
        if (PlayerPrefs.GetInt("isAdsHaunted") == 0)
        {
            admobdemo.instance.ShowBanerAds();
        }
    }
    public void OnDisable()
    {
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }
}
