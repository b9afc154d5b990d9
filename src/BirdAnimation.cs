/*
 * Animates an Image through a sprite array only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class BirdAnimation : MonoBehaviour
{

    public Sprite[] frames;
    public int framesPerSecond = 10;
    bool isStart;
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
    void Update()
    {
        if (isStart)
        {
            // Elapsed time picks the frame: at 10 fps with 4 frames, Time.time 2.35 gives 23 % 4 =
            // 3.
            int index = (int)(Time.time * framesPerSecond) % frames.Length;
            transform.GetComponent<Image>().sprite = frames[index];
        }
    }
}
