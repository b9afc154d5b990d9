/*
 * Plays the title-screen intro one second after the object is enabled. It plays the thunder sound
 * and particle systems, flashing LightImage's alpha three times and then setting it to full. It
 * then shows the title and play button. RepeteThunder fades the light by starting a fresh copy of
 * itself every 0.1 s, each copy lowering alpha by 0.05.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mainscreenanimation : MonoBehaviour
{
    public ParticleSystem[] Thunder;
    public Image LightImage;
    public GameObject Titile;
    public GameObject PlayButtonParent;
    


    // Start is called before the first frame update
    void Start()
    {

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnEnable()
    {
        Invoke("StartEffect", 1f);
    }

    public void StartEffect()
    {
        StartCoroutine(ThunderEffect());
    }


    IEnumerator ThunderEffect()
    {
        SoundMAnagement.instance.ThunderPlay();
        // Thunder[0] plays here and again on the first loop pass; the loop reads indices 0 to 2,
        // so the array needs at least three entries.
        Thunder[0].Play();
        // Each pass waits 0.3 s, drops alpha to 0 for 0.1 s, then sets it to 0.6, so the three
        // flashes take 1.2 s.
        for(int i= 0; i<3;i++)
        {
            yield return new WaitForSeconds(0.3f);
            Thunder[i].Play();
            Color LightColor = LightImage.color;
            LightColor.a = 0f;
            LightImage.color = LightColor;

            yield return new WaitForSeconds(0.1f);

            LightColor = LightImage.color;
            LightColor.a = 0.6f;
            LightImage.color = LightColor;
        }
        yield return new WaitForSeconds(0.1f);
        Color LightColor1 = LightImage.color;
        LightColor1.a = 1f;
        LightImage.color = LightColor1;
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(RepeteThunder());
    }
    IEnumerator RepeteThunder()
    {

        yield return new WaitForSeconds(0.1f);
        Titile.SetActive(true);
        PlayButtonParent.SetActive(true);
        Color TempColor = LightImage.color;
        TempColor.a -= 0.05f;
        LightImage.color = TempColor;
        // Starting from full alpha, the fade takes about 20 steps of 0.05, roughly 2 s, before a
        // copy stops starting another.
        if (TempColor.a > 0f)
        {
            StartCoroutine(RepeteThunder());
        }
       
    }
}
