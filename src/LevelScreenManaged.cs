/*
 * Sets up a level-select screen each time it is enabled. It copies the saved audio setting onto
 * two sound buttons and the static EventScript.isSound flag, then repaints every level button from
 * the saved index cLevel. Last, it shows one of the two pages in TotalScreen and enables one of
 * the Next and Prev buttons. All state is read from PlayerPrefs, so the screen is rebuilt on every
 * enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScreenManaged : MonoBehaviour
{
    // Use this for initialization
    public static LevelScreenManaged instance;
    /// <summary>
    /// Level buttons, indexed from 0; together with ActiveNumber and CurrentNumber it must hold at
    /// least TotalLevel entries and more than cLevel, since LevelScreenSetup indexes all three
    /// arrays.
    /// </summary>
    public Image[] allLevel;
    /// <summary>
    /// Index 0 is used for levels above cLevel, 1 for the level equal to cLevel and 2 for each
    /// level below it.
    /// </summary>
    public Sprite[] sprites;
    public int TotalLevel;
    public GameObject[] TotalScreen;
    public GameObject SoundOff;
    public GameObject SoundOnParrent;
    public GameObject[] ActiveNumber;
    public GameObject[] CurrentNumber;
    void Start()
    {
        // Assigned in Start, which Unity runs after the first OnEnable, so instance is not yet set
        // while that first enable runs.
        instance = this;
    }
    public void OnEnable()
    {
        // A stored 1 shows SoundOff, hides SoundOnParrent and clears EventScript.isSound; any
        // other value, including 0 for a missing key, does the reverse.
        if (PlayerPrefs.GetInt("AudioStatus") == 1)
        {
            SoundOnParrent.SetActive(false);
            SoundOff.SetActive(true);

            EventScript.isSound = false;
        }
        else
        {
            SoundOnParrent.SetActive(true);
            SoundOff.SetActive(false);
            EventScript.isSound = true;
        }

        LevelScreenSetup();
        // Branch order matters: with cLevel at least 12, a CurrentLevel up to 1 shows page 1, 2 to
        // 16 shows page 0 and above 16 shows page 1, while a cLevel below 12 always shows page 0.
        // For example, cLevel 14 with CurrentLevel 5 takes the second branch.
        if (PlayerPrefs.GetInt("cLevel") >= 12 && PlayerPrefs.GetInt("CurrentLevel") <= 1)
        {
            TotalScreen[1].SetActive(true);
            TotalScreen[0].SetActive(false);
            // GameObject.Find returns only active objects, so Next and Prev must be active here
            // and each must carry both a Button and a Text. The disabled button's text is dimmed
            // to alpha 0.3 and the other button's text is set back to 1.
            GameObject.Find("Next").GetComponent<Button>().interactable = false;
            GameObject.Find("Prev").GetComponent<Button>().interactable = true;
            Color tempa = GameObject.Find("Next").GetComponent<Text>().color;
            tempa.a = 0.3f;
            GameObject.Find("Next").GetComponent<Text>().color = tempa;
            Color tempb = GameObject.Find("Prev").GetComponent<Text>().color;
            tempb.a = 1f;
            GameObject.Find("Prev").GetComponent<Text>().color = tempb;
            Debug.Log("case1");
        }
        else if (PlayerPrefs.GetInt("cLevel") >= 12 && PlayerPrefs.GetInt("CurrentLevel") <= 16)
        {
            TotalScreen[0].SetActive(true);
            TotalScreen[1].SetActive(false);
            GameObject.Find("Next").GetComponent<Button>().interactable = true;
            GameObject.Find("Prev").GetComponent<Button>().interactable = false;
            Color tempa = GameObject.Find("Prev").GetComponent<Text>().color;
            tempa.a = 0.3f;
            GameObject.Find("Prev").GetComponent<Text>().color = tempa;
            Color tempb = GameObject.Find("Next").GetComponent<Text>().color;
            tempb.a = 1f;
            GameObject.Find("Next").GetComponent<Text>().color = tempb;

            Debug.Log("case2");
            Debug.Log(PlayerPrefs.GetInt("CurrentLevel"));
            Debug.Log(PlayerPrefs.GetInt("cLevel"));
        }
        else if (PlayerPrefs.GetInt("cLevel") >= 12 && PlayerPrefs.GetInt("CurrentLevel") > 16)
        {
            TotalScreen[1].SetActive(true);
            TotalScreen[0].SetActive(false);
            GameObject.Find("Next").GetComponent<Button>().interactable = false;
            GameObject.Find("Prev").GetComponent<Button>().interactable = true;
            Color tempa = GameObject.Find("Next").GetComponent<Text>().color;
            tempa.a = 0.3f;
            GameObject.Find("Next").GetComponent<Text>().color = tempa;
            Color tempb = GameObject.Find("Prev").GetComponent<Text>().color;
            tempb.a = 1f;
            GameObject.Find("Prev").GetComponent<Text>().color = tempb;
            Debug.Log("case3");
        }

        else
        {
            TotalScreen[1].SetActive(false);
            TotalScreen[0].SetActive(true);
            GameObject.Find("Next").GetComponent<Button>().interactable = true;
            GameObject.Find("Prev").GetComponent<Button>().interactable = false;
            Color tempa = GameObject.Find("Next").GetComponent<Text>().color;
            tempa.a = 1f;
            GameObject.Find("Next").GetComponent<Text>().color = tempa;
            Color tempb = GameObject.Find("Prev").GetComponent<Text>().color;
            tempb.a = 0.3f;
            GameObject.Find("Prev").GetComponent<Text>().color = tempb;
            Debug.Log("case4");
        }
    }


    private void LevelScreenSetup()
    {
        for (int i = 0; i < TotalLevel; i++)
        {
            allLevel[i].sprite = sprites[0];
            allLevel[i].SetNativeSize();
            allLevel[i].raycastTarget = false;
            ActiveNumber[i].SetActive(false);
            CurrentNumber[i].SetActive(false);
        }
        // Runs from 0 to cLevel inclusive and makes each of those buttons clickable. With cLevel
        // 3, indices 0–2 get sprites[2] and ActiveNumber, index 3 gets sprites[1] and
        // CurrentNumber, and 4 onward keep the reset state from the first loop.
        for (int i = 0; i <= PlayerPrefs.GetInt("cLevel"); i++)
        {
            if (PlayerPrefs.GetInt("cLevel") == i)
            {
                allLevel[i].raycastTarget = true;
                allLevel[i].sprite = sprites[1];
                allLevel[i].SetNativeSize();
                ActiveNumber[i].SetActive(false);
                CurrentNumber[i].SetActive(true);
            }
            else
            {
                allLevel[i].raycastTarget = true;
                allLevel[i].sprite = sprites[2];
                allLevel[i].SetNativeSize();
                ActiveNumber[i].SetActive(true);
                CurrentNumber[i].SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

}
