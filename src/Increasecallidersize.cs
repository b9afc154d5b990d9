using UnityEngine;

public class Increasecallidersize : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Only an object named exactly "ball" triggers this; the sizes are fixed, so repeated
        // exits never grow it further.
        if (collision.gameObject.name == "ball")
        { 
            transform.GetComponent<BoxCollider2D>().size = new Vector2(6.363794f, 8.154341f);
            transform.GetComponent<BoxCollider2D>().offset = new Vector2(1.150656f, 3.96145f);
        }
    }
}
