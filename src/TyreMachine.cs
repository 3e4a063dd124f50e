/*
 * Drives the tyre-change machine. On enable it shows, in each tyre holder, only the child matching
 * the current vehicle, then starts the Animator two seconds later. firstAnim handles wheel slots 2
 * and 3, and secondAnim handles 0 and 1, each restoring wheel materials and hiding the machine
 * wheels. secondAnimComplete completes the level.
 */
using UnityEngine;

public class TyreMachine : MonoBehaviour
{
    public GameObject[] tyres;
    public Wheels[] wheels;
    public AnimationClip anim1, anim2;
    Animator animator;
    public GameObject[] machineWheels;

    // Use this for initialization
    void Awake ()
    {
        // Replaces any inspector-set array with four null slots, which firstAnim and secondAnim
        // then dereference.
        wheels = new Wheels[4];
    }

    void OnEnable()
    {
        // Recreated on every enable. TyreMachineWheels fills the slots by indexNo one second after
        // it is enabled.
        machineWheels = new GameObject[4];
        animator = GetComponent<Animator>();
        animator.enabled = true;

        for (int i=0;i<tyres.Length;i++)
        {
            tyres[i].SetActive(true);
            for(int j=0;j<tyres[i].transform.childCount;j++)
            {
                // Child index equals vehicle index, so vehicle 2 shows child 2 of every holder.
                if(j==VehicleSelection.currentVehicle)
                {
                    tyres[i].transform.GetChild(j).gameObject.SetActive(true);
                }
                else
                {
                    tyres[i].transform.GetChild(j).gameObject.SetActive(false);
                }
            }
        }

        // Sets the Animator's isAnimate flag after two seconds.
        Invoke("playFirstAnim", 2);
    }
    void playFirstAnim()
    {
        animator.SetBool("isAnimate", true);
    }
    public void firstAnim()
    {
        for(int i=2;i<4;i++)
        {
            wheels[i].setOriginalMaterials();
            machineWheels[i].SetActive(false);
        }
    }
    public void secondAnim()
    {
        for (int i = 0; i < 2; i++)
        {
            wheels[i].setOriginalMaterials();
            machineWheels[i].SetActive(false);
        }
    }
    public void firstAnimComplete()
    {

    }
    public void secondAnimComplete()
    {

        GameManager.instance.levelComplete();


    }
}
