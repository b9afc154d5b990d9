/*
 * Fires an animator trigger and plays a sound the first time this object collides with an object
 * named "Dummyscene5" or "skull". The static flags, shared by every instance and reset in Start,
 * stop repeats on later collisions.
 */
using UnityEngine;

public class HandDetect : MonoBehaviour
{
    public AudioClip EvilLaugh;
    public AudioClip Scream;
    public static bool isDummyCalled, isSkullCalled;
    // Use this for initialization
    void Start()
    {
        isDummyCalled = isSkullCalled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Matching is by exact GameObject name, so a renamed object never triggers.
        if (coll.collider.gameObject.name == "Dummyscene5" && !isDummyCalled)
        {
            isDummyCalled = true;
            transform.GetComponent<Animator>().SetTrigger("isDummy");
            SoundMAnagement.instance.OtherClipPlay(EvilLaugh);
        }
        if (coll.collider.gameObject.name == "skull" && !isSkullCalled)
        {
            isSkullCalled = true;
            transform.GetComponent<Animator>().SetTrigger("isSkull");
            SoundMAnagement.instance.OtherClipPlay(Scream);
        }
    }
}
