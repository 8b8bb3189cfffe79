// The host's part of the game, as the engine and the game's scene would do it: the scene built in code,
// the frame loop, and the player's input as typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds every object of the game in creation order and drives them the way the engine would. Frame
/// runs one frame of scripts, Do turns one typed line into input plus a frame, and Print reports
/// the state. The objects, the held object and the set of started scripts persist between calls, so
/// each line acts on whatever earlier lines left behind.
/// </summary>
public class Scene
{
    /// <summary>
    /// The length of one FixedUpdate. Step, the length of a frame, may differ, and Frame runs as
    /// many fixed steps as fit into the frames so far.
    /// </summary>
    public const float FixedStep = 0.02f;
    public float Step = 0.02f;
    /// <summary>
    /// Time carried over between frames that has not yet been spent on fixed steps. It can end
    /// slightly below zero after a step.
    /// </summary>
    float fixedTime;
    public List<GameObject> objects = new List<GameObject>();
    public bool quit;
    /// <summary>
    /// The object last pressed and not yet released. It gets OnMouseDrag every frame.
    /// </summary>
    GameObject held;
    /// <summary>
    /// Scripts that have had Start. A script gets it once, on the first frame it is found enabled
    /// on an active object.
    /// </summary>
    HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    Dictionary<string, Action> buttons;
    /// <summary>
    /// Objects whose shown state Print reports. Each name must exist in objects, since Print reads
    /// activeSelf straight from Find's result.
    /// </summary>
    string[] views = { "WinPanel", "DefeatPanel", "OfficeCanvas", "CamerasCanvas", "TabletCanvas2", "TabletCanvas3", "Tablet2D1", "Tablet2D2", "Tablet2D3", "Spotlight" };

