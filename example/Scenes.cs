using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's six scenes in code, where Unity would load them from scene files; Register
/// makes them the build list. Buttons are wired as the scenes' inspector would wire them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.buildList = new Action[] { Consent, MainMenu, VehicleSelection, LevelSelection, Loading, Gameplay };
    }

    // 0: the consent screen with its three buttons, and the plugins' start beside it.
    static void Consent()
    {
        UserConsent consent = Make("UserConsent").AddComponent<UserConsent>();
        consent.Policy = StudioPrivacyPolicy.Prism;
        MakeButton("Ok", consent.gameObject, consent.Ok);
        MakeButton("No", consent.gameObject, consent.No);
        MakeButton("PrivacyPolicy", consent.gameObject, consent.PrivacyPolicy);
        Make("PluginsInitialization").AddComponent<PluginsInitialization>();
    }

    // 1: the menu's panels in the order MainMenu reads them: home, settings, exit. A button sends
    // its case name; names are unique among the panels since one panel shows at a time.
    static void MainMenu()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        GameObject home = Make("HomePanel", menu.gameObject);
        GameObject settings = Make("SettingsPanel", menu.gameObject);
        GameObject exit = Make("ExitPanel", menu.gameObject);
        MakeButton("Play", home, () => menu.btnEvents("Play"));
        MakeButton("Settings", home, () => menu.btnEvents("Settings"));
        MakeButton("RateUs", home, () => menu.btnEvents("RateUs"));
        MakeButton("MoreApps", home, () => menu.btnEvents("MoreApps"));
        MakeButton("ExitMain", home, () => menu.btnEvents("ExitMain"));
        MakeButton("SettingsHome", settings, () => menu.btnEvents("Home"));
        MakeButton("Quit", exit, () => menu.btnEvents("Quit"));
        MakeButton("ExitHome", exit, () => menu.btnEvents("Home"));
        MakeSoundManager();
    }

    // 2: four vehicles, each a button whose child 0 is its lock overlay.
    static void VehicleSelection()
    {
        VehicleSelection selection = Make("VehicleSelection").AddComponent<VehicleSelection>();
        selection.vehicleContainer = Make("Vehicles", selection.gameObject);
        for (int i = 0; i < 4; i++)
        {
            int vehicle = i;
            Button button = MakeButton("Vehicle" + i, selection.vehicleContainer, () => selection.selectVehicle(vehicle));
            button.transform.localPosition = new Vector3(-450 + 300 * i, 0, 0);
            Make("Lock" + i, button.gameObject).AddComponent<Image>();
        }
        MakeButton("Back", selection.gameObject, selection.Back);
        MakeSoundManager();
    }

    // 3: nine level items along a horizontal scroll list; the item's sibling index is its level.
    // Levels wires the open, video and play buttons itself.
    static void LevelSelection()
    {
        LevelSelection selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.scrollRect = Make("ScrollView", selection.gameObject).AddComponent<ScrollRect>();
        selection.content = Make("Content", selection.scrollRect.gameObject);
        selection.levelPos = new float[9];
        for (int i = 0; i < 9; i++)
        {
            selection.levelPos[i] = 540 + 400 * i;
            GameObject item = Make("Level" + i, selection.content, selection.levelPos[i]);
            item.AddComponent<Levels>();
            item.AddComponent<MScroller>();
            MakeLevelFrame(i, item);
        }
        MakeButton("Back", selection.gameObject, selection.Back);
        MakeSoundManager();
    }

    // The item's child 0 in the layout Levels reads: 0 a title, 1 and 2 animators (off until
    // opened), 3 the level panel (hidden; its last child the Play button), 4 open, 5 video, 6 lock.
    static void MakeLevelFrame(int i, GameObject item)
    {
        GameObject frame = Make("Frame" + i, item);
        Make("Title" + i, frame).AddComponent<Text>().text = "Level " + (i + 1);
        Make("DoorLeft" + i, frame).AddComponent<Animator>().enabled = false;
        Make("DoorRight" + i, frame).AddComponent<Animator>().enabled = false;
        GameObject panel = Make("Panel" + i, frame);
        Make("Info" + i, panel).AddComponent<Text>();
        Make("Play" + i, panel).AddComponent<Button>();
        panel.SetActive(false);
        Make("Open" + i, frame).AddComponent<Button>();
        Make("Video" + i, frame).AddComponent<Button>();
        Make("Lock" + i, frame).AddComponent<Image>();
    }

    // 4: the splash that loads the next scene.
    static void Loading()
    {
        Make("Loading").AddComponent<Loading>();
    }

    // Where the belt stops, by stop: the attach arm works at z 0, the paint booth at -6, the water
    // arm at 6, the dryer at 12, the tyre machine at -8; stop 8 is 1 short of 0 and its frame sits 1
    // ahead on the car.
    static readonly float[] stopZ = { -6, 0, 6, 0, -6, 6, 12, 0, -1, -8, 0 };

    /// <summary>
    /// Build index 5: one factory for every level (GameManager picks by LevelSelection.leveNum), and
    /// the driving route of level 8.
    /// </summary>
    static void Gameplay()
    {
        var paint = new Material { name = "Paint" };
        var part = new Material { name = "Part" };
        Resources.Add("Materials/Highlight", new Material { name = "Highlight" });
        Resources.Add("Characters/Mechanic3", Mechanic());

        // The HUD and its panels: 0 HUD, 2 level complete, 4 all vehicles built, 6 time up.
        UIManager ui = Make("UIManager").AddComponent<UIManager>();
        string[] panelNames = { "HUD", "Panel1", "LevelComplete", "Panel3", "AllVehiclesBuilt", "Panel5", "TimeUp" };
        ui.panels = new GameObject[panelNames.Length];
        for (int i = 0; i < panelNames.Length; i++)
        {
            ui.panels[i] = Make(panelNames[i], ui.gameObject);
            ui.panels[i].SetActive(i == 0);
        }
        GameObject hud = ui.panels[0];
        ui.timerText = Make("Timer", hud).AddComponent<Text>();
        ui.machineJoyStick = Hidden("Joystick", hud);
        ui.conveyerBeltControls = Hidden("BeltControls", hud);
        ui.carControls = Hidden("CarControls", hud);
        Slider slider = Make("BeltSlider", ui.conveyerBeltControls).AddComponent<Slider>();
        slider.minValue = -1;
        Image weldFill = Bar("WeldBar", hud, "WeldFill");
        Image waterFill = Bar("WaterBar", hud, "WaterFill");
        Image dryFill = Bar("DryBar", hud, "DryFill");
        GameObject weldButton = Hidden("WeldButton", hud);
        weldButton.AddComponent<Button>();
        GameObject paintPanel = Hidden("PaintPanel", ui.gameObject);
        MakeButton("WatchVideo", ui.panels[6], () => GameManager.instance.showRewardedVideo());

        MakeSoundManager();

        // The camera orbits the factory; CamRotating takes over at level complete.
        GameObject cameraTarget = Make("CameraTarget", null, 0, 1, 0);
        GameObject cam = Make("Camera", null, 0, 8, -12);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var follow = cam.AddComponent<VehicleCameraController>();
        follow.target = cameraTarget.transform;
        follow.mode = VehicleCameraController.Mode.Orbit;
        var rotating = cam.AddComponent<CamRotating>();
        rotating.enabled = false;

        // The belt carries the vehicles: BuildVehicles sits on it, so its child i is vehicle i.
        GameObject belt = Make("Belt", null, 0, 0, stopZ[0]);
        belt.tag = "ConveyerBelt";
        var conveyer = belt.AddComponent<ConveyerBelt>();
        conveyer.speed = 3;
        conveyer.slider = slider;
        slider.onValueChanged.AddListener(v => conveyer.setThrottleInput());
        Trigger(belt, 0.5f);
        var build = belt.AddComponent<BuildVehicles>();
        rotating.target = belt;

        // Machines: 0 attach arm, 1 welding arm, 2 water arm, 3 tyre machine.
        GameObject machines = Make("Machines");
        MachineMovement attach = Arm("AttachArm", machines, 3.5f, 0, MachineType.Attachment);
        attach.transform.GetChild(1).gameObject.AddComponent<PivotShow>().yPos = 0.2f;
        MachineMovement welding = Arm("WeldingArm", machines, -3.5f, 0, MachineType.Welding);
        welding.btnWeld = weldButton;
        welding.weldImage = weldFill.transform.parent.gameObject;
        welding.weldImageFiller = weldFill;
        welding.flare = Hidden("Flare", welding.Parent);
        weldButton.AddComponent<WeldngButton>().flare = welding.flare;
        Arm("WaterArm", machines, 3, 6, MachineType.Water);
        Tyres(machines);

        // The tank the water arm dips the upper body in, beside the belt at the water stop.
        var dip = Make("Tank", null, 3, 0.6f, 9).AddComponent<WaterDip>();
        dip.filler = waterFill;
        dip.enabled = false;

        // Eleven stops at the belt's x and y, inactive until GameManager activates one.
        GameObject stops = Make("Stops");
        var stop = new ConveyerStop[stopZ.Length];
        for (int i = 0; i < stopZ.Length; i++)
        {
            stop[i] = Make("Stop" + i, stops, 0, 0, stopZ[i]).AddComponent<ConveyerStop>();
            Trigger(stop[i].gameObject, 0.5f);
            stop[i].gameObject.SetActive(false);
        }
        conveyer.posContainer = stops;

        // Stop 4 paints: the panel with its colour picker and paint button, arms and hoses.
        GameObject station = Make("PaintStation", null, 0, 0, stopZ[4]);
        var painter = station.AddComponent<PaintTaskController>();
        painter.enabled = false;
        painter.CarPaintObj = paintPanel;
        painter.CarPaintButton = MakeButton("PaintButton", paintPanel, painter.CarPaintActivate).gameObject;
        Make("ColorPicker", paintPanel).AddComponent<ColorPicker>().receiver = station;
        painter.PaintAnimatedArms = new Animation[2];
        painter.hose = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            painter.PaintAnimatedArms[i] = Make("PaintArm" + i, station, i == 0 ? -2 : 2, 1, 0).AddComponent<Animation>();
            painter.PaintAnimatedArms[i].enabled = false;
            painter.hose[i] = Make("Hose" + i, painter.PaintAnimatedArms[i].gameObject);
            painter.hose[i].AddComponent<UnityStandardAssets.Effects.Hose>();
            Make("Spray", painter.hose[i]).AddComponent<ParticleSystem>();
        }
        var color = Make("CarPaint").AddComponent<ObjectColor>();
        color.m_material = paint;
        stop[4].doubleTask = stop[4].isPaint = true;
        stop[4].paintPanel = paintPanel;

        // Stop 6 dries; the dryer's pointer is stop 7.
        GameObject dryer = Make("Dryer", null, 0, 0, stopZ[6]);
        Hidden("Steam", dryer);
        var drying = dryer.AddComponent<PaintDryer>();
        drying.enabled = false;
        drying.filler = dryFill;
        drying.pointer = stop[7].gameObject;
        stop[6].doubleTask = true;
        stop[6].steamMachine = dryer;

        // Four vehicles on the belt, each with body 0 (levels 0 to 4) and body 1 (5 to 7).
        for (int v = 0; v < 4; v++)
        {
            GameObject vehicle = Hidden("Vehicle" + v, belt);
            for (int b = 0; b < 2; b++)
            {
                Body(vehicle, b, paint, part, dip, stop[3].gameObject);
            }
        }

        GameObject props = Make("WeldingProps", null, -5, 0, 2);
        props.AddComponent<DisableWeldingObjects>();
        Make("Dummy").AddComponent<Dummy>().range = 30;

        // The driving route of level 8: the player cars, checkpoints and the parking.
        var cars = new GameObject[4];
        for (int v = 0; v < 4; v++)
        {
            cars[v] = Hidden("Car" + v, null, 30, 0, -25);
            cars[v].tag = "Player";
            cars[v].AddComponent<Rigidbody>();
            cars[v].AddComponent<Collider>().radius = 1;
            cars[v].AddComponent<AudioSource>();
            cars[v].AddComponent<PlayerVhiclesMute>();
        }
        GameObject route = Make("CheckPoints");
        float[,] checkPoints = { { 30, -10 }, { 30, 10 }, { 10, 30 }, { -10, 30 }, { -30, 30 } };
        for (int i = 0; i < checkPoints.GetLength(0); i++)
        {
            Trigger(Make("CheckPoint" + i, route, checkPoints[i, 0], 0, checkPoints[i, 1]), 2).gameObject.AddComponent<CheckPoint>();
        }
        route.AddComponent<CheckPointManager>();
        GameObject parking = Make("Parking", null, -30, 0, 10);
        Trigger(parking, 2);

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.buildVehicles = build;
        game.conveyerBelt = conveyer;
        game.conveyerBeltPosContainer = stops;
        game.machineContainer = machines;
        game.CameraTarget = cameraTarget;
        game.levelTimer = new float[] { 300, 300, 300, 300, 300, 300, 300, 300, 300 };
        game.playerCars = cars;
        game.parking = parking.AddComponent<Parking>();
        game.m_vehicleSound = Make("VehicleSound").AddComponent<mVehicleSound>();
    }

    static GameObject Hidden(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Make(name, parent, x, y, z);
        go.SetActive(false);
        return go;
    }

    // A hidden bar whose child is its filling image.
    static Image Bar(string name, GameObject parent, string fill)
    {
        return Make(fill, Hidden(name, parent)).AddComponent<Image>();
    }

    static Collider Trigger(GameObject go, float radius)
    {
        Collider collider = go.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.radius = radius;
        return collider;
    }

    // An arm: child 0 the base turning about y, its child 0 the arm tilting about z, with the grip
    // 3 along it; child 1 where the mechanic stops, 3 from the base once he steps back 1.
    static MachineMovement Arm(string name, GameObject machines, float x, float z, MachineType type)
    {
        GameObject machine = Make(name, machines, x, 0, z);
        GameObject arm = Make("Arm", Make("Base", machine), 0, 1, 0);
        Make("Stop", machine, 0, 0, 4);
        var movement = machine.AddComponent<MachineMovement>();
        movement.machineType = type;
        movement.Parent = Make(name + "Grip", arm, 3, 0, 0);
        movement.enabled = false;
        return movement;
    }

    // The tyre machine: four tyres, each with one child a vehicle carrying TyreMachineWheels.
    static void Tyres(GameObject machines)
    {
        GameObject machine = Make("TyreMachine", machines, 4, 0, stopZ[9]);
        machine.AddComponent<Animator>();
        Make("Stop", machine, 0, 0, 4);
        var tyreMachine = machine.AddComponent<TyreMachine>();
        tyreMachine.enabled = false;
        tyreMachine.tyres = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            tyreMachine.tyres[i] = Hidden("Tyre" + i, machine, -1.5f, 0.5f, i < 2 ? -1 : 1);
            for (int v = 0; v < 4; v++)
            {
                Make("Tyre" + i + "Vehicle" + v, tyreMachine.tyres[i]).AddComponent<TyreMachineWheels>().indexNo = i;
            }
        }
    }

    // A body's child g is part group g, built in level g - 1 (see design); groups stay hidden until
    // BuildVehicles.updateVehicle shows them.
    static void Body(GameObject vehicle, int b, Material paint, Material part, WaterDip dip, GameObject stop3)
    {
        GameObject body = Make("Body" + b, vehicle);
        body.SetActive(false);
        for (int g = 0; g < 9; g++)
        {
            GameObject group = Make("Group" + g, body);
            group.SetActive(g == 0);
            if (g == 0)
            {
                group.AddComponent<MeshRenderer>().material = paint;
                Make("Bonnet", group, 0, 0.8f, 1.2f).tag = "Bonnet";
                if (b == 0)
                {
                    Make("UpperBody", group, 0, 1.33f, 0).tag = "UpperBody";
                }
                continue;
            }
            if (b == 0 && g == 1)
            {
                Parts(group, part, new[] { 0, 1, 1 }, new[] { true, false, false }, 0.5f, 1, 0, -0.5f, 1, 0.5f, -0.5f, 1, -0.5f);
            }
            else if (b == 0 && g == 2)
            {
                var water = Parts(group, part, new[] { 2 }, new[] { false }, 0, 1.33f, 0).AddComponent<ActivatingWaterTask>();
                water.machineNo = 2;
                water.waterDip = dip;
                water.nextStation = stop3;
            }
            else if ((b == 0 && (g == 3 || g == 5)) || (b == 1 && g == 8))
            {
                Parts(group, part, new[] { 0 }, new[] { true }, 0.5f, 1, 0);
            }
            else if (b == 1 && g == 6)
            {
                GameObject frame = Parts(group, part, new[] { 0 }, new[] { true }, 0.5f, 1, 1);
                for (int i = 0; i < 2; i++)
                {
                    Make("FramePiece" + i, frame, 0, 0, i == 0 ? -1 : 1).AddComponent<MeshRenderer>().material = part;
                    frame.transform.GetChild(i).gameObject.AddComponent<CarFrameMats>();
                }
            }
            else if (b == 1 && g == 7)
            {
                GameObject wheels = Parts(group, part, new[] { 3 }, new[] { false }, 0, 0, 0);
                for (int i = 0; i < 4; i++)
                {
                    GameObject wheel = Make("Wheel" + i, wheels, i % 2 == 0 ? -1 : 1, 0.4f, i < 2 ? -1.2f : 1.2f);
                    wheel.AddComponent<MeshRenderer>().material = part;
                    wheel.AddComponent<Wheels>().indexNo = i;
                }
            }
        }
    }

    // A part group with ActivatingParts: one hidden element a task, at the given x, y, z triples,
    // each with a MeshRenderer and WantCharacter. Returns element 0.
    static GameObject Parts(GameObject group, Material part, int[] machineNo, bool[] mechanic, params float[] at)
    {
        for (int t = 0; t < machineNo.Length; t++)
        {
            GameObject element = Hidden("Element" + t, group, at[3 * t], at[3 * t + 1], at[3 * t + 2]);
            element.AddComponent<MeshRenderer>().material = part;
            element.AddComponent<WantCharacter>().isCharacter = mechanic[t];
        }
        var parts = group.AddComponent<ActivatingParts>();
        parts.machineNo = machineNo;
        parts.enabled = false;
        return group.transform.GetChild(0).gameObject;
    }

    // The mechanic prefab: his last child holds, for each vehicle, body 0 with at group g, element 0
    // the part he carries, 1 above his feet.
    static GameObject Mechanic()
    {
        GameObject mechanic = Make("Mechanic3");
        mechanic.tag = "Mechanic";
        mechanic.AddComponent<Animator>().SetBool("isWalk", true);
        mechanic.AddComponent<Character>().speed = 1;
        GameObject vehicles = Make("Vehicles", mechanic);
        for (int v = 0; v < 4; v++)
        {
            GameObject body = Make("Body0", Make("Vehicle" + v, vehicles));
            for (int g = 0; g < 9; g++)
            {
                Make("Element0", Make("Group" + g, body), 0, 1, 0).tag = g == 6 ? "CarFrame" : "Untagged";
            }
        }
        return mechanic;
    }

    // An object under parent at a local position.
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // The scene's SoundManager, tagged SoundManager, with one AudioSource a sound.
    static void MakeSoundManager()
    {
        SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.tag = "SoundManager";
        sound.sound_source = new AudioSource[10];
        for (int i = 0; i < sound.sound_source.Length; i++)
        {
            sound.sound_source[i] = Make("Sound" + i, sound.gameObject).AddComponent<AudioSource>();
        }
    }
}
