using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Main camera: follows the target behind and above it (SmoothFollow, the driving level) or orbits
/// it by the touch axes (Orbit, the factory levels).
/// </summary>
public class VehicleCameraController : MonoBehaviour
{
    public enum Mode { SmoothFollow, Orbit }

    public Transform target;
    public Mode mode = Mode.Orbit;
    public CameraSmoothFollowSettings smoothFollowSettings = new CameraSmoothFollowSettings();
    public CameraOrbitSettings orbitSettings = new CameraOrbitSettings();

    float yaw, pitch, distance;                 // Current orbit.
    float desiredYaw, desiredPitch;             // Orbit the input asks for; orbitSettings.distance is the asked distance.

    void Start()
    {
        // The orbit starts from the camera's placed rotation (pitch as -180..180) at the set distance.
        yaw = desiredYaw = transform.eulerAngles.y;
        pitch = desiredPitch = transform.eulerAngles.x > 180 ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;
        distance = orbitSettings.distance;
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (mode == Mode.SmoothFollow)
        {
            smoothFollow();
        }
        else
        {
            orbit();
        }
    }

    void smoothFollow()
    {
        CameraSmoothFollowSettings s = smoothFollowSettings;
        // Face the target's heading, or the way it moves when it moves faster than 1 unit a second.
        float wantedYaw = target.eulerAngles.y;
        float damping = s.rotationDamping;
        Rigidbody body = target.GetComponent<Rigidbody>();
        if (s.followVelocity && body != null && body.velocity.sqrMagnitude > 1f)
        {
            wantedYaw = Mathf.Atan2(body.velocity.x, body.velocity.z) * Mathf.Rad2Deg;
            damping = s.velocityDamping;
        }
        float currentYaw = Mathf.LerpAngle(transform.eulerAngles.y, wantedYaw, Time.deltaTime * damping);
        float height = Mathf.Lerp(transform.position.y, target.position.y + s.height, Time.deltaTime * s.heightDamping);

        // distance behind the target along that yaw, at the damped height.
        Vector3 position = target.position - Quaternion.Euler(0, currentYaw, 0) * Vector3.forward * s.distance;
        transform.position = new Vector3(position.x, height, position.z);
        // A ratio of 0.5 looks at the target's pivot; lower looks lower.
        transform.LookAt(target.position + Vector3.up * s.height * (s.viewHeightRatio - 0.5f));
    }

    void orbit()
    {
        CameraOrbitSettings s = orbitSettings;
        desiredYaw += CrossPlatformInputManager.GetAxis("Mouse X") * s.horizontalSpeed;
        desiredPitch = Mathf.Clamp(desiredPitch - CrossPlatformInputManager.GetAxis("Mouse Y") * s.verticalSpeed, s.minVerticalAngle, s.maxVerticalAngle);
        s.distance = Mathf.Clamp(s.distance - CrossPlatformInputManager.GetAxis("Mouse ScrollWheel") * s.distanceSpeed, s.minDistance, s.maxDistance);

        // desiredYaw is never wrapped, so a plain Lerp cannot turn the long way round.
        yaw = Mathf.Lerp(yaw, desiredYaw, Time.deltaTime * s.orbitDamping);
        pitch = Mathf.Lerp(pitch, desiredPitch, Time.deltaTime * s.orbitDamping);
        distance = Mathf.Lerp(distance, s.distance, Time.deltaTime * s.distanceDamping);

        transform.position = target.position + Quaternion.Euler(pitch, yaw, 0) * new Vector3(0, 0, -distance);
        transform.LookAt(target);
    }
}
