using UnityEngine;

/// <summary>
/// It stop the conveyer belt when collide with it.
/// </summary>
public class ConveyerStop : MonoBehaviour
{
    public bool doubleTask;             // If conveyer Stop to do some external task or not.
    public bool isPaint;                // If external task id painting or dryer
    public GameObject paintPanel;       // Painting Panel
    public GameObject steamMachine;     // Steam Machine Object

    bool hasStopped;

    private void OnEnable()
    {
        hasStopped = false;
    }

    //Once the collision is happened it set the position of conveyer belt in the middle so it can snap.
    private void OnTriggerStay(Collider other)
    {
        // Stops only when within 0.2 of the centre, snapping the belt at this station, and only
        // once per enable.
        if (!hasStopped && Vector3.Distance(this.transform.localPosition, other.transform.localPosition) < 0.2f)
        {
            other.GetComponent<ConveyerBelt>().inputThrottle = 0f;
            // Belt stays disabled until the station task re-enables it.
            other.GetComponent<ConveyerBelt>().enabled = false;
            //If station needs exectional task then activate painting panel.
            if (doubleTask)
            {
                //if station is for painting activate panel.
                if (isPaint)
                {
                    // Painting requires a PaintTaskController in the scene.
                    FindObjectOfType<PaintTaskController>().enabled = true;
                    paintPanel.SetActive(true);
                }
                // If station is for dryer then activate dryer.
                else if (steamMachine != null)
                {
                    steamMachine.GetComponent<PaintDryer>().enabled = true;
                }
            }
            else //update vehicle
            {
                // Plain stops advance the task count and rebuild the vehicle.
                GameManager.instance.currentTask += 1;
                GameManager.instance.upGradeVehicle();
            }
            hasStopped = true;
            // Station hides itself so it cannot trigger again.
            this.gameObject.SetActive(false);
        }
    }
}
