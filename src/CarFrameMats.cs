/*
 * One second after enabling, and only on level 5, replaces every material slot of this mesh with
 * the highlight material, keeping the original array so setOriginalMaterials can restore it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarFrameMats : MonoBehaviour
{
    public Material[] highLightMats;
    public Material highLightMat;
    public Material[] orignalsMats;
    public MeshRenderer meshRenderer;

    private void OnEnable()
    {
        StartCoroutine(Wait(1));
    }

    IEnumerator Wait(float wait)
    {
        yield return new WaitForSeconds(wait);
        if (LevelSelection.leveNum == 5)
        {
            meshRenderer = GetComponent<MeshRenderer>();
            highLightMat = Resources.Load<Material>("Materials/Highlight");
            orignalsMats = meshRenderer.materials;
            highLightMats = new Material[orignalsMats.Length];

            for (int i = 0; i < orignalsMats.Length; i++)
            {
                highLightMats[i] = highLightMat;
            }
            meshRenderer.materials = highLightMats;
        }
    }

    /// <summary>
    /// Precondition: meshRenderer and orignalsMats are only filled by the level-5 branch of Wait,
    /// after its one-second delay.
    /// </summary>
    public void setOriginalMaterials()
    {
        meshRenderer.materials = orignalsMats;
    }
}
