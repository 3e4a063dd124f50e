using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// It gives movement to conveyer belt with slider.
/// In right direction it is positive and left direction it is negitive.
/// </summary>
public class ConveyerBelt : MonoBehaviour
{
    public float speed;                 // Speed of conveyer belt.
    /// <summary>
    /// -1 to 1 range matches the slider, whose centre 0 means stopped.
    /// </summary>
    [Range(-1, 1)]                      // Because neutral position of slider is 0.
    public float inputThrottle;         // it is a value coming from slider
    public GameObject posContainer;     // It hold containing where conveyer goes between it.
    public Slider slider;               // Refarance Of Slider
    public SoundManager sound_manager;

    private void OnEnable()
    {
        UIManager.instance.activatingConveyerBeltControls(true);                            // Activating conveyer belt movement controls. 
        slider.value = 0;                                                                   // Set sider to 0 at the moment of activation.
        sound_manager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
    }

    private void OnDisable()
    {
        UIManager.instance.activatingConveyerBeltControls(false);
        sound_manager.StopSound(2);
    }

    private void Update()
    {
        // Lerp by deltaTime moves toward a point speed * throttle away, roughly speed * throttle
        // units per second along z.
        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, transform.position.z + (speed * inputThrottle), Time.deltaTime));     // move the conveyer belt.
        // Belt z is clamped to the track ends.
        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Clamp(transform.position.z, -76.35f, 49.70608f));                                            // Clamp the movement between values.
    }

    // Set throttle to slider value
    public void setThrottleInput()
    {
        // Slider value is truncated to a whole number and negated, so the belt moves only at full
        // throttle and opposite to the slider sign.
        inputThrottle = -1 * (int)slider.value;
        if (inputThrottle != 0)
        {
            sound_manager.playSound(2);
        }
        else
        {
            sound_manager.StopSound(2);
        }

    }

    // reset the value
    public void sliderPointerUp()
    {
        // Releasing the slider recentres it; setThrottleInput then sets the throttle to 0.
        slider.value = 0;
    }
}
