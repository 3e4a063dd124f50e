using UnityEngine;

/// <summary>
/// Mutes or unmutes every player vehicle through the flag PlayerVhiclesMute copies each frame.
/// </summary>
public class mVehicleSound : MonoBehaviour
{
    public void isMute(bool val)
    {
        PlayerVhiclesMute.isMute = val;
    }
}