    public Scene()
    {
        // The collider list and the mouse position are static and outlive a Scene. Clearing them
        // keeps a newly built scene, as each test builds one, from raycasting against an older
        // scene's colliders or using its mouse.
        Physics.colliders.Clear();
        Input.mousePosition = default;
        // Application.Quit raises this event, and quit then ends Program's input loop.
        Application.quitting += () => quit = true;

        var ambient = New("Ambient").AddComponent<AudioSource>();
        var fan = New("Fan").AddComponent<AudioSource>();
        var radio = New("Radio").AddComponent<AudioSource>();
        radio.gameObject.AddComponent<EbaloOff>();
        ambient.Play();
        fan.Play();
        radio.Play();
        New("EasterEgg").AddComponent<AudioSource>().gameObject.AddComponent<EasterEgg>();

        // One Text serves both as the defeat panel and as the killer's name. The clock, both
        // creatures and restart all get this same object, and Print shows its text.
        var killer = New("DefeatPanel", false).AddComponent<Text>();
        var clock = New("Clock").AddComponent<TimeCounter>();
        // With 180 here, the tests see the clock text read 5 after five seconds and the win appear
        // after 181 seconds.
        clock.timeToWinRoundStatic = 180;
        clock.DeepDarkPannel = New("WinPanel", false);
        clock.DeepDarkPannelDefeat = killer.gameObject;
        clock.WinSound = New("WinSound").AddComponent<AudioSource>();
        clock.SoundToStop1 = ambient;
        clock.SoundToStop2 = fan;
        var clockText = clock.gameObject.AddComponent<TimeCum>();
        clockText.Time = clock;
        clockText.Ttext = clock.gameObject.AddComponent<Text>();
        clock.gameObject.AddComponent<keytest>();

        // The door stands at (2, 1, 4), which is also Dimas's last waypoint, read from its
        // position below.
        var door = New("Door", true, 2, 1, 4).AddComponent<door>();
        door.animator = door.gameObject.AddComponent<Animator>();
        door.gameObject.AddComponent<AudioSource>();
        var generator = New("Generator").AddComponent<generator>();
        generator.slider = generator.gameObject.AddComponent<Slider>();
        // The chained assignment sets timetoloose to 60 first, then maxValue. The slider clamps
        // value to minValue..maxValue, so maxValue must be set before a value of 60 can stick.
        generator.slider.maxValue = generator.timetoloose = 60;
        generator.door = door;

        var camera = New("Camera", true, 0, 1.5f, 0).AddComponent<cumera>();
        Camera.main = camera.gameObject.AddComponent<Camera>();
        camera.animator = camera.gameObject.AddComponent<Animator>();
        // Setting the IsUp bool on this animator enters or leaves this behaviour, and only when
        // the bool actually changes.
        camera.animator.behaviours["IsUp"] = new inter();
        camera.spotlight = New("Spotlight", false);
        camera.office = New("Office", true, 0, 1.5f, 0).transform;
        camera.cum1 = New("Cum1", true, 0, 3, 22).transform;
        camera.cum2 = New("Cum2", true, -16, 3, 12).transform;
        camera.cum3 = New("Cum3", true, 16, 3, 12).transform;
        // Each camera spot is turned toward the office, so a camera button that copies a spot's
        // position and rotation leaves the view facing back at the player.
        foreach (var spot in new[] { camera.cum1, camera.cum2, camera.cum3 })
        {
            spot.LookAt(camera.office);
        }
        var look = New("Player", true, 0, 1.5f, 0).AddComponent<cumanimlook>();
        look.animator = look.gameObject.AddComponent<Animator>();

        var laptop = New("Laptop", true, 0.5f, 1, 1).AddComponent<enterCum>();
        laptop.canvas = New("OfficeCanvas");
        laptop.canvas2 = New("CamerasCanvas", false);
        laptop.IsCanvas = true;
        laptop.Cumera = camera.gameObject;

        var tablet = New("Tablet", true, -0.5f, 1, 1).AddComponent<superkrutilka>();
        tablet.animator = tablet.gameObject.AddComponent<Animator>();
        tablet.animator.behaviours["isUp"] = new TabletCanvasSwitch();
        tablet.go2dl = New("Tablet2D1", false);
        tablet.go2dl2 = New("Tablet2D2", false);
        tablet.go2dl3 = New("Tablet2D3", false);
        tablet.canvas2 = New("TabletCanvas2");
        tablet.canvas3 = New("TabletCanvas3");
        // Building a collider adds it to Physics.colliders on layer 0. Print reports whether it is
        // enabled.
        tablet.box2dsbl = tablet.gameObject.AddComponent<BoxCollider>();
        tablet.IsCanvas2 = true;
        tablet.generator = generator;
        tablet.laptop = laptop;

        var dimas = New("Dimas").AddComponent<DIMAS>();
        // Dimas's path ends at the door's position, so the door must be made before this line.
        // Points names the waypoints Dimas0 to Dimas3 and puts Dimas at the first.
        dimas.ts = Points(dimas, new Vector3(0, 0, 20), new Vector3(6, 0, 14), new Vector3(6, 0, 8), door.transform.position);
        dimas.cumera = camera.transform;
        dimas.Door = door;
        dimas.TimeToDefend = 3;
        var mokich = New("Mokich").AddComponent<Mokich>();
        mokich.ts = Points(mokich, new Vector3(-14, 0, 10), new Vector3(-5, 0, 6), new Vector3(-1, 0, 2));
        mokich.cumera = camera;
        mokich.ttd = 3;
        // dynamic binds these fields by name at run time, because the two creature types share
        // field names without a shared type shown here. A missing field would throw when the scene
        // is built.
        foreach (dynamic creature in new object[] { dimas, mokich })
        {
            // The AudioSource that Points added is the only one on the object, so Points must run
            // before this lookup.
            creature.end = creature.gameObject.GetComponent<AudioSource>();
            creature.DeepDarkPannelDefeat = killer.gameObject;
            creature.killerText = killer;
            creature.GameTime = clock;
            creature.AudioDimamono = ambient;
            creature.InteractSwitch = tablet;
        }
        var sema = New("SemaChe").AddComponent<SemaChe>();
        sema.ts = Points(sema, new Vector3(14, 0, 10), new Vector3(5, 0, 6), new Vector3(1, 0, 2));
        sema.end = sema.gameObject.GetComponent<AudioSource>();
        sema.MoveTime = 25;
        sema.cumera = look;
        sema.door = door;

        var restart = New("RestartButton").AddComponent<RestartScript>();
        restart.Dimas = dimas;
        restart.Mokich = mokich;
        restart.Generator = generator;
        restart.DefeatPannel = killer.gameObject;
        restart.Time = clock;
        restart.AudioDimas = dimas.end;
        restart.AudioMokich = mokich.end;
        restart.AudioDimamono = ambient;
        restart.InteractSwitch = tablet;

        // The desk's box spans x -2 to 2, y 0 to 2 and z 2.9 to 3.1 on layer 8. It is the only
        // collider the pot's mask, 1 << 8 = 256, lets a ray meet.
        var desk = New("Desk", true, 0, 1, 3);
        desk.layer = 8;
        desk.AddComponent<BoxCollider>().size = new Vector3(4, 2, 0.2f);
        // Example: with the camera at (0, 1.5, 0) facing +z, mouse (1, 0) makes a ray from (1,
        // 1.5, 0) along z that meets the desk's near face at (1, 1.5, 2.9). The tests then find
        // the pot at (1, 0, 2.9).
        New("Pot", true, -1, 1, 2.9f).AddComponent<dragPot>().layer.value = 1 << desk.layer;

        // Each name maps to a method that is called directly, outside the frame loop. Do runs one
        // frame after it, and an unknown name makes Do return false.
        buttons = new Dictionary<string, Action>
        {
            ["Cum1"] = camera.Cum1, ["Cum2"] = camera.Cum2, ["Cum3"] = camera.Cum3, ["ExitCum"] = camera.ExitCum,
            ["Look"] = camera.CmrLookSwitch, ["Turn"] = look.CmrLookSwitch, ["Hide"] = look.hideSwitch2,
            ["Wind"] = generator.windswc, ["Restart"] = restart.Restart, ["CnvSwitch"] = laptop.CnvSwitch, ["CnvSwitch2"] = laptop.CnvSwitch2,
        };
    }

