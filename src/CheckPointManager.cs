/*
 * Keeps at most one child checkpoint active and switches parking on once the requested index
 * reaches the last child.
 */
using UnityEngine;

public class CheckPointManager : MonoBehaviour
{
    public int currentCheckPoint = 0;
    int totalCheckPoints = 0;
    // Use this for initialization
	void OnEnable ()
    {
        // Index of the last child. For example, 4 children give 3, so activateCheckPoint(3) turns
        // on parking and also shows child 3.
        totalCheckPoints = this.transform.childCount-1;
        activateCheckPoint(0);
	}
    
    public void activateCheckPoint(int val)
    {
        if(val >= totalCheckPoints)
        {
            GameManager.instance.activatingParking(true);
        }
        // Any index outside the child range leaves every checkpoint hidden.
        for(int i=0;i<this.transform.childCount;i++)
        {
            if(i == val)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
