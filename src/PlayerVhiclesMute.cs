using UnityEngine;

public class PlayerVhiclesMute : MonoBehaviour
{
    public AudioSource audioSource;
    public static bool isMute;
    // Use this for initialization
    void OnEnable ()
    {
        audioSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The static flag is shared by every vehicle. It is copied each frame, so a change applies
        // at once.
        audioSource.mute = isMute;
	}
}
