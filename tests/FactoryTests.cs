/*
 * Plays factory levels 0 to 7 in scene 5, starting each test with Play.Start and advancing time
 * with Host.Frame and Host.Run. The belt moves through the slider in Play.BeltToStop, and arms are
 * steered with the joystick axes in Play.Steer. Pointer and animation events the player or
 * animator would raise are sent with SendMessage. Progress is read from GameManager.instance,
 * whose currentTask and activatingParts.taskNo advance as tasks end. Most tests finish by waiting
 * 5.5 seconds for the results panel. FitMechanicPart and Weld hold the steps several levels share;
 * they only work once the belt has stopped where that machine is active.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The factory levels 0 to 7 in the gameplay scene, played as the player plays them.
/// </summary>
public class FactoryTests
{
    static GameManager Game => GameManager.instance;
    static MachineMovement Machine(string name) => Play.Find(name).GetComponent<MachineMovement>();
    static bool Shown(string name) => Play.Find(name) != null;
    /// <summary>
    /// Looked up on each use, since every Play.Start loads a new scene with its own SoundManager.
    /// </summary>
    static SoundManager Sound => GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();

    // The mechanic walks up, the attach arm picks his part and places it on the highlighted spot.
    static void FitMechanicPart()
    {
        // Runs frames until the mechanic's Character is disabled, which happens once his part is
        // handed over.
        Play.MechanicArrives();
        MachineMovement attach = Machine("AttachArm");
        // The part to grab is the one indexed by the current taskNo. Within 0.25 of it the arm
        // grips, as the attach test shows; within 0.4 of the highlighted spot it places the part.
        Play.Steer(attach, attach.attachPart[Game.activatingParts.taskNo].transform.position, 0.25f);
        Play.Steer(attach, Game.activatingParts.currentPart.transform.position, 0.4f);
    }

    static void Weld(MachineMovement welding, GameObject point)
    {
        // The grip must be within 0.1 of the point before the weld button appears, and the extra
        // frame lets it show.
        Play.Steer(welding, point.transform.position, 0.1f);
        Host.Frame(1f / 60);
        welding.gameObject.SendMessage("doWelding");
        // Holding for 10.2 seconds overfills the bar, which is about half full after 5 seconds, so
        // the weld counts when released.
        Host.Run(10.2f);
        welding.gameObject.SendMessage("PointerUpDoWelding");
    }

    [Fact]
    public void LevelStartsAtItsStopAndCountsDownToTimeUp()
    {
        // Level 5 begins just before stop 8, with the belt at z 0. The plugins flag lets the
        // time-up video below grant its reward.
        Play.Start(5, 5, 0, plugins: true);
        Assert.Equal(0, Play.Find("Belt").transform.position.z);
        Assert.True(Shown("Stop8"));
        Assert.False(Shown("Stop7") || Shown("Stop9"));
        Host.Run(2);
        // Two seconds after the start, the timer reads 04:57.
        Assert.Equal("04:57", Play.Find("Timer").GetComponent<Text>().text);

        // With 1 second left, the timer reads 00:00 after 2 seconds, but the time-up panel only
        // replaces the HUD a second later.
        Game.gamePlayTimer = 1;
        Host.Run(2);
        Assert.Equal("00:00", Play.Find("Timer").GetComponent<Text>().text);
        Assert.False(Shown("TimeUp"));
        Host.Run(1);
        Assert.True(Shown("TimeUp") && !Shown("HUD"));
        // The rewarded video restores the HUD and gives more time, reading 01:59 after one frame.
        Play.Click("WatchVideo");
        Host.Frame(1f / 60);
        Assert.True(Shown("HUD") && !Shown("TimeUp"));
        Assert.Equal("01:59", Play.Find("Timer").GetComponent<Text>().text);
    }

    [Fact]
    public void EachLevelStartsBeforeTheStopOfItsTask()
    {
        // Stop number of each level's task, indexed by level. Level 4, for example, has stop 6:
        // the belt starts at child 5 of Stops, and only Stop6 of Stop0 to Stop10 is shown.
        int[] stopOfLevel = { 1, 2, 3, 4, 6, 8, 9, 10 };
        for (int level = 0; level < stopOfLevel.Length; level++)
        {
            Play.Start(5, level);
            Assert.Equal(Play.Find("Stops").transform.GetChild(stopOfLevel[level] - 1).position, Play.Find("Belt").transform.position);
            for (int i = 0; i < 11; i++)
            {
                Assert.Equal(i == stopOfLevel[level], Shown("Stop" + i));
            }
        }
    }

    [Fact]
    public void FinishedLevelNeverTimesOut()
    {
        Play.Start(5, 2);
        // With 2 seconds left and the level already complete, running 6 seconds must still leave
        // the results shown and no time-up panel.
        Game.gamePlayTimer = 2;
        Game.levelComplete();
        Host.Run(6);
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("TimeUp"));
    }

    [Fact]
    public void SliderDrivesTheBeltWithinTheTrackAndTheStopBuildsTheNextGroup()
    {
        Play.Start(5, 0);
        Slider slider = Play.Find("BeltSlider").GetComponent<Slider>();
        Transform belt = Play.Find("Belt").transform;
        // Slider +1 drives the belt toward negative z: past -8 within a second, with belt sound 2
        // playing. After 30 more seconds it rests at the track end, -76.35.
        slider.value = 1;
        Host.Run(1);
        Assert.True(belt.position.z < -8 && Sound.sound_source[2].isPlaying);
        Host.Run(30);
        Assert.Equal(-76.35f, belt.position.z, 2);
        // Releasing the slider sets it back to 0; the belt then stays where it is and its sound
        // stops.
        belt.gameObject.SendMessage("sliderPointerUp");
        Assert.Equal(0, slider.value);
        Host.Run(1);
        Assert.Equal(-76.35f, belt.position.z, 2);
        Assert.False(Sound.sound_source[2].isPlaying);

        Play.Start(5, 0);
        belt = Play.Find("Belt").transform;
        // From level 0's start, slider -1 runs the belt until it stops near z 0. The slider and
        // Stop1 hide, task 1 begins, and Group1 and Element0 appear.
        Play.BeltToStop(-1);
        Assert.InRange(belt.position.z, -0.2f, 0.2f);
        Assert.False(Shown("BeltSlider") || Shown("Stop1"));
        Assert.Equal(1, Game.currentTask);
        Assert.True(Shown("Group1") && Shown("Element0"));
    }

    [Fact]
    public void MechanicWalksToTheMachineWithTheCameraAndHandsOverHisPart()
    {
        Play.Start(5, 0);
        Play.BeltToStop(-1);
        GameObject mechanic = GameObject.FindWithTag("Mechanic");
        var camera = Camera.main.GetComponent<VehicleCameraController>();
        Assert.Equal(mechanic.transform, camera.target);
        // Right after the stop, the mechanic stands at (0.2, 0, -13) and the camera follows him.
        Assert.True(Vector3.Distance(new Vector3(0.2f, 0, -13), mechanic.transform.position) < 0.001f);
        Play.MechanicArrives();
        // On arrival, within 0.1 of (3.5, 0, 3), he stops walking and the camera goes back to
        // CameraTarget. The attach arm and the joystick become active.
        Assert.True(Vector3.Distance(new Vector3(3.5f, 0, 3), mechanic.transform.position) <= 0.1f);
        Assert.False(mechanic.GetComponent<Animator>().GetBool("isWalk"));
        Assert.Equal("CameraTarget", camera.target.name);
        MachineMovement attach = Machine("AttachArm");
        Assert.True(attach.enabled && Shown("Joystick"));
        // The part the arm must pick is a fixed descendant of the mechanic, found along the child
        // path 0, 0, 0, 1, 0.
        Assert.Equal(mechanic.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject, attach.attachPart[0]);
    }

    [Fact]
    public void AttachArmTurnsWithinItsLimitsPicksThePartAndPlacesIt()
    {
        Play.Start(5, 0);
        Play.BeltToStop(-1);
        Play.MechanicArrives();
        MachineMovement attach = Machine("AttachArm");
        Transform arm = attach.transform.GetChild(0).GetChild(0);
        // Vertical -1 held for 2 seconds tilts the arm to its limit, between 9.6 and 10 degrees,
        // with arm sound 3 playing.
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", -1);
        Host.Run(2);
        Assert.InRange(Play.Tilt(arm), 9.6f, 10);
        Assert.True(Sound.sound_source[3].isPlaying);

        GameObject part = attach.attachPart[0];
        // At 0.32 from the part the arm does not grip; at 0.25 it does. The grip radius lies
        // between the two, and the part is then parented to the grip.
        Play.Steer(attach, part.transform.position, 0.32f);
        Assert.False(attach.isAttached);
        Play.Steer(attach, part.transform.position, 0.25f);
        Assert.True(attach.isAttached);
        Assert.Equal(attach.Parent.transform, part.transform.parent);

        ActivatingParts parts = Game.activatingParts;
        GameObject spot = parts.currentPart;
        Assert.Equal("Highlight", spot.GetComponent<MeshRenderer>().material.name);
        // Within 0.45 of the highlighted spot, the spot turns to the Part material and the held
        // part is destroyed, which Unity's == makes equal to null. The attach arm switches off,
        // taskNo becomes 1 and the welding arm takes over.
        Play.Steer(attach, spot.transform.position, 0.45f);
        Assert.Equal("Part", spot.GetComponent<MeshRenderer>().material.name);
        Assert.True(part == null && !attach.enabled);
        Assert.Equal(1, parts.taskNo);
        Assert.True(Machine("WeldingArm").enabled);
    }

    [Fact]
    public void Level2KeepsTheJoystickWhenTheWaterArmGoesOffAndCompletes()
    {
        Play.Start(5, 2);
        // Level 2's stop lies ahead, so the belt runs with slider +1; the water arm stays off
        // while the attach arm keeps the joystick.
        Play.BeltToStop(1);
        Play.MechanicArrives();
        Assert.True(Machine("AttachArm").enabled && !Machine("WaterArm").enabled && Shown("Joystick"));
        FitMechanicPart();
        Host.Run(5.5f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void WeldingFillsTheBarAtEachWeldPointAndTheSecondCompletesTheLevel()
    {
        Play.Start(5, 0);
        Play.BeltToStop(-1);
        FitMechanicPart();
        MachineMovement welding = Machine("WeldingArm");
        Assert.False(Shown("WeldButton"));
        // The weld button and bar only show once the grip is within 0.1 of the first weld point.
        Play.Steer(welding, welding.weldOne.transform.position, 0.1f);
        Host.Frame(1f / 60);
        Assert.True(Shown("WeldButton") && Shown("WeldBar"));
        welding.gameObject.SendMessage("doWelding");
        Host.Run(5);
        Assert.True(Shown("Flare") && Sound.sound_source[4].isPlaying);
        // After 5 of the 10.2 held seconds, the bar is about half full, with the flare and welding
        // sound 4 on.
        Assert.InRange(welding.weldImageFiller.fillAmount, 0.48f, 0.52f);
        Host.Run(5.2f);
        welding.gameObject.SendMessage("PointerUpDoWelding");
        Assert.Equal(1, welding.weldCount);
        Assert.False(Shown("Flare"));

        // After the second weld, taskNo is 3.
        Weld(welding, welding.weldTwo);
        Assert.Equal(3, Game.activatingParts.taskNo);
        // Pressed once more at the second point: the welds are done, so the task stays.
        welding.gameObject.SendMessage("doWelding");
        Host.Run(1);
        welding.gameObject.SendMessage("PointerUpDoWelding");
        Assert.Equal(3, Game.activatingParts.taskNo);
        Host.Run(5.5f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void WaterArmDipsTheUpperBodyAndSetsItBackOnTheBelt()
    {
        Play.Start(5, 1);
        Play.BeltToStop(-1);
        MachineMovement water = Machine("WaterArm");
        GameObject upper = GameObject.FindWithTag("UpperBody");
        Vector3 seat = upper.transform.position;
        Assert.True(water.enabled && !Shown("Stop3"));
        // Within 0.2 of the upper body, one frame parents it to the water arm's grip; held within
        // 0.3 of the tank for 10.5 seconds, it is washed.
        Play.Steer(water, seat, 0.2f);
        Host.Frame(1f / 60);
        Assert.Equal(water.Parent.transform, upper.transform.parent);
        Play.Steer(water, Play.Find("Tank").transform.position, 0.3f);
        Host.Run(10.5f);
        Assert.True(ActivatingWaterTask.isWashed);
        // Returned to its seat, the body goes back under Vehicle0, Stop3 shows, the belt is
        // re-enabled and the water arm turns off.
        Play.Steer(water, seat, 0.2f);
        Host.Frame(1f / 60);
        Assert.Equal(Play.Find("Vehicle0").transform, upper.transform.parent);
        Assert.True(Shown("Stop3") && Game.conveyerBelt.enabled && !water.enabled);
        Play.BeltToStop(1);
        Assert.Equal(3, Game.currentTask);
    }

    [Fact]
    public void PaintSpraysThePickedColourFadesTheCarAndIsKeptForLaterLevels()
    {
        Play.Start(5, 3);
        Play.BeltToStop(1);
        Assert.True(Shown("PaintPanel"));
        // Picks pure red, then starts the paint arm animation through the button.
        Play.Find("ColorPicker").GetComponent<ColorPicker>().Pick(new Color(1, 0, 0));
        Play.Click("PaintButton");
        Assert.True(Play.Find("PaintArm0").GetComponent<Animation>().isPlaying);
        Host.Run(1);
        ParticleSystem spray = Play.Find("Hose0").GetComponentInChildren<ParticleSystem>();
        Assert.True(spray.isPlaying);
        Assert.Equal(new Color(1, 0, 0), spray.main.startColor);
        Material paint = Play.Find("CarPaint").GetComponent<ObjectColor>().m_material;
        // A second in, green lies between 0.2 and 0.6, so the paint is still moving toward red;
        // after 15 more seconds it is exactly red.
        Assert.InRange(paint.color.g, 0.2f, 0.6f);
        Host.Run(15);
        Assert.Equal(new Color(1, 0, 0), paint.color);
        // Deactivating the paint station hides the panel, and the results follow 5.5 seconds
        // later.
        Play.Find("PaintStation").SendMessage("CarPaintDeactivate");
        Assert.False(Shown("PaintPanel"));
        Host.Run(5.5f);
        Assert.True(Shown("LevelComplete"));

        // Level 4 is loaded straight, without Play.Start, so the stored state stays and the car
        // keeps its red paint.
        LevelSelection.leveNum = 4;
        UnityEngine.SceneManagement.SceneManager.LoadScene(5);
        Host.Frame(1f / 60);
        Color kept = Play.Find("CarPaint").GetComponent<ObjectColor>().m_material.color;
        Assert.True(kept.r == 1 && kept.g == 0 && kept.b == 0);
    }

    [Fact]
    public void DryerFillsItsBarThenRestartsTheBeltToThePointerStop()
    {
        Play.Start(5, 4);
        Play.BeltToStop(-1);
        Host.Frame(1f / 60);
        // After one more frame at the dryer, steam and the dry bar show while Stop7 stays hidden.
        Assert.True(Shown("Steam") && Shown("DryBar") && !Shown("Stop7"));
        Host.Run(10.5f);
        // After 10.5 seconds of drying, both hide, Stop7 shows and the belt runs again up to that
        // stop.
        Assert.False(Shown("DryBar") || Shown("Steam"));
        Assert.True(Shown("Stop7") && Game.conveyerBelt.enabled);
        Play.BeltToStop(1);
        FitMechanicPart();
        Host.Run(5.5f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void CarFrameStaysHighlightedUntilTheFrameIsPlaced()
    {
        Play.Start(5, 5);
        Play.BeltToStop(1);
        // About a second after the stop, the frame piece is highlighted; fitting the mechanic's
        // part turns it to the Part material.
        Host.Run(1.1f);
        MeshRenderer piece = Play.Find("FramePiece0").GetComponent<MeshRenderer>();
        Assert.Equal("Highlight", piece.material.name);
        FitMechanicPart();
        Assert.Equal("Part", piece.material.name);
        Host.Run(5.5f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void TyreMachineFitsTheHighlightedWheelsOnItsAnimationEvents()
    {
        Play.Start(5, 6);
        Play.BeltToStop(1);
        // About 2 seconds after the stop, the tyre machine animates. Each of the four wheels is
        // highlighted and paired with its machine tyre named TyreNVehicle0.
        Host.Run(2.1f);
        var machine = Play.Find("TyreMachine").GetComponent<TyreMachine>();
        Assert.True(machine.GetComponent<Animator>().GetBool("isAnimate"));
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(Play.Find("Wheel" + i), machine.wheels[i].gameObject);
            Assert.Equal("Highlight", machine.wheels[i].meshRenderer.material.name);
            Assert.Equal("Tyre" + i + "Vehicle0", machine.machineWheels[i].name);
        }
        // The animator's events are sent by hand. After the first two, wheel 0 is fitted and the
        // machine's tyres are hidden; the third ends the task.
        machine.gameObject.SendMessage("firstAnim");
        machine.gameObject.SendMessage("secondAnim");
        Assert.Equal("Part", machine.wheels[0].meshRenderer.material.name);
        Assert.False(Shown("Tyre0Vehicle0") || Shown("Tyre3Vehicle0"));
        machine.gameObject.SendMessage("secondAnimComplete");
        Host.Run(5.5f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void LevelCompleteOrbitsTheCarThenSavesProgressOnlyFromTheHighestLevel()
    {
        // Finishing level 7 with 7 stored raises the vehicle's level to 8, and the camera orbits
        // the car. With 9 stored, the value stays 9.
        PlayerPrefsAfterLevel(7, 7, 0, out Vector3 before, out Vector3 after);
        Assert.NotEqual(before, after);
        Assert.Equal(8, PlayerPrefs.GetInt("VehicleNumber0Level"));

        PlayerPrefsAfterLevel(7, 9, 0, out _, out _);
        Assert.Equal(9, PlayerPrefs.GetInt("VehicleNumber0Level"));
    }

    // Plays the last factory level with the vehicle's highest level stored, up to the results.
    static void PlayerPrefsAfterLevel(int level, int highest, int vehicle, out Vector3 before, out Vector3 after)
    {
        Play.Start(5, level, vehicle);
        // Written after Play.Start so that its reset comes first and the level sees this value.
        PlayerPrefs.SetInt("VehicleNumber" + vehicle + "Level", highest);
        Play.BeltToStop(-1);
        FitMechanicPart();
        // Once the part is fitted, the orbit camera replaces the follow camera; its position
        // changes within a second, and the results wait for 5.5 seconds.
        Assert.True(Camera.main.GetComponent<CamRotating>().enabled);
        Assert.False(Camera.main.GetComponent<VehicleCameraController>().enabled);
        before = Camera.main.transform.position;
        Host.Run(1);
        after = Camera.main.transform.position;
        Assert.False(Shown("LevelComplete"));
        Host.Run(4.5f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void SceneProps()
    {
        Play.Start(5, 0);
        Transform stop = Play.Find("AttachArm").transform.GetChild(1);
        // On level 0, the attach arm's stop holds a highlighted marker 0.2 units above it, and the
        // welding props are shown.
        Assert.Equal("Highlight", stop.GetChild(0).GetComponent<MeshRenderer>().material.name);
        Assert.True(Vector3.Distance(stop.position + new Vector3(0, 0.2f, 0), stop.GetChild(0).position) < 0.001f);
        Assert.True(Shown("WeldingProps"));
        Host.Run(5);
        // After 5 seconds, the bonnet's x angle is between 29.5 and 30 degrees.
        Assert.InRange(GameObject.FindWithTag("Bonnet").transform.eulerAngles.x, 29.5f, 30);

        Play.Start(5, 1);
        // On level 1, the welding props are not shown.
        Assert.False(Shown("WeldingProps"));
    }
}
