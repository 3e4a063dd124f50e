/*
 * Each time this is enabled, spawns another small highlight capsule as a child, placed at this
 * object's position offset by xPos, yPos and zPos along world axes.
 */
using UnityEngine;

public class PivotShow : MonoBehaviour
{
    public float xPos, yPos, zPos;

    // Use this for initialization
    void OnEnable()
    {
        GameObject gb = GameObject.CreatePrimitive(PrimitiveType.Capsule);
        gb.transform.parent = this.transform;

        gb.transform.position = new Vector3(transform.position.x + xPos, transform.position.y + yPos, transform.position.z + zPos);
        gb.transform.localScale = new Vector3(0.09615421f, 0.1482557f, 0.1482557f);
        gb.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Materials/Highlight");
    }
}
