using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles frames on an Image while enabled.
/// </summary>
public class bird2 : MonoBehaviour
{
    private bool isStart;

    public Sprite[] frames;
    public int framesPerSecond = 10;

    // Start is called before the first frame update
    void Start()
    {
        

    }
    public void OnEnable()
    {
        isStart = true;
    }
    public void OnDisable()
    {
        isStart = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // At 10 fps with 4 frames, Time.time 1.25 gives 12 % 4 = 0. An empty frames array
            // divides by zero.
            int frame = (int)(Time.time * framesPerSecond) % frames.Length;
            transform.GetComponent<Image>().sprite = frames[frame];


        }


    }
}
