using System;
using UnityEngine;

/// <summary>
/// Serializable so these fields show and save as one nested group in the Inspector.
/// </summary>
[Serializable]
public class CameraOrbitSettings
{
    /// <summary>
    /// The default stays inside minDistance and maxDistance, which are 5 and 50.
    /// </summary>
    public float distance = 10.0f;                  // Desired chagne in distance
    /// <summary>
    /// Space adds a 5 pixel gap between groups in the Inspector.
    /// </summary>
    [Space(5)]
    public float horizontalSpeed = 5.0f;            // Horizontal orbit speed 
    public float verticalSpeed = 2.5f;
    public float distanceSpeed = 10.0f;             // Speed which player/owner can change camera distance.
    [Space(5)]
    public float minVerticalAngle = -20.0f;         // Minimum vertical tilt
    public float maxVerticalAngle = 80.0f;          // Maximum vertical tilt
    public float minDistance = 5.0f;                // Minimum distance allowed
    public float maxDistance = 50.0f;               // Maximum distance allowed
    [Space(5)]
    public float orbitDamping = 4.0f;               // How fast camera changes from side to side
    public float distanceDamping = 4.0f;            // How fast camera goes forward and back
}
