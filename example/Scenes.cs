/*
 * Builds both scenes' objects in code and gives Engine one builder for each scene name. Engine
 * clears the old scene and runs the builder. Only after that does it wake the root objects and
 * their active children, so a builder can set script fields, fill placeholder art and deactivate
 * templates before any Awake, OnEnable or Start runs. Make, Box and Lane place objects in world
 * units. Anim turns tuples into Animator moves, and Runner adds the shared runner moves through
 * it.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The two scenes as the scene files would hold them, built in their plainest form. The art is
/// blank placeholders: textures, GUI styles and clips named after the field they fill.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The keys are the names Engine.Boot and Application.LoadLevel take; a name missing here makes
    /// the dictionary lookup in Engine.Load throw KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["menu"] = Menu;
        Engine.scenes["play"] = Play;
    }

    static void Menu()
    {
        // At z -10 with no rotation the camera looks along +z, so the character row at z 0 and the
        // background at z 30 lie ahead of it.
        var cam = Make("Main Camera", new Vector3(0, 0, -10));
        // Camera.main, which Host.Show projects through, is looked up by this tag.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        // Fill gives main_menu its placeholder textures, styles and clips now, before its Awake,
        // which Engine runs only after this builder returns.
        var menu = Fill(cam.AddComponent<main_menu>());
        var ai = cam.AddComponent<ai_menu>();

        // The pickable characters, in a row in front of the camera.
        menu.chars = Make("chars", Vector3.zero);
        // Each pickable has a 1x2x1 collider to be clicked and an Animator that goes from Idle to
        // Step or Back when that bool is set, and back to Idle 0.5 s later.
        GameObject Pick(string name, float x)
        {
            var go = Make(name, new Vector3(x, 0, 0), menu.chars.transform);
            go.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
            Render(go);
            Anim(go, "Idle", ("Idle", "step", "Step"), ("Idle", "back", "Back"), ("Step", "0.5", "Idle"), ("Back", "0.5", "Idle"));
            return go;
        }
        // The row is Justin, Alexis, Vincent and Mia at x -3, -1, 1 and 3, two units apart.
        menu.chars1 = Pick("Justin", -3);
        menu.chars2 = Pick("Alexis", -1);
        menu.chars3 = Pick("Vincent", 1);
        menu.chars4 = Pick("Mia", 3);
        menu.justin = (Animator)menu.chars1.GetComponent("Animator");
        menu.alexis = (Animator)menu.chars2.GetComponent("Animator");
        menu.vincent = (Animator)menu.chars3.GetComponent("Animator");
        menu.mia = (Animator)menu.chars4.GetComponent("Animator");

        // The showcase runners, far out of reach of a click; ai_character places and pushes them.
        GameObject Showcase(string name)
        {
            var go = Make(name, Vector3.zero);
            go.AddComponent<Rigidbody>().mass = 20;
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(1, 2, 1);
            // With size 2 and center 1 the box spans y 0 to 2 above the pivot, so the pivot sits
            // at the runner's feet.
            box.center = new Vector3(0, 1, 0);
            Render(go);
            // Showcase runners start in Run, while the play scene's runners start in Idle.
            Runner(go, "Run");
            go.AddComponent<ai_character>();
            return go;
        }
        // The order differs from the pick row: char1 is Alexis and char2 is Justin.
        ai.char1 = Showcase("Alexis");
        ai.char2 = Showcase("Justin");
        ai.char3 = Showcase("Vincent");
        ai.char4 = Showcase("Mia");
        // Each start gets a log 20 units and a rock 45 units ahead along z, both trigger boxes.
        // For example, the first start puts the log at (-415, -34.69231, -1265), half a unit up so
        // the box's bottom is at the start's height.
        foreach (var start in new[] { new Vector3(-415, -35.19231f, -1285), new Vector3(-343, -35.19231f, -1360) })
        {
            Box("jump_wood_log", start + new Vector3(0, 0.5f, 20), new Vector3(2, 1, 1), true);
            Box("Large rock1", start + new Vector3(0, 0.5f, 45), new Vector3(2, 1, 1), true);
        }

        var background = Make("background", new Vector3(0, 0, 30));
        Render(background);
        background.AddComponent<Plane_ReSize>();
        background.AddComponent<ObjectRenderSorting>().queue = 1000;
        // The orbiter starts 10 units from the background along x, with the background as its
        // RotateAround target.
        var orbiter = Make("orbiter", new Vector3(10, 0, 30));
        Render(orbiter);
        orbiter.AddComponent<RotateAround>().target = background.transform;
    }

    static void Play()
    {
        // Rotated 20 degrees about x and 90 about y, the camera faces +x, the way the lanes run,
        // tilted down. It sits 25.7 units above the runners' height of 674.3, at the same z as
        // their start.
        var cam = Make("Main Camera", new Vector3(-80, 700, -697.1f));
        cam.transform.rotation = Quaternion.Euler(20, 90, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        // Fill gives the controller its placeholder art before it wakes.
        var game = Fill(cam.AddComponent<controller>());

        // The lanes run along x from the places that controller gives the two runners.
        var inner = Lane("inner_lane", new Vector3(2.818604f, 674.3f, -672.5226f), 48);
        // The inner lane lies about 24.58 units to one side of the start's z of -697.1 and the
        // outer lane about 24.63 to the other. Each lane has 48 waypoints, so the inner one ends
        // at x 962.818604.
        var outer = Lane("outer_lane", new Vector3(-26.64838f, 674.3f, -721.7266f), 48);
        var parti = Make("parti", Vector3.zero);
        Render(parti);
        // parti is built inactive and shared: every runner's player_controller gets this same
        // object.
        parti.SetActive(false);
        foreach (var name in new[] { "Justin", "Alexis", "Mia", "Vincent" })
        {
            var go = Make(name, new Vector3(0, 674.3f, -697.1f));
            go.tag = name;
            Render(go);
            // A runner stays in Idle until its Animator's run bool is set.
            Runner(go, "Idle");
            var cc = go.AddComponent<CharacterController>();
            cc.height = 1.6f;
            cc.radius = 0.3f;
            // With height 1.6 and center 0.8 the capsule spans 0 to 1.6 above the pivot.
            cc.center = new Vector3(0, 0.8f, 0);
            var path = go.AddComponent<waypoint>();
            // waypoint_parent and inner_parent both start on the inner lane; outer_parent holds
            // the other lane.
            path.waypoint_parent = path.inner_parent = inner;
            path.outer_parent = outer;
            path.speed = 10;
            go.AddComponent<player_controller>().parti = parti;
            go.AddComponent<GroundHit>();
            go.AddComponent<AudioSource>();
        }

        // The lookpoint runs between the lanes, so what it drops spans both.
        game.lookpoint = Make("lookpoint", new Vector3(30, 674.3f, -697.1f));
        game.lookpoint.transform.rotation = Quaternion.Euler(0, 90, 0);
        game.lookpoint.AddComponent<BoxCollider>();
        var drop = game.lookpoint.AddComponent<waypoint_hurdle>();
        // The hurdle lane starts at the lookpoint (x 30) and its 40 waypoints reach x 830.
        drop.waypoint_parent = Lane("hurdle_lane", game.lookpoint.transform.position, 40);
        drop.speed = 10;
        drop.delay = 3;
        drop.hurdles = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Low ones are jumped over, high ones slid under.
            bool low = i < 4;
            // Indices 0 to 3 are low and 4 to 6 are high. A low box is 0.5 tall with its center at
            // 0.25, spanning y 674.3 to 674.8. A high box is 2 tall with its center at 2, spanning
            // 675.3 to 677.3, which leaves one unit clear below it. The 70 depth spans 35 each
            // side of its z, enough to reach both lanes.
            var hurdle = Box(low ? "low_hurdle" : "high_hurdle", new Vector3(0, 674.3f, 0), new Vector3(1, low ? 0.5f : 2, 70), true);
            ((BoxCollider)hurdle.GetComponent("BoxCollider")).center = new Vector3(0, low ? 0.25f : 2, 0);
            hurdle.tag = "hurdle";
            Render(hurdle);
            hurdle.SetActive(false);
            drop.hurdles[i] = hurdle;
        }
        drop.coin = Make("coin", new Vector3(0, 674.3f, 0));
        drop.coin.AddComponent<coins>();
        Render(drop.coin);
        // The trigger sits one unit above the coin and is 70 deep to cover both lanes. As a child
        // of the coin it is inactive while the coin is.
        var trigger = Box("coin_trigger", new Vector3(0, 675.3f, 0), new Vector3(1, 1, 70), true);
        trigger.transform.parent = drop.coin.transform;
        trigger.tag = "coin";
        drop.coin.SetActive(false);

        // This trigger spans x -80 to 80, y 674.3 to 680.3 and z -747.1 to -647.1, which covers
        // every runner's start point.
        Box("no-hurdle", new Vector3(0, 677.3f, -697.1f), new Vector3(160, 6, 100), true);
        // The pieces join without gaps: ground from x -100 to 300, bridge from 300 to 400 and
        // ground from 400 to 1100, each with its top at y 674.1.
        Box("ground", new Vector3(100, 673.6f, -697.1f), new Vector3(400, 1, 140), false);
        Box("bridge", new Vector3(350, 673.6f, -697.1f), new Vector3(100, 1, 140), false).tag = "Moving_Bridge";
        Box("ground", new Vector3(750, 673.6f, -697.1f), new Vector3(700, 1, 140), false);
    }

    /// <summary>
    /// The parent is set before the position, so the position is in world space. A null parent
    /// makes a root object, and Engine.Load wakes only roots and reaches children through them.
    /// </summary>
    public static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        var go = Make(name, position);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>Waypoints every 20 units along x, the first 20 units ahead of the start.</summary>
    static GameObject Lane(string name, Vector3 start, int count)
    {
        var lane = Make(name, start);
        // Children are named waypoint1 to waypointN in order along +x.
        for (int i = 1; i <= count; i++)
            Make("waypoint" + i, start + new Vector3(20 * i, 0, 0), lane.transform);
        return lane;
    }

    /// <summary>
    /// Every renderer gets its own Material named after its object, and Host.Show lists objects
    /// through these renderers.
    /// </summary>
    static void Render(GameObject go) => go.AddComponent<Renderer>().sharedMaterial = new Material { name = go.name };

    /// <summary>A runner's controller: Jump and Slide return to Run after 0.8 s.</summary>
    static void Runner(GameObject go, string state)
    {
        // Animator.Step takes the first move that applies, so the "*" moves come first: in Run
        // with both jump and dead set, the runner goes to Dead. A "*" move is skipped when already
        // in its target state.
        var anim = Anim(go, state, ("*", "dead", "Dead"), ("*", "stop", "Stop"), ("Idle", "run", "Run"), ("Run", "jump", "Jump"),
            ("Run", "slide", "Slide"), ("Jump", "0.8", "Run"), ("Slide", "0.8", "Run"));
        // GetFloat("hump_heit") gives 1 only in Jump. slide_heit gives 0 everywhere, since a
        // missing key also reads as 0.
        anim.curves[("Jump", "hump_heit")] = 1;
        anim.curves[("Slide", "slide_heit")] = 0;
    }

    /// <summary>Each move goes from a state to another when a bool is true, or after a time in seconds.</summary>
    static Animator Anim(GameObject go, string state, params (string from, string when, string to)[] moves)
    {
        var anim = go.AddComponent<Animator>();
        anim.state = state;
        // A "when" that parses as a number becomes a timeout with no bool. For example, "0.5"
        // fires on the 25th Step at 0.02 s a frame. Any other text is the name of a bool.
        foreach (var (from, when, to) in moves)
            anim.moves.Add(float.TryParse(when, NumberStyles.Float, CultureInfo.InvariantCulture, out float after)
                ? new Animator.Move { from = from, to = to, after = after }
                : new Animator.Move { from = from, when = when, to = to });
        return anim;
    }

    /// <summary>Blank placeholder art for each texture, GUI style and clip field of a script.</summary>
    static T Fill<T>(T script)
    {
        // Only public fields whose type is exactly Texture, GUIStyle or AudioClip are filled; any
        // other field keeps its value.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Texture))
                field.SetValue(script, new Texture { name = field.Name, width = 400, height = 200 });
            else if (field.FieldType == typeof(GUIStyle))
                field.SetValue(script, new GUIStyle { name = field.Name });
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(script, new AudioClip { name = field.Name });
        }
        return script;
    }
}
