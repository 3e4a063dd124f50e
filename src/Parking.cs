using UnityEngine;

public class Parking : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	void OnTriggerEnter (Collider col)
    {
        if(enabled && col.CompareTag("Player"))
        {
            // Disabled until the last checkpoint (trigger messages reach disabled scripts too).
            // Kinematic stops physics on the car so it stays put. The spot is then hidden so it
            // fires only once.
            GameManager.instance.playerCars[VehicleSelection.currentVehicle].GetComponent<Rigidbody>().isKinematic = true;
            GameManager.instance.levelComplete();
            this.gameObject.SetActive(false);
        }
	}
}
