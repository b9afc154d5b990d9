/*
 * On level 0 (PlayerPrefs "cLevel" equal to 0), shows a tutorial hint by typing a skull message,
 * then a "Tap On It!" prompt beside a first arrow. PlayerSuggest then swaps that prompt for a
 * second arrow and typed prompt. The static isWrite flag is true while a sequence is being typed,
 * and PlayerSuggest, reset and reset1 do nothing while it is set. reset clears everything and
 * replays the hint, while reset1 clears everything and cancels a pending start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tUTORIALSCREEN : MonoBehaviour {
    bool isSuggestReady;
    /// <summary>
    /// Static, so one flag is shared by every instance of this component.
    /// </summary>
    public static bool isWrite;
    public GameObject Skull_Arrow,Arrow1,Arrow2;
    public Text SkullText,Text1,Text2;
    private string SkullString= "Please help me to \nfix my skull!";
    private string TapString = "Tap On It!";
	void Start () {
        
        isSuggestReady = true;
	}
	void Update () {
	}

    void OnEnable()
    {
        SkullText.text = " ";
        Text1.text = " ";
        Text2.text = " ";
        // Zero scale hides the arrows until iTween grows them back.
        Skull_Arrow.transform.localScale = new Vector3(0,0,0);
        Arrow1.transform.localScale = new Vector3(0, 0, 0);
        Arrow2.transform.localScale = new Vector3(0, 0, 0);
        if (PlayerPrefs.GetInt("cLevel") == 0)
        {
            Invoke("StartWrite",1.5f);
        }
    }
    void StartWrite()
    {
        isWrite = true;
        // isWrite stays true until the end of Writetextonskull, so taps are ignored while the text
        // is typing.
        iTween.ScaleTo(Skull_Arrow,new Vector3(0.57f,0.57f,0.57f),0.5f);
        StartCoroutine("Writetextonskull");
    }
    IEnumerator Writetextonskull()
    {
        SkullText.text = " ";
        Text1.text = " ";
        Text2.text = " ";
        
        yield return new WaitForSeconds(0.1f);
        // Adds one character every 0.05 s, so the 32-character skull message takes about 1.6 s.
        for (int i = 0; i < SkullString.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            SkullText.text += SkullString[i];
        }
        yield return new WaitForSeconds(1f);
        // The negative x scale mirrors Arrow1 horizontally.
        iTween.ScaleTo(Arrow1, new Vector3(-0.57f, 0.57f, 0.57f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < TapString.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            Text1.text += TapString[i];
        }
        // The skull text and arrow are hidden here, while Arrow1 and Text1 stay visible until
        // PlayerSuggest clears them.
        SkullText.text = " ";
        Skull_Arrow.transform.localScale = new Vector3(0, 0, 0);
        isWrite = false;
    }
    public void PlayerSuggest()
    {
        // isSuggestReady lets the second prompt show only once until reset or reset1 sets it again.
        if (!isWrite&&isSuggestReady&& PlayerPrefs.GetInt("cLevel") == 0)
        {
            isSuggestReady = false;
            StartCoroutine(StartSuggest2());
            Text1.text = " ";
            Arrow1.transform.localScale = new Vector3(0, 0, 0);
        }

    }
    IEnumerator StartSuggest2()
    {
        isWrite = true; 
        yield return new WaitForSeconds(2);
        // The negative y scale flips Arrow2 vertically.
        iTween.ScaleTo(Arrow2, new Vector3(0.57f, -0.57f, 0.57f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < TapString.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            Text2.text += TapString[i];
        }
        isWrite = false;
    }

    public void reset()
    {
        if (!isWrite)
        {
            // This is set before the delayed StartWrite so taps are ignored during the 1.5 s wait; with
            // no hint to replay nothing would clear it.
            isWrite = PlayerPrefs.GetInt("cLevel") == 0;
            Skull_Arrow.transform.localScale = new Vector3(0, 0, 0);
            Arrow1.transform.localScale = new Vector3(0, 0, 0);
            Arrow2.transform.localScale = new Vector3(0, 0, 0);
            SkullText.text = " ";
            Text1.text = " ";
            Text2.text = " ";
            isSuggestReady = true;
            if (PlayerPrefs.GetInt("cLevel") == 0)
            {
                Invoke("StartWrite", 1.5f);
            }
        }
    }

    public void reset1()
    {
        if (!isWrite)
        {
            isSuggestReady = true;
            // Stops a delayed start queued by OnEnable from firing after everything has been
            // hidden.
            CancelInvoke("StartWrite");

            Skull_Arrow.transform.localScale = new Vector3(0, 0, 0);
            Arrow1.transform.localScale = new Vector3(0, 0, 0);
            Arrow2.transform.localScale = new Vector3(0, 0, 0);
            SkullText.text = " ";
            Text1.text = " ";
            Text2.text = " ";
        }
    }
}
