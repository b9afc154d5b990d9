/*
 * Runs a 30-second countdown for each level and puts a level's objects back on reset. On enable,
 * TimeProcessM is scheduled after 1 s to start a coroutine chain that lowers time and shows its
 * whole seconds in timetxt, and Active is scheduled after 1.5 s to clear LevelTransaction's
 * isWin2. The chain stops once CheckWinPosition.instance.isFirstTimeCollide becomes true, and it
 * ends the game when the count reaches zero. OnDisable cancels the pending calls, stops the chain
 * and shows 30 again. CallReset schedules ResetLevel1, which moves each LevelObject back onto its
 * LevelObjectRef partner and reapplies rotations and scales chosen by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResetAndTime : MonoBehaviour
{
    public Text timetxt;
    public int CurrentLevel;
    /// <summary>
    /// Seconds left: TimeProcessM and OnDisable set it to 30, and ResetLevel1 sets it to 31.
    /// </summary>
    private float time;
    public static ResetAndTime instance;
    /// <summary>
    /// Set true only when the countdown reaches zero; it is cleared on enable, disable and reset.
    /// </summary>
    public bool isGameOver;
    public AudioClip Doit;
    public AudioClip HelpMe;
    public Image SoundImage;
    public GameObject CharactrScene6;
    public GameObject woodsuppot10;
    public GameObject stonespring;
    public GameObject stoneref1;
    /// <summary>
    /// Paired by index with LevelObject. ResetLevel1 loops over LevelObjectRef.Length, so
    /// LevelObject needs at least as many entries.
    /// </summary>
    public GameObject[] LevelObjectRef;
    public GameObject[] LevelObject;
	// Use this for initialization
	void Start ()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update ()
    {			
	}
    public void OnEnable()
    {
        isGameOver = false;
        SoundMAnagement.instance.CheckSound(SoundImage);
        // Both calls are scheduled by name, so OnDisable's CancelInvoke can drop them if the
        // object is disabled before the delays end.
        Invoke("TimeProcessM",1f);
		Invoke("Active", 1.5f);
        
    }

	public void Active()
	{
		LevelTransaction.instance.isWin2 = false;
		Debug.Log("Active");
	}
    public void OnDisable()
    {
        // The countdown's steps are started by name, so stopping by name ends the running chain, and
        // the pending starts are cancelled so a quick re-enable runs only one.
        CancelInvoke("TimeProcessM");
        CancelInvoke("Active");
        // Shows a full count again before the next enable, until TimeProcessM starts the chain.
        time = 30;
        timetxt.text = time.ToString();
        StopCoroutine("TimeProcess_Coroutine");
        isGameOver = false;
    }

    public void SoundProcess()
    {
        SoundMAnagement.instance.AudioOnOff(SoundImage);
    }
    public void TimeProcessM()
    {
        time = 30;
		SoundMAnagement.instance.OtherClipPlay (Doit);
		// The collide flag is cleared before the chain starts, so the first step does not stop at
		// once.
		CheckWinPosition.instance.isFirstTimeCollide = false;
        StartCoroutine("TimeProcess_Coroutine");
    }
	/// <summary>
	/// Each step waits 0.05 s and subtracts the time it waited, so the count follows real time.
	/// </summary>
	private IEnumerator TimeProcess_Coroutine()
	{
		// The real time between before and after the wait is subtracted, not a fixed 0.05, because
		// a frame can run past the end of the wait.
		float waitStart = Time.time;
		yield return new WaitForSeconds (0.05f);
		time -= Time.time - waitStart;
	
        // The cast truncates, so 29.96 shows 29 and any value below 1, such as 0.98, gives 0 and
        // ends the game. The count therefore ends before time itself reaches zero.
        int temptime = (int)time;
		timetxt.text = temptime.ToString();
		// Once the flag is set, the chain stops with no new step and no game over.
		if (!CheckWinPosition.instance.isFirstTimeCollide) {
			if (temptime > 0) {
				StartCoroutine ("TimeProcess_Coroutine");
			} else {
				isGameOver = true;
                SoundMAnagement.instance.OtherClipPlay(HelpMe);

                // A missing key reads as 0, so the full-screen ad is shown unless this pref holds
                // some other value.
                if (PlayerPrefs.GetInt("isAdsHaunted") == 0)
                {
                    admobdemo.instance.fullscreenads();
                }
                LevelTransaction.instance.RedirectOnGameOver (2);
			}
		}
	}
    public void CallReset()
    {
        Invoke("ResetLevel1", 0.5f);
    }

    public void ResetLevel1()
    {
        CheckWinPosition.instance.isFirstTimeCollide = false;
        isGameOver = false;
        tUTORIALSCREEN.isWrite = false;
        CurrentLevel = PlayerPrefs.GetInt ("CurrentLevel");
        // Sets and shows 31. A countdown chain that is still running goes on from this value, and
        // this method starts no chain itself.
        time = 31;
        timetxt.text = time.ToString();
        HandDetect.isDummyCalled = false;
        HandDetect.isSkullCalled = false;
        // For each pair, the object is made active, moved to its reference position and then given
        // fixed rotations and scales picked by its name. An object whose name matches no case gets
        // only activation and position.
        for (int i = 0; i < LevelObjectRef.Length; i++)
        {
            LevelObject[i].SetActive(true);

            if (LevelObject[i].transform.name == "Supportplayerscene10")
            {
                // Each rotation here is set with a zero-duration RotateTo to the given Euler
                // angles.
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
                LevelObject[i].transform.localScale = new Vector3(0.4335451f, 0.4335451f, 0.4335451f);
            }
            LevelObject[i].transform.position = LevelObjectRef[i].transform.position;
      
            if (LevelObject[i].name == "skull" || LevelObject[i].name == "ball")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
            }
            if (LevelObject[i].name == "SpringBar")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, -83), 0f);
            }
            if (LevelObject[i].name == "Dummy")
            {
                LevelObject[i].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            }
            if (LevelObject[i].name == "SpringBar_scene4")//scene4
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
            }
            // These two collider settings sit inside the loop, so they run once for each object
            // with the same values each time, and not at all when LevelObjectRef is empty.
            CharactrScene6.transform.GetComponent<BoxCollider2D>().size = new Vector2(6.363794f, 0.25f);
            CharactrScene6.transform.GetComponent<BoxCollider2D>().offset = new Vector2(1.150656f, -0.15f);
            ////////level8
            if (LevelObject[i].transform.name == "WoodPlateform1scene8" || LevelObject[i].transform.name == "WoodPlateform2scene8" || LevelObject[i].transform.name == "WoodPlateform3scene8")
            {
                LevelObject[i].transform.localScale = new Vector3(0.28f, 0.28f, 0.28f);
            }

            /////////level11
            if (LevelObject[i].transform.name == "dummy1Scene11" || LevelObject[i].transform.name == "dummy2Scene11" || LevelObject[i].transform.name == "dummy3Scene11")
            {
                LevelObject[i].transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
            }
            if (LevelObject[i].transform.name == "stickscene11")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
            }
            if (LevelObject[i].transform.name == "stickRotatescene11")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, -141), 0f);

            }
            /////////LEVEL 13
            if (LevelObject[i].transform.name == "sticbarscene13")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 98), 0f);
            }
            if (LevelObject[i].transform.name == "stickbar2Scene13")
            {
                // Rotation stays frozen while the bar is turned to 90 degrees, and FreezNone lifts
                // every constraint one second later. skullscene9 and skullScene10, by contrast,
                // stay frozen.
                LevelObject[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 90), 0f);
                StartCoroutine(FreezNone(LevelObject[i]));
            }
            //////////level14
            if (LevelObject[i].transform.name == "springbar14")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, -153), 0f);
            }
            if (LevelObject[i].transform.name == "forcebarscene13")
            {
                LevelObject[i].transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            }

            if (LevelObject[i].transform.name == "WoodPlateform1scene9")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
            }
            if (LevelObject[i].transform.name == "Stone2")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
            }
            if (LevelObject[i].transform.name == "WoodSupport3scene9")
            {
                LevelObject[i].transform.localScale = new Vector3(0.2715076f, 0.2715076f, 0.2715076f);
            }
            if (LevelObject[i].transform.name == "WoodPlateform3scene9")
            {
                LevelObject[i].transform.localScale = new Vector3(0.24f, 0.24f, 0.24f);
            }
            if (LevelObject[i].transform.name == "skullscene9")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
                LevelObject[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            }
            if (LevelObject[i].transform.name == "skullScene10")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
                LevelObject[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            }
            if (LevelObject[i].transform.name == "Boom")
            {
                iTween.RotateTo(LevelObject[i], new Vector3(0.0f, 0.0f, 0.0f), 0f);
            }
            if (LevelObject[i].transform.name == "Hand")
            {
                // Fires the animator's isReturn trigger; the position was already copied above.
                LevelObject[i].GetComponent<Animator>().SetTrigger("isReturn");
            }
            if (LevelObject[i].transform.name == "PlayerSupportScene15")
            {
                LevelObject[i].transform.localScale = new Vector3(1.32f, 1.32f, 1.32f);
            }
            if (LevelObject[i].transform.name == "Scene8Bar")
            {
                LevelObject[i].transform.localScale = new Vector3(0.766f, 0.766f, 0.766f);
            }
            if (LevelObject[i].transform.name == "Dummy_Scene2")
            {
                LevelObject[i].transform.localScale = new Vector3(0.3205727f, 0.3205727f, 0.3205727f);
            }
        }
    }
    /// <summary>
    /// Waits 1 s, then clears all Rigidbody2D constraints on the given object, not only the
    /// rotation freeze.
    /// </summary>
    IEnumerator FreezNone(GameObject o)
    {
        yield return new WaitForSeconds(1f);
        o.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
    }
 }
