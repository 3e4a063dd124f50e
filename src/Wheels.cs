/*
 * On level 6, this replaces every material slot of the wheel's renderer with one highlight
 * material, keeping the originals for setOriginalMaterials to restore. It then registers the wheel
 * in the TyreMachine's wheels array at indexNo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wheels : MonoBehaviour {

    public Material[] highLightMats;
	public Material highLightMat;
	public Material[] orignalsMats;
	public MeshRenderer meshRenderer;
	public int indexNo;
	void OnEnable()
	{
				
		if(LevelSelection.leveNum == 6)
        {
			meshRenderer = this.GetComponent<MeshRenderer>();
       highLightMat = Resources.Load<Material>("Materials/Highlight");
       orignalsMats =  meshRenderer.materials;
       highLightMats = new Material[orignalsMats.Length];

       for(int i = 0 ; i < orignalsMats.Length ; i++)
       {
            highLightMats[i] = highLightMat;
       }

       meshRenderer.materials = highLightMats;
            // Registration runs in a coroutine, so it happens after this OnEnable returns rather
            // than during it.
            StartCoroutine(Wait(0));
        }



    }

    IEnumerator Wait(float wait) {
        yield return new WaitForSeconds(wait);
        if(FindObjectOfType<TyreMachine>() && FindObjectOfType<TyreMachine>().wheels.Length != 0)
        {
            // indexNo must lie inside the wheels array, or this line throws.
            FindObjectOfType<TyreMachine>().wheels[indexNo] = this;
        }
        
    }
    public void setOriginalMaterials() {
        meshRenderer.materials = orignalsMats;
    }
}