    /// <summary>
    /// Returns the first object of that name, or null. Get then throws on a missing name.
    /// </summary>
    public GameObject Find(string name) => objects.Find(o => o.name == name);

    public T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>
    /// Every object is made here, so objects keeps creation order, and Frame runs scripts in that
    /// order.
    /// </summary>
    GameObject New(string name, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        o.transform.position = new Vector3(x, y, z);
        objects.Add(o);
        return o;
    }

    // A creature's waypoints, its own sound, and the creature standing at its first point.
    List<Transform> Points(Component creature, params Vector3[] points)
    {
        creature.gameObject.AddComponent<AudioSource>();
        creature.transform.position = points[0];
        // Waypoint i is an object named after the creature plus i, such as Mokich0 to Mokich2,
        // placed at points[i].
        return points.Select((p, i) => New(creature.name + i, true, p.x, p.y, p.z).transform).ToList();
    }

    // One frame, as the engine runs it: Start on scripts new to the scene, then FixedUpdate for each fixed step that falls in it, the held mouse, Update.
    public void Frame()
    {
        // The script list is taken once, from active objects and enabled scripts only, so a script
        // switched on during this frame waits for the next.
        var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        // HashSet.Add is true only the first time, so Start goes once to each script, before any
        // of its FixedUpdate or Update.
        scripts.Where(started.Add).ToList().ForEach(b => Send(b, "Start"));
        Time.deltaTime = FixedStep;
        // Fixed steps are counted off the carried-over time. The half-step threshold rounds to the
        // nearest count, so float drift neither drops nor adds a step. Example: Step 0.04 starting
        // from 0 runs two FixedUpdates (0.04, then 0.02, then stops at 0), while Step 0.02 runs
        // one a frame.
        for (fixedTime += Step; fixedTime > FixedStep / 2; fixedTime -= FixedStep)
        {
            scripts.ForEach(b => Send(b, "FixedUpdate"));
        }
        Time.deltaTime = Step;
        // The held object's drag comes after FixedUpdate and before Update, and it reaches all of
        // that object's scripts.
        if (held != null)
        {
            Send(held, "OnMouseDrag");
        }
        scripts.ForEach(b => Send(b, "Update"));
        // Clearing the key after Update makes GetKeyDown true only in the one frame the key line
        // runs.
        Input.keyDown = KeyCode.None;
    }

