/*
 * Advances the parent's checkpoint counter when the player enters this trigger, then has the
 * parent manager show the checkpoint at the new index.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            this.transform.parent.GetComponent<CheckPointManager>().currentCheckPoint++;
            this.transform.parent.GetComponent<CheckPointManager>().activateCheckPoint(this.transform.parent.GetComponent<CheckPointManager>().currentCheckPoint);
        }
    }
}
