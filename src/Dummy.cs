/*
 * Each physics step eases the bonnet-tagged object's X angle toward range and keeps Y and Z.
 * Nothing moves if no such object was found on enable.
 */
using UnityEngine;

public class Dummy : MonoBehaviour
{
    public GameObject bonnet;
    public float range;
    private bool hasBonnet;
    private void OnEnable()
    {
        bonnet = GameObject.FindWithTag("Bonnet");
        if (bonnet)
        {
            hasBonnet = true;
        }
    }

    private void FixedUpdate()
    {

        if (hasBonnet)
        {
            Vector3 angles = bonnet.transform.eulerAngles;
            // LerpAngle goes the shorter way around 360 degrees.
            bonnet.transform.rotation = Quaternion.Euler(Mathf.LerpAngle(angles.x, range, Time.deltaTime), angles.y, angles.z);
        }
    }
}
