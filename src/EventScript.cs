/*
 * Restores the saved sound setting on start, toggles it from the sound button, and delays the play
 * button's panel switch by one second. The "AudioStatus" preference stores 1 for muted and 0 for
 * on, and the public static isSound mirrors it. Turning sound back on hides the icon at once, then
 * fades it in after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventScript : MonoBehaviour
{
    public GameObject ScriptObject;
    public GameObject SoundOnParrent;
    public Image SoundOn;
    public Image SoundOff;
    public static bool isSound;
    // Use this for initialization
    void Start()
    {
        isSound = true;
        // A missing key reads as 0, so sound stays on unless 1 was saved.
        if (PlayerPrefs.GetInt("AudioStatus") == 1)
        {
            SoundOnParrent.SetActive(false);
            SoundOff.gameObject.SetActive(true);
            isSound = false;
            SoundMAnagement.instance.SoundOff();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayButtonEvent()
    {
        ScriptObject.GetComponent<animationscript>().PlayButtonLight();
        StartCoroutine(RedirectOnLevel());
    }

    IEnumerator RedirectOnLevel()
    {
        // Gives the button light animation one second before the panel switch.
        yield return new WaitForSeconds(1f);
        PanelManger.instance.brigin(1);
    }

    public void SoundProcess()
    {
        if (isSound)
        {
            PlayerPrefs.SetInt("AudioStatus", 1);
            SoundOnParrent.SetActive(false);
            SoundOff.gameObject.SetActive(true);
            isSound = false;
            SoundMAnagement.instance.SoundOff();
        }
        else
        {
            PlayerPrefs.SetInt("AudioStatus", 0);
            SoundOnParrent.SetActive(true);
            SoundOff.gameObject.SetActive(false);
            isSound = true;
            StartCoroutine(LightOff(SoundOn));
            StartCoroutine(LightOn1());
            SoundMAnagement.instance.SoundOn();
        }
    }

    IEnumerator LightOn1()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(LightOn(SoundOn));
    }

    public IEnumerator LightOff(Image img)
    {
        yield return new WaitForEndOfFrame();
        Color c = img.color;
        c.a = 0;
        img.color = c;
    }
    public IEnumerator LightOn(Image img)
    {
        yield return new WaitForEndOfFrame();
        Color c = img.color;
        // Adds 0.01 alpha per frame and restarts itself while alpha is below 1, so a fade from 0
        // takes about 100 frames.
        c.a += 0.01f;
        img.color = c;
        if (c.a < 1)
        {
            StartCoroutine(LightOn(img));
        }
    }
}
