/*
 * Shows a drying bar that fills over about ten seconds. When full, it reveals a pointer, starts
 * the conveyor belt and disables itself. Its children are shown and hidden together with the
 * component's enabled state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintDryer : MonoBehaviour
{
    public Image filler;
    public float filler_timer;
    public GameObject pointer;

    private void OnEnable()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    private void OnDisable()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        filler.transform.parent.gameObject.SetActive(true);
        // The bar rises by 0.1 per second, so from 0 it fills in about 10 seconds.
        filler_timer += .1f *Time.deltaTime;
        filler.fillAmount = filler_timer;
        if (this.filler_timer >= 1)
        {
            pointer.SetActive(true);
            filler.transform.parent.gameObject.SetActive(false);
            GameManager.instance.activateConveyerBelt(true);
            // Disabling runs OnDisable, which hides all children. filler_timer is not reset, so
            // re-enabling completes again on the next frame.
            this.enabled = false;
        }
        
    }
}
