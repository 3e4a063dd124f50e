/*
 * While not yet dipped and within 0.7 units of distObject, this advances a fill bar each frame.
 * When the bar is full, it marks the water task washed and enables the conveyor belt pointer.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterDip : MonoBehaviour
{
    public Image filler;
    public GameObject distObject;
    /// <summary>
    /// Progress from 0 to 1 shown by the fill bar; at 0.1 per second, a wash starting from zero
    /// takes about ten seconds in range.
    /// </summary>
    public float filler_timer;

    public SoundManager sound_manager;
    bool isDipped;

    void OnEnable()
    {
        isDipped = false;
       sound_manager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

    }
    // Update is called once per frame
    void Update()
    {
        if (isDipped == false && Vector3.Distance(this.transform.position, distObject.transform.position) <= 0.7f)
        {
            // The sound request repeats every frame while the object stays in range.
            sound_manager.playSound(5);
            filler.transform.parent.gameObject.SetActive(true);
            filler_timer += 0.1f * Time.deltaTime;
            filler.fillAmount = filler_timer;
            if (filler_timer >= 1)
            {
                ActivatingWaterTask.isWashed = true;
                FindObjectOfType<ActivatingWaterTask>().enablePointerOnConveyerBelt();
                filler.transform.parent.gameObject.SetActive(false);
                // Setting isDipped and disabling the script stop further Update calls, so the wash
                // completes only once.
                isDipped = true;
                this.enabled = false;
            }
        }
    }
}
