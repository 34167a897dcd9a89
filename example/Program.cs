// The example host: it plays the engine's part for the game's scripts. It builds the three scenes in
// code, as the engine would load them, loads scene 0 and reads one command a line (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using EVP;

public static class Host
{
    /// <summary>
    /// Start must load the main menu before any command, or Find would search an empty scene. Lines
    /// are run until ReadLine returns null at the end of input, and Guard prints a failing
    /// command's exception and keeps the loop going.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Engine.Guard(() => Execute(line));
    }

    // A fresh start of the game, at its main menu.
    public static void Start()
    {
        // With every saved int cleared, GetInt gives 0 for any key, as on a first run.
        PlayerPrefs.DeleteAll();
        // A pause can leave timeScale at 0. Frame multiplies the frame time by it, so without this
        // reset game time would not move.
        Time.timeScale = 1f;
        // The position in the array is the scene index: 0 main menu, 1 level selection, 2 driving,
        // as both LoadLevel methods look them up.
        Engine.Scenes = new Action[] { MainMenu, LevelSelection, Driving };
        Engine.LoadLevel(0);
    }

    /// <summary>
    /// Searches the current scene in creation order, inactive objects included, so a repeated name
    /// gives the first object made. An unknown name gives null, and "on", "off" and "show" then
    /// throw inside Guard.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public static void Execute(string line)
    {
        // Splitting into at most two parts keeps everything after the first word as one argument,
        // so "StartTyping hi there" passes "hi there".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            // Run rounds seconds / 0.02, so "wait 0.5" runs 25 frames.
            case "wait": Engine.Run(float.Parse(arg)); break;
            case "show": Show(Find(arg)); break;
            case "on": Find(arg).SetActive(true); break;
            case "off": Find(arg).SetActive(false); break;
            // Only x is set, the tilt the game reads in tilt mode; y and z stay 0.
            case "tilt": Input.acceleration = new Vector3(float.Parse(arg), 0, 0); break;
            default: Press(words[0], arg); break;
        }
    }

    // Calls the public method of that name on the behaviour of the current scene that has it, as a
    // button's click would, then runs one frame.
    static void Press(string method, string arg)
    {
        // Giving an argument picks the overload: a line with an argument matches only
        // one-parameter methods, and a bare word matches only parameterless ones.
        int count = arg == null ? 0 : 1;
        // Behaviours on inactive objects are searched too, in creation order, and the first one
        // whose own class declares a matching public method wins. DeclaredOnly keeps inherited
        // methods such as StartCoroutine out of reach.
        var found = Engine.objects.SelectMany(o => o.Components.OfType<MonoBehaviour>())
            .Select(b => (b, m: b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count)))
            .FirstOrDefault(f => f.m != null);
        // When nothing matches, FirstOrDefault returns the default tuple, whose method is null.
        if (found.m == null)
        {
            Console.WriteLine("no such command: " + method);
            return;
        }
        object[] args = count == 0 ? null : new[] { Argument(found.m.GetParameters()[0].ParameterType, arg) };
        // Invoke wraps the script's exception in a TargetInvocationException, and Guard prints the
        // inner message, so the frame below still runs.
        Engine.Guard(() => found.m.Invoke(found.b, args));
        // The frame lets Start, Update and due coroutines react before the next command. A level
        // the handler requested loads at the end of this frame, so "PlayClicked Play" leaves level
        // 1 loaded at once.
        Engine.Frame();
    }

    /// <summary>
    /// A GameObject parameter gets the object of that name from Find, or null if there is none. A
    /// string is passed as typed, and anything else goes through Convert.ChangeType, so
    /// "LevelSelect 1" passes the int 1.
    /// </summary>
    static object Argument(Type type, string arg) =>
        type == typeof(GameObject) ? Find(arg) : type == typeof(string) ? arg : Convert.ChangeType(arg, type);

    static void Show(GameObject o)
    {
        Console.WriteLine($"{o.name}: {(o.activeInHierarchy ? "active" : "inactive")} at {o.transform.position}, turned {o.transform.eulerAngles}, scale {o.transform.localScale}");
        for (int i = 0; i < o.transform.childCount; i++)
            Console.WriteLine($"  child {o.transform.GetChild(i).name}: {(o.transform.GetChild(i).gameObject.activeSelf ? "on" : "off")}");
        foreach (Component c in o.Components.Where(c => !(c is Transform)))
        {
            // Fields and non-indexed properties give their values; methods and indexed properties
            // give the MemberInfo itself, which the next filter drops along with arrays. Only
            // members of the component's own class appear, not inherited ones such as name or tag.
            var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(m => (m.Name, value: m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : m))
                .Where(m => !(m.value is MemberInfo || m.value is Array));
            // Scene objects print by their name, other values by their string form, and a null
            // prints as nothing.
            Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", members.Select(m => $"{m.Name}={(m.value is UnityEngine.Object u ? u.name : m.value)}")));
        }
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects, so it joins the scene being
    /// built. The parent is set before localPosition because the parent setter keeps the world
    /// position; in the other order, x and z would land in world space instead of relative to the
    /// parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(GameObject o) where T : Component, new() => o.AddComponent<T>();

    static Text MakeText(string name) => Add<Text>(Make(name));

    static void MakeButtons(GameObject parent, params string[] names)
    {
        foreach (string name in names)
            Make(name, parent);
    }

    /// <summary>
    /// Each scene makes its own sound manager, since loading a level clears every object. The clips
    /// carry names so the [sound] lines say which one plays, such as "horn".
    /// </summary>
    static SoundManager Sound()
    {
        GameObject o = Make("SoundManager");
        SoundManager s = Add<SoundManager>(o);
        s.source1 = Add<AudioSource>(o);
        s.source2 = Add<AudioSource>(o);
        s.buttonclick = new AudioClip { name = "buttonclick" };
        s.HornSoundclip = new AudioClip { name = "horn" };
        return s;
    }

    static void MainMenu()
    {
        Add<MainMenuScipt>(Make("MainMenu")).sound = Sound();
        MakeButtons(Make("Buttons"), "Play", "MoreApps", "Feedback");
    }

    static void LevelSelection()
    {
        LevelSelectionScript s = Add<LevelSelectionScript>(Make("LevelSelection"));
        s.sound = Sound();
        s.levelsLock = Make("Locks");
        // Lock1 to Lock15 start off under Locks; the tests expect the level selection script to
        // turn on those above the unlocked level.
        for (int i = 1; i <= 15; i++)
            Make("Lock" + i, s.levelsLock, false);
        s.lockDialog = Make("LockDialog", null, false);
        s.loading = Make("Loading", null, false);
        s.loadingbar = Add<Image>(Make("LoadingBar", s.loading));
        // Image clamps fillAmount to 0..1; the tests expect it to rise from 0 to exactly 1 before
        // scene 2 loads.
        s.loadingbar.fillAmount = 0f;
        MakeButtons(Make("Buttons"), "Back", "OK", "LevelButton");
    }

    static void Driving()
    {
        SoundManager sound = Sound();
        Text cash = MakeText("Cash");

        GameControl control = Add<GameControl>(Make("GameControl"));
        control.sound = sound;
        // With gears on, the race button drives according to the gear shown; the tests set this to
        // false to make it always drive forward.
        control.isGear = true;
        // Controls starts hidden. Of its children, GearN is the only gear shown, and Steer stays
        // off until button control is chosen.
        control.generalcontrols = Make("Controls", null, false);
        control.gearNeutral = Make("GearN", control.generalcontrols);
        control.gearDrive = Make("GearD", control.generalcontrols, false);
        control.gearReverse = Make("GearR", control.generalcontrols, false);
        control.steercontrols = Make("Steer", control.generalcontrols, false);
        MakeButtons(control.steercontrols, "Left", "Right");
        MakeButtons(control.generalcontrols, "Race", "Brake", "Horn", "CamSwitch", "Pause");
        control.controldialoge = Make("ControlDialog");
        control.ObjectiveDialoge = Make("Objective", null, false);
        control.pauseDialoge = Make("PauseDialog", null, false);
        MakeButtons(control.pauseDialoge, "Resume", "Restart", "MainMenu");

        // The camera starts 15 behind the origin at height 0. The views lie 20 behind and 20 to
        // either side, and CamBtn steps through them in array order.
        GameObject camera = Make("Camera", null, true, 0, -15);
        SmoothFollow1 follow = Add<SmoothFollow1>(camera);
        follow.cameraSwitchView = new[] { Make("View0", null, true, 0, -20).transform, Make("View1", null, true, 20, 0).transform, Make("View2", null, true, -20, 0).transform };
        Add<CameraController>(camera);

        // Two stands on the road, the signal ahead of both, within the taxi's rays.
        GameObject stands = Make("Stands");
        Make("Stand1", stands);
        Make("Stand2", stands, true, 0, 3);
        GameObject signal = Make("Signal", null, true, 0, 8);
        Make("Red", signal, false);
        Make("Yellow", signal, false);
        Make("Green", signal);
        GameObject stop = Make("Stop", signal);
        stop.tag = "sigstop";
        // A sphere of radius 1 at z 8: a ray from z 0 along +z meets it at 8 - 1 = 7, inside both
        // ray lengths set below.
        Add<Collider>(stop).radius = 1f;

        VehicleManager vehicles = Add<VehicleManager>(Make("Vehicles"));
        vehicles.buspos = stands;
        vehicles.campos = camera.GetComponent<CameraController>();
        vehicles.controls = control;
        // Taxi at z 0 and Taxi2 at z -3 start hidden; the tests expect the saved "vehicle" index,
        // counted in this order, to pick the one shown and tagged Player.
        foreach (var (name, z) in new[] { ("Taxi", 0f), ("Taxi2", -3f) })
        {
            GameObject taxi = Make(name, vehicles.gameObject, false, 0, z);
            Add<VehicleStandardInput>(taxi);
            // Raycast skips a collider whose sphere holds the ray's start, so the taxi's own rays
            // pass through this radius-2 sphere.
            Add<Collider>(taxi).radius = 2f;
            checkSignalForPlayer rays = Add<checkSignalForPlayer>(taxi);
            rays.distance = 20f;
            rays.distance1 = 10f;
            Make("backlights", taxi, false);
            Make(name + "Door", taxi, true, -1.5f).tag = "door";
        }

        LevelManager level = Add<LevelManager>(Make("LevelManager"));
        level.cashtext = cash;
        level.objectivedialoge = control.ObjectiveDialoge;
        level.parkingpos = Make("Parking");
        for (int i = 1; i <= 4; i++)
        {
            // Even spots go to x 10 and odd ones to x -10; spots 1 and 2 sit at z -30 and spots 3
            // and 4 at z 30, so Spot3 is at (-10, 0, 30).
            GameObject spot = Make("Spot" + i, level.parkingpos, false, i % 2 == 0 ? 10 : -10, i > 2 ? 30 : -30);
            // The child order is fixed: 0 arrows, 1 dot, 2 drop point. The tests read the dot's
            // sprite with GetChild(1) and the drop point with GetChild(2).
            GameObject arrows = Make("Arrows" + i, spot);
            Add<ParkingAnimScript>(arrows);
            MakeButtons(arrows, "Arrow" + i + "a", "Arrow" + i + "b", "Arrow" + i + "c");
            Add<SpriteRenderer>(Make("Dot" + i, spot));
            Make("DropPoint" + i, spot, true, 2);
        }

        TimeerScript timer = Add<TimeerScript>(Make("Timer"));
        // The timer gets the Time text's object rather than the Text itself, and the Controls
        // panel as the one to hide.
        timer.time = MakeText("Time").gameObject;
        timer.controls = control.generalcontrols;
        timer.gamecond = Add<GameCompleteScript>(Make("GameComplete"));
        timer.gamecond.levelFailDialoge = Make("FailDialog", null, false);
        MakeButtons(timer.gamecond.levelFailDialoge, "FailRestart", "FailMainMenu");

        // Passengers ahead of the stands, facing back along the road to the taxi's door.
        GameObject dollar = Make("Dollar");
        Add<Animation>(dollar);
        foreach (var (name, z) in new[] { ("Passenger1", 9f), ("Passenger2", 11f) })
        {
            // At x -1.5, in line with each taxi's door, and at z 9 and 11; turning 180 degrees
            // about y points their forward along -z.
            GameObject passenger = Make(name, null, true, -1.5f, z);
            passenger.transform.rotation = Quaternion.Euler(0, 180, 0);
            Add<Animation>(passenger);
            characterMovement walk = Add<characterMovement>(passenger);
            walk.dollar = dollar;
            walk.cashtext = cash;
        }
        // Starts hidden at x 5; the tests turn it on and expect it to walk to the drop point.
        GameObject dropped = Make("DroppedPassenger", null, false, 5, 0);
        Add<Animation>(dropped);
        Add<PassengerDropMovement>(dropped);

        GameObject traffic = Make("TrafficCar", null, true, 4, 20);
        Add<NavMeshAgent>(traffic).speed = 5f;
        Add<checkSignals>(traffic);
        Add<TraficCarManager>(traffic);
        // The tests expect the coin to turn 5 degrees on z each frame.
        Add<RotateCoin>(Make("Coin", null, true, 3, 5)).rotationvalue = 5f;
        TextTyping typing = Add<TextTyping>(Make("Typing"));
        typing.text = Add<Text>(typing.gameObject);
        typing.textSpeed = 0.05f;
    }
}
