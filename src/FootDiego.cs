using UnityEngine;

public class FootDiego : MonoBehaviour {

    public AudioClip foot;
    public float footVolume;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void FootPlay()
    {
        // PlayClipAtPoint plays through a temporary AudioSource, so overlapping steps don't cut
        // each other off.
        AudioSource.PlayClipAtPoint(foot, transform.position, footVolume);
    }
}
