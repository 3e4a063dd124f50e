using UnityEngine;

/// <summary>
/// Plays the game's sounds, one AudioSource a sound: 0 click, 2 belt, 3 arm motor, 4 welding,
/// 5 water, 8 part fitted, 9 paint.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource[] sound_source;

    // Starts sound i unless it is already playing, so a call every frame keeps one sound going.
    public void playSound(int i)
    {
        if (!sound_source[i].isPlaying)
        {
            sound_source[i].Play();
        }
    }

    public void StopSound(int i)
    {
        sound_source[i].Stop();
    }

    // The click restarts on every press.
    public void ButtonClickSound()
    {
        sound_source[0].Play();
    }
}
