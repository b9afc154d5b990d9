/*
 * On enable, clears the tutorial flag, shows a banner unless isAdsHaunted is nonzero, and starts a
 * coroutine that later clears the level flags; on disable, both banners are removed.
 */
using admob;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefultSmokeOff : MonoBehaviour {

    // Use this for initialization
    void Start () {
       
    }
    public void OnEnable()
    {
        
        tUTORIALSCREEN.isWrite = false;
        // Started by name, so this string must match the coroutine method's name.
        StartCoroutine("inProcessActive");
        if (PlayerPrefs.GetInt("isAdsHaunted") == 0)
        {
            admobdemo.instance.ShowBanerAds();
        }
    }
    IEnumerator inProcessActive()
    {
        // Level flags stay unchanged for one second after enabling.
        yield return new WaitForSeconds(1.0f);
        LevelTransaction.instance.inProcess = false;
        CheckWinPosition.instance.isFirstTimeCollide = false;
        LevelTransaction.instance.isNext = false;
        tUTORIALSCREEN.isWrite = false;
        Debug.Log("LevelTransaction.instance.inProcess" + LevelTransaction.instance.inProcess);
        // This wait only spaces the two log lines that print inProcess.
        yield return new WaitForSeconds(2.0f);

        Debug.Log("LevelTransaction.instance.inProcess" + LevelTransaction.instance.inProcess);
    }
    public void OnDisable()
    {
        Admob.Instance().removeBanner("defaultBanner");
        Admob.Instance().removeNativeBanner("defaultNativeBanner");
    }
    // Update is called once per frame
    void Update () {
       
    }

    
}
