/*
 * Eases an item toward full size while its x position lies within 289.5 units of the screen
 * center, and toward 0.7 scale otherwise.
 */
using UnityEngine;

public class MScroller : MonoBehaviour
{
    private float minRange, maxRange, screenCenter;

    private void getScreenCenter()
    {
        // Screen.width / 2 uses integer division, so an odd width such as 1081 gives 540. The
        // range is fixed on enable and not updated afterward.
        screenCenter = Screen.width / 2;
        minRange = screenCenter - 289.5f;
        maxRange = screenCenter + 289.5f;
    }

    private void OnEnable()
    {
        getScreenCenter();
    }
    void Update()
    {
        if (transform.position.x < minRange || transform.position.x > maxRange)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(.7f, .7f, .7f), Time.deltaTime);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime);
        }

    }
}
