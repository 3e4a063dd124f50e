/*
 * Caches the sound manager when enabled; when disabled, it hides the flare if one is assigned and
 * stops sound 4.
 */
using UnityEngine;

public class WeldngButton : MonoBehaviour {

	public GameObject flare;
    private SoundManager sound_manager;
	// Use this for initialization
	void OnEnable () {
        sound_manager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
	}
    private void OnDisable()
    {
        if(flare)
        {
            flare.SetActive(false);
        }
        sound_manager.StopSound(4);
    }
}
