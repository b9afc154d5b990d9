using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Keeps exactly one child panel visible and switches between them by child index.
/// </summary>
public class PanelManger : MonoBehaviour
{


    public static PanelManger instance;
    private int CurrentActiveScreen;
    private int PrevActiveScreeen;

    // Use this for initialization
    void Start()
    {
        instance = this;

        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        transform.GetChild(0).gameObject.SetActive(true);
        CurrentActiveScreen = 0;
    }
    /// <summary>
    /// Hides the shown panel before showing the new one, so passing the current index shows it
    /// again and what the new panel shows on enable outlives the old one's disable.
    /// </summary>
    public void brigin(int ScreenNo)
    {
        transform.GetChild(CurrentActiveScreen).gameObject.SetActive(false);
        transform.GetChild(ScreenNo).gameObject.SetActive(true);
        CurrentActiveScreen = ScreenNo;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
