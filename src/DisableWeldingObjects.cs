using UnityEngine;

/// <summary>
/// It disable wielding objects for level 1.
/// </summary>
public class DisableWeldingObjects : MonoBehaviour
{
    private void OnEnable()
    {
        // Welding objects stay only on level index 0 and hide themselves on every other level.
        if(LevelSelection.leveNum != 0)
        {
            gameObject.SetActive(false);
        }
    }
}
