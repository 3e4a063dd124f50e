/*
 * Orbits this object around the target about the world up axis at 50 degrees per second; on level
 * 8 the target becomes the selected player car.
 */
using UnityEngine;

/// <summary>
/// rotatin camera.
/// </summary>
public class CamRotating : MonoBehaviour
{
    public GameObject target;

    private void OnEnable()
    {
        if(LevelSelection.leveNum == 8)
        {
            target = GameManager.instance.playerCars[VehicleSelection.currentVehicle];
        }
    }

    private void Update()
    {
        transform.RotateAround(target.transform.position, Vector3.up, 50 * Time.deltaTime);
    }
}
