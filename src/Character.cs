using UnityEngine;

/// <summary>
/// Character move from one machine to another machine. it picks and places the car parts.
/// </summary>
public class Character : MonoBehaviour
{
    /// <summary>
    /// Latches arrival so the machine is triggered once per walk.
    /// </summary>
    bool hasArrived;                                                        // It checks if the character reach once or not. 

    public ActivatingParts activatingParts;                                 // It holds the reference of ActivatingParts script that we that instantiate it.
    Animator animator;                                                      // Character's Animator that control the walk
    public Vector3 destination;                                             // Position where character goes.
    public float speed;                                                     // Speed of the character.
    public int partsNo;                                                     // Index of parts exmp. headlight = 0, bumper = 1, etc....
    public int elementNo;                                                   // Index of any element exp head light one = 0, head light two = 1, etc... 

    public GameObject vehicleContainer;                                     // It holds all the vehicles.
    public GameObject currentVehicle;                                       // It holds the current vehicle that player wants to make.
    public GameObject currBody;                                             // It holds the current body, Actually it is available for level 8.
    public GameObject currentPart;                                          // It holds the current car part.
    
    private void OnEnable()
    {
        animator = GetComponent<Animator>();                                // Get character's animator
        activatingVehicle();                                                // Activate the vehicle that was selected.
        // Body 0 is always shown on the mechanic's carried vehicle.
        activatingBody(0);                                                  // Activate the first body because in higher levels it is may be exist multiple bodies.
        activatePart();
    }

    private void Update()
    {
        // Lerp closes a fraction of the remaining gap each frame, so the walk slows near the
        // target and needs the 0.1 arrival radius.
        transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * speed);     // Move the character
        //If character has reached then play the idle animation.
        if (Vector3.Distance(transform.position , destination) <= 0.1 && hasArrived == false)
        {
            animator.SetBool("isWalk", false);
            // Child taskNo of the carried part is the element handed to the machine.
            activatingParts.activateMachine(currentPart.transform.GetChild(activatingParts.taskNo).gameObject);
            // Camera returns from the mechanic to the shared camera target.
            Camera.main.GetComponent<VehicleCameraController>().target = GameManager.instance.CameraTarget.transform;
            this.enabled = false;
            hasArrived = true;
        }
    }

    //It activate the vehicle that was selected.
    void activatingVehicle()
    {
        // The vehicle container must be the mechanic's last child.
        vehicleContainer = transform.GetChild(transform.childCount - 1).gameObject;
        for (int i = 0; i < vehicleContainer.transform.childCount; i++)
        {
            vehicleContainer.transform.GetChild(i).gameObject.SetActive(i == VehicleSelection.currentVehicle ? true : false);
            if(i == VehicleSelection.currentVehicle)
            {
                currentVehicle = vehicleContainer.transform.GetChild(i).gameObject;
            }
        }
    }

    //It activate the body in current vehicle.
    void activatingBody(int val)
    {
        for (int i = 0; i < currentVehicle.transform.childCount; i++)
        {
            currentVehicle.transform.GetChild(i).gameObject.SetActive(i == val ? true : false);
            if(i == val)
            {
                currBody = currentVehicle.transform.GetChild(i).gameObject;
            }
        }
    }

    //It activate the part and one of element in that part. 
    void activatePart()
    {
        for (int i = 0; i < currBody.transform.childCount; i++)
        {
            if (i == partsNo)
            {
                currBody.transform.GetChild(i).gameObject.SetActive(true);
                currentPart = currBody.transform.GetChild(i).gameObject;
                for (int j = 0; j < currentPart.transform.childCount; j++)
                {
                    // Only the element at elementNo is shown in the carried part.
                    currentPart.transform.GetChild(j).gameObject.SetActive(j == elementNo ? true : false);
                }
            }
            else
            {
                currBody.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
