/*
 * Checks the driving level, the camera and the vehicle mute in scene 5. Each test starts fresh
 * through Play.Start with a level and a vehicle. The car is never steered: it is placed on
 * checkpoints or the parking, and frames are advanced with Host. The camera test holds mouse axes
 * through CrossPlatformInputManager, which Play.Start sets back to zero.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// The driving level 8, the camera and the vehicle mute. The car's own driving physics is outside
/// the game's code: the tests place the car as it would drive.
/// </summary>
public class DrivingTests
{
    /// <summary>
    /// GameObject.Find returns only active objects, so a hidden object counts as not shown, the
    /// same as one that is absent.
    /// </summary>
    static bool Shown(string name) => Play.Find(name) != null;

    static void DriveTo(GameObject car, string place)
    {
        // The car is moved onto the named object, and one 1/60 s frame lets the game's scripts see
        // it there.
        car.transform.position = Play.Find(place).transform.position;
        Host.Frame(1f / 60);
    }

    [Fact]
    public void ChosenCarDrivesThroughTheCheckPointsOneByOneToTheParking()
    {
        // Scene 5, level 8, vehicle 1: only Car1 of Car0 to Car3 should be active, with the
        // controls and a smooth-follow camera aimed at it.
        Play.Start(5, 8, 1);
        GameObject car = Play.Find("Car1");
        Assert.False(Shown("Car0") || Shown("Car2") || Shown("Car3"));
        Assert.True(Shown("CarControls"));
        var camera = Camera.main.GetComponent<VehicleCameraController>();
        Assert.Equal(car.transform, camera.target);
        Assert.Equal(VehicleCameraController.Mode.SmoothFollow, camera.mode);

        Vector3 parking = Play.Find("Parking").transform.position;
        // Each pass checks that CheckPoint i is the first active checkpoint, then parks the car.
        // For i from 0 to 3, the parking is disabled, the body stays non-kinematic and the car
        // moves on to CheckPoint i. At i = 4, the parking is enabled, makes the body kinematic and
        // the loop ends with the car parked.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal("CheckPoint" + i, Play.Find("CheckPoints").GetComponentInChildren<CheckPoint>().name);
            // The parking opens only once the last checkpoint shows.
            Assert.Equal(i == 4, Play.Find("Parking").GetComponent<Parking>().enabled);
            car.transform.position = parking;
            Host.Frame(1f / 60);
            Assert.Equal(i == 4, car.GetComponent<Rigidbody>().isKinematic);
            if (i == 4)
            {
                break;
            }
            DriveTo(car, "CheckPoint" + i);
        }
        // After parking, the Parking object is hidden, and 5.5 seconds later the results show with
        // Vehicles stored as 1.
        Assert.False(Shown("Parking"));
        Host.Run(5.5f);
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicles"));
    }

    [Fact]
    public void LastVehicleUnlocksNoMoreAndShowsAllVehiclesBuilt()
    {
        Play.Start(5, 8, 3);
        // Written after Play.Start so the level begins with Vehicles already 3, and finishing must
        // leave it at 3.
        PlayerPrefs.SetInt("Vehicles", 3);
        GameObject car = Play.Find("Car3");
        for (int i = 0; i < 5; i++)
        {
            DriveTo(car, "CheckPoint" + i);
        }
        DriveTo(car, "Parking");
        Host.Run(5.5f);
        Assert.True(Shown("AllVehiclesBuilt") && !Shown("LevelComplete"));
        Assert.Equal(3, PlayerPrefs.GetInt("Vehicles"));
    }

    [Fact]
    public void CameraOrbitsTheFactoryWithinItsLimitsAndFollowsTheCarWhenDriving()
    {
        Play.Start(5, 0);
        Transform camera = Camera.main.transform, target = Play.Find("CameraTarget").transform;
        // Held at -1 for 4 seconds, Mouse Y and scroll push the camera to pitch 80 and 50 units
        // from CameraTarget. At +1 they reach pitch 340, that is -20, and 5 units, while Mouse X
        // orbits it sideways.
        CrossPlatformInputManager.SetAxis("Mouse Y", -1);
        CrossPlatformInputManager.SetAxis("Mouse ScrollWheel", -1);
        Host.Run(4);
        Assert.InRange(camera.eulerAngles.x, 79, 80.01f);
        Assert.InRange(Vector3.Distance(camera.position, target.position), 49, 50.01f);
        CrossPlatformInputManager.SetAxis("Mouse Y", 1);
        CrossPlatformInputManager.SetAxis("Mouse ScrollWheel", 1);
        CrossPlatformInputManager.SetAxis("Mouse X", 1);
        Vector3 before = camera.position;
        Host.Run(4);
        Assert.InRange(camera.eulerAngles.x, 339.99f, 341);
        Assert.InRange(Vector3.Distance(camera.position, target.position), 4.99f, 6);
        Assert.NotEqual(before.x, camera.position.x);

        Play.Start(5, 8, 0);
        camera = Camera.main.transform;
        GameObject car = Play.Find("Car0");
        // The camera trails the car, moved 40 units along z, at about 5 units high and 10 units
        // behind on the ground plane.
        car.transform.position = new Vector3(0, 0, 40);
        Host.Run(5);
        Assert.InRange(camera.position.y, 4.9f, 5.1f);
        Vector3 behind = car.transform.position - camera.position;
        Assert.InRange(new Vector3(behind.x, 0, behind.z).magnitude, 9.9f, 10.1f);
    }

    [Fact]
    public void DisablingVehicleAudioMutesThePlayerCarsOnTheNextFrame()
    {
        Play.Start(5, 8, 2);
        AudioSource audio = Play.Find("Car2").GetComponent<AudioSource>();
        // The mute reaches the car's AudioSource only after a frame, both when set and when
        // cleared.
        GameManager.instance.disableVehicleAudio(true);
        Host.Frame(1f / 60);
        Assert.True(audio.mute);
        GameManager.instance.disableVehicleAudio(false);
        Host.Frame(1f / 60);
        Assert.False(audio.mute);
    }
}
