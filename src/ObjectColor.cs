/*
 * Applies and stores the car body colour. On enable it uses white for levels below 4; from level 4
 * on it loads the per-vehicle RGB floats. OnSetColor recolours the assigned material, or a
 * per-renderer copy when none is set. OnGetColor reports the current colour to a picker.
 */
using UnityEngine;

public class ObjectColor : MonoBehaviour
{
    #region Variables

    public Material m_material;
    
    #endregion

    #region Standard Unity Methods
    
    #region Accessors and Mutators
    private void OnEnable()
    {
        if (LevelSelection.leveNum < 4)
        {
            m_material.color = Color.white;
        }
        else
        {
            // These are the floats saved by PaintTaskController.SetPlayerColor. PlayerPrefs
            // returns 0 for missing keys, and alpha keeps the Color struct default of 0.
            m_material.color = new Color { r = PlayerPrefs.GetFloat("RColor" + VehicleSelection.currentVehicle), g = PlayerPrefs.GetFloat("GColor" + VehicleSelection.currentVehicle), b = PlayerPrefs.GetFloat("BColor"+ VehicleSelection.currentVehicle) };
        }
    }
    public void OnSetColor(Color color)
    {
        Debug.Log("color");
        //if material is defined the assign it the color 
        if (m_material)
        {
            m_material.color = color;
            // Stores only the colour's hash code as a string, keyed per vehicle, not its
            // components.
            PlayerPrefs.SetString("mColor"+VehicleSelection.currentVehicle, m_material.color.GetHashCode().ToString());
        }
        else //else create one then set the color
        {
            // Copies the shared material so that only this renderer changes. Nothing is saved in
            // this branch.
            Material material = new Material(GetComponent<Renderer>().sharedMaterial);
            material.color = color;
            GetComponent<Renderer>().material = material;
        }
    }
    private void OnGetColor(ColorPicker picker)
    {
        //notify picker with a set color
        if (m_material)
            picker.NotifyColor(m_material.color);
        else
            picker.NotifyColor(GetComponent<Renderer>().material.color);
    }
    #endregion
    #endregion
}
