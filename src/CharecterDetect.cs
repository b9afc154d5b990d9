using UnityEngine;

public class CharecterDetect : MonoBehaviour {
    public AudioClip[] ac;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnMouseDown()
    {
        // The int overload excludes the max, so any clip can play; ac must be non-empty.
        SoundMAnagement.instance.OtherClipPlay(ac[Random.Range(0, ac.Length)]);
    }
}
