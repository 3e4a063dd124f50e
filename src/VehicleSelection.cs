/*
 * Vehicle-select screen. The saved Vehicles value is the highest unlocked index, and
 * vehicleContainer children above it show a lock overlay. Choosing an unlocked vehicle stores it
 * in the static currentVehicle and loads the next scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class VehicleSelection : MonoBehaviour {

    public static int currentVehicle;
    public GameObject vehicleContainer;
    GameObject[] vehicles;
    SoundManager sound_manager;
    private void OnEnable()
    {
        vehicles = new GameObject[vehicleContainer.transform.childCount];
        // currentVehicle starts at the highest unlocked index, or 0 when nothing is saved.
        currentVehicle = PlayerPrefs.GetInt("Vehicles");
        unlockVehicles(currentVehicle);
        sound_manager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
    }

    public void selectVehicle(int val)
    {
        // A locked choice is ignored and plays no sound.
        if (val <= PlayerPrefs.GetInt("Vehicles"))
        {
            currentVehicle = val;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            sound_manager.ButtonClickSound();
        }
    }

    public void unlockVehicles(int val)
    {
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i] = vehicleContainer.transform.GetChild(i).gameObject;
            // Example with Vehicles at 1: vehicles 0 and 1 hide their first child, and vehicles 2
            // and up show it.
            vehicles[i].transform.GetChild(0).gameObject.SetActive(i > val);
        }
    }

    public void Back()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
}
