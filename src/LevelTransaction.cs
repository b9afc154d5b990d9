/*
 * Moves the player between screens by raising the alpha of the full-screen fadeObject image until
 * it is opaque, switching panels through PanelManger.instance.brigin while the screen is covered,
 * then lowering the alpha again. Most entry points check the shared inProcess flag, and the
 * fade-out coroutines clear it at the end, so only one transition normally runs at a time. Level
 * numbers are kept in the PlayerPrefs key CurrentLevel, and several paths check internet
 * reachability and show panel 21 when offline. In-level transitions freeze the Rigidbody2D bodies
 * in FrezzObject, and FreesAllObject releases them after the level panel is reset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelTransaction : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static LevelTransaction instance;
    public Image fadeObject;
    public int scriptno;
    public int totalLevel;
    /// <summary>
    /// Blocks overlapping transitions: set when one starts and cleared only at the end of
    /// fadeout(int), fadeout() or fadeout1().
    /// </summary>
    public bool inProcess;
    public bool isNetAvil;
    public bool isWin2;
    public GameObject panel;
    /// <summary>
    /// Once set, RedirectOnNextLevel_playarea does nothing; within this class only Start clears it.
    /// </summary>
    public bool isNext;
    public SpriteRenderer LightImage1;
    public GameObject ref_spring;
    public GameObject[] Rows;
    /// <summary>
    /// These bodies are frozen while a transition covers the screen and released by FreesAllObject.
    /// </summary>
    public GameObject[] FrezzObject;
    void Start()
    {
        instance = this;

        inProcess = false;
        isNext = false;
    }
    void OnEnable()
    {
        // Up to level 2 of the cLevel key, the connection counts as available without a check; a
        // missing key reads as 0 and takes that path.
        if (PlayerPrefs.GetInt("cLevel") > 2)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                isNetAvil = true;
            }
            else
            {
                isNetAvil = false;
            }
        }
        else
        {
            isNetAvil = true;
        }
        isWin2 = false;
    }
    public void CheckNet()
    {
    }
    /// <summary>
    /// Restarts the current level. The panel child at ResetAndTime.instance.CurrentLevel is reset
    /// at once, while the fade is still running, and fadeout(int) shows that same panel again.
    /// inProcess is not set here, but fadeout(int) clears it at the end.
    /// </summary>
    public void RedirectOnLevel_ResetTime()
    {
        if (!inProcess)
        {
            isNext = true;
            RowsEffect();
            fadeObject.gameObject.SetActive(true);
            StartCoroutine(fadein(ResetAndTime.instance.CurrentLevel));
            panel.transform.GetChild(ResetAndTime.instance.CurrentLevel).GetComponent<ResetAndTime>().ResetLevel1();
        }

    }
    /// <summary>
    /// Levels 5 to 7 skip the reachability check. Any other level needs a connection; without one,
    /// panel 21 is shown instead and CurrentLevel keeps its old value.
    /// </summary>
    public void RedirectOnLevel(int level)
    {
        if (level >= 5 && level <= 7)
        {
            if (!inProcess)
            {
                inProcess = true;
                fadeObject.gameObject.SetActive(true);
                PlayerPrefs.SetInt("CurrentLevel", level);
                StartCoroutine(fadein(level));
            }
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {

                if (!inProcess)
                {
                    inProcess = true;
                    fadeObject.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("CurrentLevel", level);
                    StartCoroutine(fadein(level));
                }
            }
            else
            {
                if (!inProcess)
                {
                    inProcess = true;
                    fadeObject.gameObject.SetActive(true);
                   StartCoroutine(fadein(21));
                }
            }


        }
    }
    /// <summary>
    /// inProcess is set before the 0.2 s wait, so repeated calls during the wait are ignored.
    /// </summary>
    public void RedirectOnLevel_fromMain(int level)
    {
        if (!inProcess)
        {
            inProcess = true;
            StartCoroutine(WaitforPlayButtonLigth(level));
        }
    }
    IEnumerator WaitforPlayButtonLigth(int level)
    {
        yield return new WaitForSeconds(0.2f);
        fadeObject.gameObject.SetActive(true);
        PlayerPrefs.SetInt("CurrentLevel", level);
        StartCoroutine(fadein(level));

    }
    public void RedirectOnGameOver(int level)
    {
        if (!inProcess)
        {
            inProcess = true;
            fadeObject.gameObject.SetActive(true);
            StartCoroutine(fadein(level));
        }
    }
    /// <summary>
    /// Adds 0.05 alpha per frame, so the overlay goes from transparent to opaque in about 20
    /// frames; the panel switch waits for fadeout(int).
    /// </summary>
    public IEnumerator fadein(int level)
    {
        while (fadeObject.color.a < 1)
        {
            Color temp = fadeObject.color;
            temp.a += 0.05f;

            fadeObject.color = temp;
            yield return new WaitForEndOfFrame();

        }
		StartCoroutine(fadeout(level));
		
    }
    public IEnumerator fadeout(int level)
    {

		// Switches panels while the overlay is fully opaque, before it starts to clear.
		PanelManger.instance.brigin(level);
		
            while (fadeObject.color.a > 0)
            {
                Color temp = fadeObject.color;
                temp.a -= 0.05f;
 
                fadeObject.color = temp;
                yield return new WaitForEndOfFrame();
            }
           
            // One extra frame passes after the overlay is clear before new transitions are
            // accepted.
            yield return new WaitForEndOfFrame();
            inProcess = false;
      

    }
    /// <summary>
    /// Lowers LightImage1 alpha by 0.05 every 0.1 s by restarting itself. From alpha 1 this takes
    /// about 20 steps, roughly 2 s, and it stops once alpha reaches 0 or below.
    /// </summary>
    public IEnumerator LigthOn()
    {
        yield return new WaitForSeconds(0.1f);

        Color color = LightImage1.color;


        color.a -= 0.05f;
        LightImage1.color = color;
        if (color.a > 0)
        {
            StartCoroutine(LigthOn());
        }
    }
	/// <summary>
	/// Clears every constraint on obj's Rigidbody2D, so it can move and rotate freely.
	/// </summary>
	public void FrezzallPosition(GameObject obj)
	{
		obj.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
	}
    /// <summary>
    /// Refused during a transition, while tUTORIALSCREEN.isWrite is set, or when isWin2 is true.
    /// Bodies are frozen first, and fadein() later resets the level and releases them.
    /// </summary>
    public void ResetLevel1_playarea()
    {
        Debug.Log(inProcess + "   inProcess" + tUTORIALSCREEN.isWrite + "   isWrite" + isWin2 + "  isWin"); 
        if (!inProcess && !tUTORIALSCREEN.isWrite && !isWin2)
        {
            inProcess = true;
            for (int a = 0; a < FrezzObject.Length; a++)
            {
                FrezzObject[a].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;
            }
            StartCoroutine(fadein());
        }
    }
    public void RowsEffect()
    {
    }
    public void RedirectOnLevel_playarea()
    {
        if (!inProcess && !tUTORIALSCREEN.isWrite &&  !isWin2)
        {
            
            inProcess = true;
            RowsEffect();
            StartCoroutine(fadein_OnLevel());
            for (int a = 0; a < FrezzObject.Length; a++)
            {
                FrezzObject[a].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;
            }
        }
    }
    /// <summary>
    /// Same as RedirectOnLevel_playarea, except that the win guard is
    /// CheckWinPosition.instance.isFirstTimeCollide instead of isWin2.
    /// </summary>
    public void RedirectOnLevel1_playarea()
    {
        Debug.Log(inProcess + "inProcess" + tUTORIALSCREEN.isWrite + "isWrite" + CheckWinPosition.instance.isFirstTimeCollide + "isFirstTimeCollide");
        if (!inProcess && !tUTORIALSCREEN.isWrite && !CheckWinPosition.instance.isFirstTimeCollide)
        {

            inProcess = true;
            RowsEffect();
            StartCoroutine(fadein_OnLevel());
            for (int a = 0; a < FrezzObject.Length; a++)
            {
                FrezzObject[a].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;
            }
        }
    }
    /// <summary>
    /// Once the overlay is opaque, it releases the bodies and starts the fade-out, then shows panel
    /// 1 and stores 1 as CurrentLevel. This route therefore always leads to level 1.
    /// </summary>
    public IEnumerator fadein_OnLevel()
    {
        while (fadeObject.color.a < 1)
        {
            Color temp = fadeObject.color;
            temp.a += 0.05f;

            fadeObject.color = temp;
            yield return new WaitForEndOfFrame();

        }
        StartCoroutine(FreesAllObject());
        yield return new WaitForEndOfFrame();
        StartCoroutine(fadeout());
        yield return new WaitForEndOfFrame();
        PanelManger.instance.brigin(1);
		PlayerPrefs.SetInt("CurrentLevel",1);
    }
    /// <summary>
    /// Fades at 0.04 per frame, slower than the 0.05 fade-ins, so clearing from opaque takes about
    /// 25 frames.
    /// </summary>
    public IEnumerator fadeout()
    {
        while (fadeObject.color.a > 0)
        {
            Color temp = fadeObject.color;
            temp.a -= 0.04f;

            fadeObject.color = temp;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        inProcess = false;


    }
    /// <summary>
    /// The short waits put the reset and the release on later frames. The reset panel child is
    /// chosen by the stored CurrentLevel, not by ResetAndTime.instance.CurrentLevel.
    /// </summary>
    IEnumerator FreesAllObject()
    {
       

        yield return new WaitForSeconds(0.01f);
        panel.transform.GetChild(PlayerPrefs.GetInt("CurrentLevel")).GetComponent<ResetAndTime>().ResetLevel1();
        yield return new WaitForSeconds(0.01f);
        
        for (int a = 0; a < FrezzObject.Length; a++)
        {
            FrezzObject[a].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
    }
    /// <summary>
    /// Goes to the next level. Above level 6, counted by ResetAndTime.instance.CurrentLevel, a
    /// connection is needed. Offline, panel 21 is shown, and FreesAllObject is started at once
    /// rather than after the screen is covered.
    /// </summary>
    public void RedirectOnNextLevel_playarea()
    {

        if (!inProcess && !isNext)
        {
            isNext = true;
            if (ResetAndTime.instance.CurrentLevel > 6)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (!inProcess)
                    {
                        inProcess = true;
                        StartCoroutine(fadein_OnNextLevel());
                        for (int a = 0; a < FrezzObject.Length; a++)
                        {
                            FrezzObject[a].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;
                        }
                    }
                }
                else
                {
                    if (!inProcess)
                    {
                        inProcess = true;
                        StartCoroutine(fadein(21));
                        for (int a = 0; a < FrezzObject.Length; a++)
                        {
                            FrezzObject[a].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;
                        }
                        StartCoroutine(FreesAllObject());
                    }
                   
                }
          
            }
            else

            if (!inProcess)
            {
                // This else branch handles levels up to 6, which go ahead without a connectivity
                // check.
                inProcess = true;
                StartCoroutine(fadein_OnNextLevel());
                for (int a = 0; a < FrezzObject.Length; a++)
                {
                    FrezzObject[a].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;
                }
            }
        }
    }
    public IEnumerator fadein()
    {
        while (fadeObject.color.a < 1)
        {
            Color temp = fadeObject.color;
            temp.a += 0.05f;

            fadeObject.color = temp;
            yield return new WaitForEndOfFrame();

        }

        StartCoroutine(fadeout());
        StartCoroutine(FreesAllObject());
       
    }
    /// <summary>
    /// Starts the fade-out and the release together, then picks the next panel after 0.2 s. When
    /// ResetAndTime.instance.CurrentLevel is 19, the panel is 20 or 22 at random and nothing is
    /// stored. Otherwise the stored CurrentLevel goes up by one: a stored 4 shows panel 5 and
    /// stores 5.
    /// </summary>
    public IEnumerator fadein_OnNextLevel()
    {
        while (fadeObject.color.a < 1)
        {
            Color temp = fadeObject.color;
            temp.a += 0.05f;

            fadeObject.color = temp;
            yield return new WaitForEndOfFrame();

        }

        StartCoroutine(fadeout());
        StartCoroutine(FreesAllObject());
        yield return new WaitForSeconds(0.2f);
        if (ResetAndTime.instance.CurrentLevel+1== 20)
        {
            // With int arguments Random.Range leaves out 20 and returns 10 to 19. That gives five
            // even and five odd values, an even split between panels 20 and 22.
            if (UnityEngine.Random.Range(10, 20) % 2 == 0)
            {
                PanelManger.instance.brigin(20);
            }
            else
            {
                PanelManger.instance.brigin(22);
            }
        }
        else
        {
            PanelManger.instance.brigin(PlayerPrefs.GetInt("CurrentLevel") + 1);
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
        }
    }
    public void Redirect_onReviewPage_after15Level()
    {
        StartCoroutine(fadein1());
    }
    /// <summary>
    /// Here the inProcess guard is checked inside the coroutine, so a call made during a transition
    /// starts a coroutine that ends at once.
    /// </summary>
    public IEnumerator fadein1()
    {
        if (!inProcess)
        {
            inProcess = true;
            while (fadeObject.color.a < 1)
            {
                Color temp = fadeObject.color;
                temp.a += 0.05f;

                fadeObject.color = temp;
                yield return new WaitForEndOfFrame();

            }
			if (UnityEngine.Random.Range(10,20) % 2 == 0) {
				PanelManger.instance.brigin(20);
			} else {
				PanelManger.instance.brigin(22);
			}
            StartCoroutine(fadeout1());
        }

    }
    /// <summary>
    /// Clears at 0.04 per frame like fadeout(), and frees inProcess one frame after the overlay is
    /// clear.
    /// </summary>
    public IEnumerator fadeout1()
    {
        
            while (fadeObject.color.a > 0)
            {
                Color temp = fadeObject.color;
                temp.a -= 0.04f;

                fadeObject.color = temp;
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();
        inProcess = false;



    }
    /// <summary>
    /// Raises the overlay alpha by 0.05 every 0.1 s by restarting itself, so covering the screen
    /// from transparent takes about 2 s. Once the overlay is opaque, it shows TotalScreen[1] and
    /// hides TotalScreen[0]. It disables Next and enables Prev, setting Next's text to half alpha,
    /// and fadeout() clears inProcess afterwards.
    /// </summary>
    public IEnumerator LigthOff1()
    {
        yield return new WaitForSeconds(0.1f);

        Color color = fadeObject.color;


        color.a += 0.05f;
        fadeObject.color = color;
        if (color.a < 1)
        {
            StartCoroutine(LigthOff1());
        }
        else
        {
             LevelScreenManaged.instance.TotalScreen[1].SetActive(true);
            LevelScreenManaged.instance.TotalScreen[0].SetActive(false);

            // GameObject.Find only returns active objects, so Next and Prev must be active at this
            // point.
            GameObject.Find("Next").GetComponent<Button>().interactable=false;
            GameObject.Find("Prev").GetComponent<Button>().interactable = true;

            Color c1 = GameObject.Find("Next").GetComponent<Text>().color;
            c1.a = 0.5f;
            GameObject.Find("Next").GetComponent<Text>().color=c1;

            Color c2 = GameObject.Find("Prev").GetComponent<Text>().color;
            c2.a = 1f;
            GameObject.Find("Prev").GetComponent<Text>().color = c2;



            yield return new WaitForSeconds(0.05f);
            StartCoroutine(fadeout());
        }
    }
    /// <summary>
    /// Mirror of LigthOff1: it goes back to TotalScreen[0], enables Next, and disables Prev and
    /// halves the alpha of its text.
    /// </summary>
    public IEnumerator LigthOff2()
    {
        yield return new WaitForSeconds(0.1f);

        Color color = fadeObject.color;


        color.a += 0.05f;
        fadeObject.color = color;
        if (color.a < 1)
        {
            StartCoroutine(LigthOff2());
        }
        else
        {
            LevelScreenManaged.instance.TotalScreen[1].SetActive(false);
            LevelScreenManaged.instance.TotalScreen[0].SetActive(true);
            GameObject.Find("Next").GetComponent<Button>().interactable = true;
            GameObject.Find("Prev").GetComponent<Button>().interactable = false;

            Color c1 = GameObject.Find("Next").GetComponent<Text>().color;
            c1.a = 1f;
            GameObject.Find("Next").GetComponent<Text>().color = c1;

            Color c2 = GameObject.Find("Prev").GetComponent<Text>().color;
            c2.a = 0.5f;
            GameObject.Find("Prev").GetComponent<Text>().color = c2;

            yield return new WaitForSeconds(0.05f);
            StartCoroutine(fadeout());
        }
    }
    /// <summary>
    /// Starts LigthOff1, and is ignored while any transition is running.
    /// </summary>
    public void leftButton()
    {
        if(!inProcess)
        {
            inProcess = true;
            StartCoroutine(LigthOff1());
        }
    }
    /// <summary>
    /// Starts LigthOff2, and is ignored while any transition is running.
    /// </summary>
    public void rightButton()
    {
        if (!inProcess)
        {
            inProcess = true;
            StartCoroutine(LigthOff2());
        }
    }



 
}
