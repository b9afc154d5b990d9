using UnityEngine;

public class GetDistance : MonoBehaviour
{

    public GetDistance() {
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static bool CheckDistance(Vector3 Obj1, Vector3 Obj2, float area) {
        float dist = (Obj2 - Obj1).sqrMagnitude;
        // Area is a squared distance, so pass 9 for radius 3; points exactly 3 apart return false.
        if (area > dist) {
            return true;
        }
        return false;
    }
}
