/*
 * Shows a tutorial hint each time the object is enabled, but only when the saved "cLevel" value
 * equals CurrentNumber. After a 1.5 second delay, it scales the arrow up with iTween and types
 * String1 into the text one character at a time. The isWrite flag is shared with the typing
 * coroutine. Reset and Reset1 clear that flag to stop typing, cancel any pending start, and hide
 * the arrow and text. Reset1 then schedules the hint again under the same level check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialScreen1 : MonoBehaviour
{
    public GameObject Arrow_Scene2;
    public Text Text_scene2;
    public string String1;
    public int CurrentNumber;
    public bool isWrite;
    // Start is called before the first frame update
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnEnable()
    {
        isWrite = true;
        // The text starts as a single space, not an empty string, and typed characters are
        // appended after that space.
        Text_scene2.text = " ";

        // A zero scale hides the arrow until StartWrite grows it.
        Arrow_Scene2.transform.localScale = new Vector3(0, 0, 0);

        if(PlayerPrefs.GetInt("cLevel") == CurrentNumber)
        {
            Invoke("StartWrite", 1.5f);

        }
    }
    void StartWrite()
    {
        iTween.ScaleTo(Arrow_Scene2, new Vector3(0.57f, 0.57f, 0.57f), 0.5f);
        StartCoroutine("Writetextonskull");
    }
    IEnumerator Writetextonskull()
    {
        yield return new WaitForSeconds(0.1f);
        // Resets the flag to true because Reset or Reset1 may have cleared it before this run
        // began.
        isWrite = true;
        for (int i = 0; i < String1.Length; i++)

        {

            // Typing takes 0.1 s plus 0.05 s per character, so a 20-character string finishes
            // after about 1.1 s.
            yield return new WaitForSeconds(0.05f);

            // The flag is checked after every wait, so clearing it stops typing within one step
            // and leaves the text partly written.
            if (isWrite)
            {
                Text_scene2.text += String1[i];
            }
            else
            {
                yield break;
            }

        }
    }

    public void Reset()
    {
        CancelInvoke("StartWrite");
        isWrite = false;
        Arrow_Scene2.transform.localScale = new Vector3(0, 0, 0);
        Text_scene2.text = " ";

    }
    public void Reset1()
    {
        CancelInvoke("StartWrite");
        isWrite = false;
        Arrow_Scene2.transform.localScale = new Vector3(0, 0, 0);
        Text_scene2.text = " ";
        if (PlayerPrefs.GetInt("cLevel") == CurrentNumber)
        {
            Invoke("StartWrite", 1.5f);
            
        }

    }
}
