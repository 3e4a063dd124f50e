using UnityEngine;

/// <summary>
/// Each physics step eases the object tagged Bonnet toward the range angle on X, but only if one
/// was found when this was enabled.
/// </summary>
public class Dummy : MonoBehaviour
{
    public GameObject bonnet;
    public float range;
    private bool temp;
    private void OnEnable()
    {
        bonnet = GameObject.FindWithTag("Bonnet");
        if (bonnet)
        {
            temp = true;
        }
    }

    private void FixedUpdate()
    {

        if (temp)
        {
            bonnet.transform.rotation = Quaternion.Euler(Mathf.Lerp(transform.rotation.x, range, Time.deltaTime), transform.rotation.y, transform.rotation.z);
        }
    }
}
