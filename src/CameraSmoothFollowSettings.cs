using System;
using UnityEngine;

/// <summary>
/// Serializable so these fields show and save as one nested group in the Inspector.
/// </summary>
[Serializable]
public class CameraSmoothFollowSettings
{
    // # NOTE #
    //  - When Rotation Damping is turned up too high the camera jitters back and forward.
    //  - A high rotation damping value make the view jitter relative to the distance it's from the target.

    public float distance = 10.0f;          // How far camera is from the target. (Probably invalid name)
    public float height = 5.0f;             // Height above target
    // How far above bottom of screen the camera look at position is.
    // 0.5 Will have the camera look at the target's pivot point (Editing will be easier but some screen real estate will be taken up).
    // 0.2 Will have the camera look at the characters feet.
    public float viewHeightRatio = 0.5f;
    /// <summary>
    /// The 5 pixel gaps split offsets, damping and velocity into separate groups in the Inspector.
    /// </summary>
    [Space(5)]
    public float heightDamping = 2.0f;      // How fast the camera changes height (Up and Down)
    public float rotationDamping = 3.0f;    // How fast camera reaches the desired rotation
    [Space(5)]
    public bool followVelocity = true;      // Have the camera face into the direction they are going
    public float velocityDamping = 5.0f;    // How fast camera changes from side to side.
}
