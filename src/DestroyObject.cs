using UnityEngine;

public class DestroyObject : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Only colliders named exactly Dummyscene5 or skull are deactivated, not destroyed; every
    /// other collision is ignored.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider.gameObject.name == "Dummyscene5")
        {
            coll.collider.gameObject.SetActive(false);
        }
        if (coll.collider.gameObject.name == "skull")
        {
            coll.collider.gameObject.SetActive(false);
        }
    }
}