    /// <summary>
    /// Calls any public or private parameterless instance method of that name. A script without one
    /// is skipped.
    /// </summary>
    static void Send(MonoBehaviour script, string message) =>
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);

    /// <summary>
    /// Unlike Frame, this reaches every script on the object, whether enabled or not and whether
    /// the object is active or not.
    /// </summary>
    void Send(GameObject o, string message) => o.GetComponents<MonoBehaviour>().ToList().ForEach(b => Send(b, message));

    // One line of the player's input; false when it cannot be read. Each line but wait is one frame.
    public bool Do(string line)
    {
        // Words are split on spaces with extra spaces dropped, and keywords match
        // case-sensitively.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var culture = CultureInfo.InvariantCulture;
        if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], culture, out var seconds))
        {
            // Runs Math.Round(seconds / Step) frames and no extra one. For example, wait 2.5 at
            // Step 0.02 is 125 frames, and wait 0 or a negative time runs none.
            for (int i = 0; i < Math.Round(seconds / Step); i++)
            {
                Frame();
            }
            return true;
        }
        // A press needs only an existing object name, not a collider. The object becomes held and
        // gets OnMouseDown before the frame.
        if (w.Length == 2 && w[0] == "press" && Find(w[1]) != null)
        {
            held = Find(w[1]);
            Send(held, "OnMouseDown");
        }
        else if (w.Length == 1 && w[0] == "release" && held != null)
        {
            // held is cleared before the frame, so the released object gets no OnMouseDrag in it.
            Send(held, "OnMouseUp");
            held = null;
        }
        else if (w.Length == 3 && w[0] == "mouse" && float.TryParse(w[1], culture, out var x) && float.TryParse(w[2], culture, out var y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }
        else if (w.Length == 2 && w[0] == "key" && Enum.TryParse<KeyCode>(w[1], out var key))
        {
            // Enum.TryParse takes a KeyCode name such as Escape, and also a number.
            Input.keyDown = key;
        }
        else if (w.Length == 2 && w[0] == "button" && buttons.TryGetValue(w[1], out var click))
        {
            click();
        }
        else
        {
            return false;
        }
        // Every accepted line other than wait runs exactly one frame after its input.
        Frame();
        return true;
    }

    public void Print()
    {
        var door = Get<door>("Door");
        // Get throws if a named object is missing, so Print needs Door, Clock, Generator and
        // DefeatPanel in the scene.
        Console.WriteLine($"clock {Get<Text>("Clock").text} | power {Get<Slider>("Generator").value}{(door.IsPower ? "" : " (out)")} | door {(door.IsOpen ? "open" : "shut")} | killer «{Get<Text>("DefeatPanel").text}»");
        foreach (dynamic c in new object[] { Get<DIMAS>("Dimas"), Get<Mokich>("Mokich"), Get<SemaChe>("SemaChe") })
        {
            Console.WriteLine($"{c.name} at point {c.currentPoint} {c.transform.position} facing {c.transform.forward}");
        }
        Console.WriteLine($"camera at {Find("Camera").transform.position} facing {Find("Camera").transform.forward} | pot at {Find("Pot").transform.position}");
        Console.WriteLine($"shown: {string.Join(", ", views.Where(v => Find(v).activeSelf))} | tablet collider {(Get<BoxCollider>("Tablet").enabled ? "on" : "off")}");
        var bools = new[] { ("Door", "IsOpen"), ("Camera", "IsUp"), ("Player", "IsTurned"), ("Player", "IsHide2"), ("Tablet", "isUp") };
        Console.WriteLine("animators: " + string.Join(", ", bools.Select(b => $"{b.Item2} {Get<Animator>(b.Item1).GetBool(b.Item2)}")));
        // Objects without an AudioSource give null, which is not true, so they count as silent.
        Console.WriteLine("playing: " + string.Join(", ", objects.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name)));
    }
}
