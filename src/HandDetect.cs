using UnityEngine;

public class HandDetect : MonoBehaviour
{
    public AudioClip EvilLaugh;
    public AudioClip Scream;
    /// <summary>
    /// Static flags make each reaction fire only once; Start clears them.
    /// </summary>
    public static bool isCall1, isCall2;
    // Use this for initialization
    void Start()
    {
        isCall1 = isCall2 = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Props are matched by exact object name, so renaming one stops its reaction.
        if (coll.collider.gameObject.name == "Dummyscene5" && !isCall1)
        {
            isCall1 = true;
            transform.GetComponent<Animator>().SetTrigger("isDummy");
            SoundMAnagement.instance.OtherClipPlay(EvilLaugh);
        }
        if (coll.collider.gameObject.name == "skull" && !isCall2)
        {
            isCall2 = true;
            transform.GetComponent<Animator>().SetTrigger("isSkull");
            SoundMAnagement.instance.OtherClipPlay(Scream);
        }
    }
}
