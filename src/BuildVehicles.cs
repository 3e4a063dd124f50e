using UnityEngine;

/// <summary>
/// It gets all the car's body and active the one that is selected.
/// </summary>
public class BuildVehicles : MonoBehaviour
{
	private GameObject[] vehicles;                                       // This array holds all the vehicle in the level. 
	public GameObject currentVehicle;                                    // It hold the reference of current vehice.
	public GameObject[] Body;                                            // It holds all the bodies that are in the vehicle.
	public GameObject currentBody;                                       // It holds reference of current body.

	//It get all vehicle and active the one which is selected in previous scene.
	void getAllVehicles()
	{
		// Every child of this object counts as one vehicle, in selection order.
		vehicles = new GameObject[transform.childCount];
		for (int i = 0; i < vehicles.Length; i++)
		{
			vehicles[i] = transform.GetChild(i).gameObject;
		}
		// VehicleSelection.currentVehicle must be a valid child index.
		currentVehicle = vehicles[VehicleSelection.currentVehicle];
		currentVehicle.SetActive(true);
        Body = new GameObject[currentVehicle.transform.childCount];
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i] = currentVehicle.transform.GetChild(i).gameObject;
        }
        // Levels below 5 use body 0, later levels body 1, so vehicles need at least two bodies for
        // those levels.
        activatingBody(LevelSelection.leveNum < 5 ? 0 : 1);
        currentBody = Body[LevelSelection.leveNum < 5 ? 0 : 1];
    }

    private void OnEnable()
    {
        getAllVehicles();
    }

    /// <summary>
    /// Shows only the body at index val and hides the rest.
    /// </summary>
    public void activatingBody(int val)
    {
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i].SetActive(i == val ? true : false);
        }
    }

    /// <summary>
    /// Shows every body at once.
    /// </summary>
    public void activatingBody()
    {
        for (int i = 0; i < Body.Length; i++)
        {
            Body[i].SetActive(true);
        }
    }

    /// <summary>
    /// Parts up to and including val are shown and their ActivatingParts enabled; later parts are
    /// hidden.
    /// </summary>
    public void updateVehicle(int val)
    {
        for (int i = 0; i < currentBody.transform.childCount; i++)
        {
            if (i <= val)
            {
                currentBody.transform.GetChild(i).gameObject.SetActive(true);
                if (currentBody.transform.GetChild(i).GetComponent<ActivatingParts>())
                {
                    currentBody.transform.GetChild(i).GetComponent<ActivatingParts>().enabled = true;
                }
            }
            else
            {
                currentBody.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
