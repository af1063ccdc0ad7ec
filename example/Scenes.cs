/*
 * Builds each level's objects in code when Engine.LoadNow calls Build through sceneBuilder. It
 * then hands the mode scripts their references, either directly or by setting fields by name
 * through reflection. Build first clears the shared state that Host.Show reads: the player, the
 * panel list and the level's detail. It then makes a fresh, inactive holder under which the
 * level's prefabs are parented. Small helpers create objects with colliders, bodies and Texts, and
 * Player wires a mode's player with its canvas and costume. A level may set detail to a closure
 * that describes moving parts or what lies ahead of the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Builds each scene's objects in code, in their plainest form: only what the scripts look
/// up or are given. Prefabs wait under an inactive holder, so that only their copies act.</summary>
public static class Scenes
{
    /// <summary>
    /// The current player's Transform, read by Host.Show and Ahead; null until a level calls
    /// Player.
    /// </summary>
    public static Transform player;
    /// <summary>
    /// Every object made through Ui, whether a panel, button or marker; Host.Show lists those
    /// active in the hierarchy.
    /// </summary>
    public static readonly List<GameObject> panels = new List<GameObject>();
    public static Func<string> detail;
    static Transform prefabs;

    public static void Build(int level)
    {
        // LoadNow destroys the objects, but these static references would still point at the last
        // level's, so each build starts from none.
        player = null;
        panels.Clear();
        detail = null;
        // Inactive, so Engine.Run skips every prefab under it: only their copies get Start and
        // Update.
        prefabs = Make("prefabs", active: false).transform;
        switch (level)
        {
            case 0: Menu(); break;
            case 1: Fly(); break;
            case 2: Jump(); break;
            case 4: Spider(); break;
            case 6: Zigzag(); break;
            case 7: Rekoshet(); break;
            // Levels 3, 5 and any others stop here without the "built" line, with the empty
            // prefabs holder already made.
            default: Console.WriteLine($"level {level} is missing: this game has no scripts for it"); return;
        }
        Console.WriteLine($"level {level} built");
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x, y and z are relative to that parent.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        go.SetActive(active);
        return go;
    }

    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Trigger(string name, string tag, Transform parent, float x, float y, float z, float sx, float sy, float sz)
    {
        var go = Make(name, parent, x, y, z);
        go.tag = tag;
        Box(go, sx, sy, sz, true);
        return go;
    }

    /// <summary>A solid box with a trigger 0.1 around it: the scripts learn of hits through triggers.</summary>
    static GameObject Solid(string name, string tag, Transform parent, float x, float y, float z, float sx, float sy, float sz)
    {
        // Each size grows by 0.2, i.e. 0.1 on every side, so a box 10 wide gets a trigger 10.2
        // wide; both colliders share the object and its tag.
        GameObject go = Trigger(name, tag, parent, x, y, z, sx + 0.2f, sy + 0.2f, sz + 0.2f);
        Box(go, sx, sy, sz);
        return go;
    }

    static Rigidbody Body(GameObject go, float mass, bool kinematic = false)
    {
        var body = go.AddComponent<Rigidbody>();
        body.mass = mass;
        body.isKinematic = kinematic;
        return body;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        // Recorded so that Host.Show can tell whether it is up.
        GameObject go = Make(name, parent, active: active);
        panels.Add(go);
        return go;
    }

    /// <summary>Sets a field by its name, as the editor does; a field that the script lacks is skipped.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(target, value);

    static GameObject Camera(Transform parent, float x, float y, float z)
    {
        GameObject cam = Make("Main Camera", parent, x, y, z);
        cam.AddComponent<Camera>();
        // Every mode's camera carries Reclamiruyu as well as the Camera.
        cam.AddComponent<Reclamiruyu>();
        return cam;
    }

    /// <summary>A mode's player with what its script is given: body, animator, sound, the explosion,
    /// the start, pause and end panels with their Texts, the score Text, the costume (Zamena_persa)
    /// and its flames; knopki serves the panels' buttons. With a pivot, the body's model turns in it.</summary>
    static T Player<T>(string name, float x, float y, float z, float mass, int flames, string pivot = null) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, null, x, y, z);
        // Set first, so the level's detail closure and Host.Show can find the player.
        player = go.transform;
        // With a pivot, the costume's body hangs from that child instead of from the root.
        Transform model = pivot == null ? go.transform : Make(pivot, go.transform).transform;
        // Centred 0.5 up, so the 1-high box spans from the object's origin to 1 above it.
        Box(go, 0.6f, 1, 0.6f).center = new Vector3(0, 0.5f, 0);
        Rigidbody body = Body(go, mass);
        var script = go.AddComponent<T>();
        // Only public fields count: every Rigidbody field gets the one body, but each Animator or
        // AudioSource field gets a new component of its own.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (f.FieldType == typeof(Rigidbody)) f.SetValue(script, body);
            else if (f.FieldType == typeof(Animator)) f.SetValue(script, go.AddComponent<Animator>());
            else if (f.FieldType == typeof(AudioSource)) f.SetValue(script, go.AddComponent<AudioSource>());
        Set(script, "boom", Make("boom", go.transform, active: false));

        // Named "Canvas" so that Host.Show includes the Texts under it.
        Transform canvas = Make("Canvas").transform;
        // The pause and end panels start hidden; the start panel, made below, starts up.
        GameObject pause = Ui("menu", canvas, false), end = Ui("endmenu", canvas, false);
        canvas.gameObject.AddComponent<knopki>().menu = pause;
        Set(script, "startmenu", Ui("startmenu", canvas));
        Set(script, "menu", pause);
        Set(script, "endmenu", end);
        // Only the score Texts that T declares publicly are made, each starting at "0"; the pause
        // and end Texts sit in their panels.
        foreach (var (field, parent) in new[] { ("text", canvas), ("text_score", canvas), ("text_score_pause", pause.transform),
            ("text_score_pause_best", pause.transform), ("text_score_end", end.transform), ("text_score_end_best", end.transform) })
            if (typeof(T).GetField(field) != null) Set(script, field, Txt(field, parent, "0"));

        var costume = go.AddComponent<Zamena_persa>();
        costume.telo = Make("telo", model);
        costume.telo.AddComponent<SkinnedMeshRenderer>();
        costume.batplash = Make("batplash", go.transform, active: false);
        costume.superplash = Make("superplash", go.transform, active: false);
        foreach (string m in new[] { "batmat", "supermat", "hulkmat", "spiderkmat", "metallmat" })
            Set(costume, m, new Material { name = m });
        // One object serves each flame twice: the costume gets it as ogniN and the script gets its
        // ParticleSystem as ogonN; with flames 4 these are ogni1 to ogni4.
        for (int i = 1; i <= flames; i++)
        {
            GameObject fire = Make("ogni" + i, go.transform, active: false);
            Set(costume, "ogni" + i, fire);
            Set(script, "ogon" + i, fire.AddComponent<ParticleSystem>());
        }
        return script;
    }

    /// <summary>The next few of these ahead of the player, nearest first, as the player would see them.</summary>
    static string Ahead(Func<Transform, bool> ahead, Func<Transform, float> nearest, Func<Transform, string> say) => player == null ? "" :
        "ahead: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Where(ahead).OrderBy(nearest).Take(3).Select(say));

    static void Menu()
    {
        // This camera alone gets perenos_cameri instead of Reclamiruyu.
        GameObject cam = Make("Main Camera", null, 0, 3, -10);
        var camera = cam.AddComponent<Camera>();
        var c = cam.AddComponent<perenos_cameri>();
        Transform canvas = Make("Canvas").transform;
        canvas.gameObject.AddComponent<knopki>();
        canvas.gameObject.AddComponent<menu>();
        canvas.gameObject.AddComponent<EpicLabyrinth>();
        // Made with Ui, so Host.Show lists which mode buttons are up.
        foreach (string b in new[] { "jump_btn", "fly_btn", "run_btn", "spy_btn", "zig_btn", "zrek_btn" }) Set(c, b, Ui(b, canvas));
        // The loading panel starts hidden and holds the text1 Transform.
        c.Loads = Ui("Loads", canvas, false);
        c.text1 = Txt("text1", c.Loads.transform, "Loading").transform;
        foreach (string t in new[] { "fl_best", "jm_best", "rn_best", "sp_best", "gs_best", "zg_best", "rek_best" }) Set(c, t, Txt(t, canvas));
        var stars = new[] { "zv_fly", "zv_run", "zv_jum", "zv_spy", "zv_zig", "zv_rek" }.Select(s =>
        {
            // Each star is made with a RectTransform, so that detail can read its
            // anchoredPosition.
            var star = new GameObject(s, typeof(RectTransform));
            star.transform.parent = canvas;
            Set(c, s, star.transform);
            return (RectTransform)star.transform;
        }).ToArray();
        c.levoBtn = Ui("levoBtn", canvas);
        // levoBtn starts up and pravoBtn hidden.
        c.pravoBtn = Ui("pravoBtn", canvas, false);

        GameObject podium = Make("podium", null, 0, 0, 5);
        var v = podium.AddComponent<menu_vibor_persa>();
        v.podium = podium.transform;
        // Six slots under the podium, each with an Animator whose "New Bool" detail reports.
        v.menuanim = Enumerable.Range(0, 6).Select(i => Make("slot" + i, podium.transform).AddComponent<Animator>()).ToArray();
        foreach (string o in new[] { "hipster_ochki", "bat_ochki", "super_ochki", "spider_ochki", "metall_ochki" }) Set(v, o, Ui(o, podium.transform));
        // Four hidden flame objects for the podium.
        v.metall_ogon = Enumerable.Range(0, 4).Select(i => Ui("metall_ogon" + i, podium.transform, false)).ToArray();
        detail = () => $"camera: field of view {camera.fieldOfView}, position {cam.transform.position}, angles {cam.transform.eulerAngles}\n" +
            $"podium: angles {podium.transform.eulerAngles}, New Bool on {string.Join(" ", v.menuanim.Where(a => a.GetBool("New Bool")).Select(a => a.name))}\n" +
            "stars: " + string.Join(", ", stars.Select(s => $"{s.name} {s.anchoredPosition.x}"));
    }

    static void Fly()
    {
        // The camera sits 3 right of and 1 above poscam, at (3, 2, -3.1) in the world.
        GameObject poscam = Make("poscam", null, 0, 1, -3.1f);
        GameObject cam = Camera(poscam.transform, 3, 1, 0);
        var p = Player<polet>("Bob", 0, 0, 0, 15, 4);
        p.poscam = poscam.transform;
        p.rotcam = cam.transform;
        var w = p.gameObject.AddComponent<world>();
        w.pregrada_easy = Gate();
        w.pregradi_20m = new[] { Tunnel("pregrada_podem"), Tunnel("pregrada_krutilka") };
        GameObject stone = Make("kamen", prefabs);
        stone.AddComponent<udalenie>();
        p.gameObject.AddComponent<dicoracii>().kamni = new[] { stone.transform };
        // Score gaps and moving parts in front of the player. The bounds are those of the first
        // BoxCollider, which on a Solid is its trigger, 0.2 larger than the solid box.
        detail = () => Ahead(t => (t.tag == "score" || t.name == "part") && t.position.z > player.position.z, t => t.position.z, t =>
        {
            Bounds fills = t.GetComponent<BoxCollider>().bounds;
            return $"{(t.name == "part" ? "part" : "gap")} at z {t.position.z} from y {fills.min.y:0.00} to {fills.max.y:0.00}";
        });
    }

    /// <summary>pregrada_easy: walls above and below a gap 5 high that holds the "score" trigger.</summary>
    static Transform Gate()
    {
        GameObject root = Make("pregrada_easy", prefabs);
        root.AddComponent<Desroycube>();
        // The low wall spans y -1000 to 0 and the high one 5 to 1005, leaving the gap from 0 to 5.
        Solid("low", "end", root.transform, 0, -500, 0, 10, 1000, 1);
        Solid("high", "end", root.transform, 0, 505, 0, 10, 1000, 1);
        Trigger("score", "score", root.transform, 0, 2.5f, 0, 10, 5, 1);
        return root.transform;
    }

    /// <summary>A pregrada 20 long: a passage 5 high, with a part that animation_pregradi raises or
    /// that Krutilka turns.</summary>
    static Transform Tunnel(string name)
    {
        GameObject root = Make(name, prefabs);
        root.AddComponent<Desroycube>();
        // The floor spans y -1001 to -1 and the roof 4 to 1004, both over z -10 to 10.
        Solid("floor", "end", root.transform, 0, -501, 0, 10, 1000, 20);
        Solid("roof", "end", root.transform, 0, 504, 0, 10, 1000, 20);
        // The scoring trigger sits at the far end, over z 9 to 10.
        Trigger("score", "score", root.transform, 0, 1.5f, 9.5f, 10, 5, 1);
        // The rising part starts inside the floor, at y -3 to -2; the turning part sits in the
        // passage, at y 1 to 2.
        if (name == "pregrada_podem") Solid("part", "end", root.transform, 0, -2.5f, 0, 10, 1, 1).AddComponent<animation_pregradi>();
        else Solid("part", "end", root.transform, 0, 1.5f, 0, 10, 1, 1).AddComponent<Krutilka>();
        return root.transform;
    }

    static void Jump()
    {
        GameObject cam = Camera(null, 13.386f, 1.27f, 0);
        // The zones follow the camera, not the player, whom the moving parts carry and whom a crash removes.
        // The near zone reaches only the next block, so that a b2 block opens while the player waits below it.
        Zone<Vkl_blizkie_objecti>(cam, -1.27f, 6);
        // Each zone's x, -10.886 from the camera's 13.386, puts it at x 2.5, where the player
        // stands. The near zone covers y -3 to 3, the far zone -5 to 15 and the switch-off zone
        // -31 to -9.
        Zone<Vkl_dalekie_objecti>(cam, 3.73f, 20);
        Zone<Vikl_objekti>(cam, -21.27f, 22);

        var j = Player<jump>("bob", 2.5f, -1, 0, 10, 4, "Bob_povorot");
        // The pivot is the first child that Player makes, before boom.
        j.Bob_povorot = j.transform.GetChild(0);
        // Disabled scripts get no Start or Update from Engine.Run until something enables them;
        // bloki and telik below start the same way.
        j.enabled = false;
        GameObject bob = j.gameObject;
        var b = bob.AddComponent<bloki>();
        b.enabled = false;
        for (int kind = 1; kind <= 5; kind++) Set(b, "blok" + kind, Block(kind));
        bob.AddComponent<Cam_go>().cam = cam.transform;
        // Its top lies at y -1, where the player's box starts.
        Solid("start", "bn", null, 2.5f, -1.25f, 0, 1, 0.5f, 6);

        // A trigger tagged "end" 7 below the player, with a kinematic body.
        GameObject tv = Make("telik", null, 2.5f, -8, 0);
        tv.tag = "end";
        Box(tv, 2, 1, 8, true);
        Body(tv, 1, true);
        var t = tv.AddComponent<telik>();
        t.bob = bob.transform;
        t.enabled = false;
        var gun = tv.AddComponent<vistrel_pushki>();
        // The shooting point sits 3 left of the telik.
        gun.otkuda_strelyat = Make("otkuda_strelyat", tv.transform, -3, 0, 0).transform;
        GameObject shot = Make("blust", prefabs);
        Box(shot, 0.5f, 0.5f, 0.5f, true);
        Body(shot, 1, true);
        shot.AddComponent<polet_blasta>();
        gun.blust = shot.transform;

        var start = bob.AddComponent<StartLvL2>();
        start.telikk = tv.transform;
        start.nachalnoe_menu = j.startmenu;
        // The pause panel's parent is the canvas, so the canvas gets Back_to_menu.
        j.menu.transform.parent.gameObject.AddComponent<Back_to_menu>();
        // Counts the objects named "0" to "328" that GameObject.Find finds. The ahead list takes
        // the numbered blocks above the player's feet, lowest first, with the z of each block's
        // first child.
        detail = () => $"telik: y {tv.transform.position.y:0.00}, blocks {Enumerable.Range(0, 329).Count(i => GameObject.Find(i.ToString()) != null)}\n" +
            Ahead(t => int.TryParse(t.name, out _) && t.position.y > player.position.y - 0.5f, t => t.position.y,
                t => $"block {t.name} ({t.tag}) at y {t.position.y}, its part at z {t.GetChild(0).position.z:0.00}");
    }

    static void Zone<T>(GameObject cam, float y, float height) where T : MonoBehaviour, new()
    {
        GameObject zone = Make(typeof(T).Name, cam.transform, -10.886f, y, 0);
        Box(zone, 4, height, 12, true);
        Body(zone, 1, true);
        zone.AddComponent<T>();
    }

    /// <summary>blok1..blok5: the script of its kind, disabled until a zone switches it on, and the
    /// children that it moves and switches on: platforms (tag "blok") and a "score" trigger.</summary>
    static Transform Block(int kind)
    {
        GameObject root = Make("blok" + kind, prefabs);
        root.tag = "b" + kind;
        // Tagged b1 to b5, with a trigger 1 by 3 by 6 on the root that reports the block as a
        // whole.
        Box(root, 1, 3, 6, true);
        Transform r = root.transform;
        Behaviour script;
        if (kind == 1)
        {
            script = root.AddComponent<rabota_bloka>();
            // Both halves wait in an inactive child, over z -3 to 0 and 0 to 3.
            Transform halves = Make("platforms", r, active: false).transform;
            Solid("left", "blok", halves, 0, -0.25f, -1.5f, 1, 0.5f, 3);
            Solid("right", "blok", halves, 0, -0.25f, 1.5f, 1, 0.5f, 3);
        }
        else if (kind == 2)
        {
            script = root.AddComponent<rabota_bloka_2>();
            // Each plank is 2 long and turns on its edge in the middle, so that it swings down like a
            // trapdoor and hangs 2 below, clear of a player who stands on the block under it.
            foreach (float s in new[] { -1f, 1f })
                Solid("plank", "blok", Make("pov", Make(s < 0 ? "leviy" : "praviy", r, 0, 0, 1.5f * s, false).transform, 0, 0, -1.5f * s).transform, 0, -0.25f, s, 1, 0.5f, 2);
        }
        else if (kind == 5)
        {
            script = root.AddComponent<rabota_bloka_5>();
            // A single platform 2 long, starting hidden.
            Solid("platform", "blok", r, 0, -0.25f, 0, 1, 0.5f, 2).SetActive(false);
            root.AddComponent<blok5_pos>();
        }
        else
        {
            script = kind == 3 ? root.AddComponent<rabota_bloka_3>() : (Behaviour)root.AddComponent<rabota_bloka_4>();
            // A hidden part: a platform whose top is y 0, and above it a zahvat trigger from 0.05
            // to 0.55.
            Transform part = Make("part", r, active: false).transform;
            Solid("platform", "blok", part, 0, -0.25f, 0, 1, 0.5f, 2);
            Trigger("zahvat", "Untagged", part, 0, 0.3f, 0, 1, 0.5f, 2);
            if (kind == 3) root.AddComponent<blok3_pos>();
        }
        // Kept off, so that no block acts until switched on.
        script.enabled = false;
        // A hidden trigger just under the platforms, from y -0.9 to -0.5, across the whole block.
        Trigger("score", "score", r, 0, -0.7f, 0, 1, 0.4f, 6).SetActive(false);
        return r;
    }

    static void Spider()
    {
        GameObject poscam = Make("poscam", null, 8, 4, 5);
        GameObject cam = Camera(poscam.transform, 0, 0, 0);
        var s = Player<Spider>("Bob", 0, 4, 0, 1, 2);
        // bob is the Rigidbody field that Player filled; frozen rotation keeps the player upright.
        s.bob.constraints = RigidbodyConstraints.FreezeRotation;
        s.poscam = poscam.transform;
        s.rotcam = cam.transform;
        s.centr_pautini = Make("centr_pautini", s.transform);
        Set(s, "shtuka_dlya_napravlenia", Make("shtuka_dlya_napravlenia", s.transform).transform);
        // The web's line sits at the root of the scene, not under the player.
        GameObject rope = Make("pautinka_belaya");
        var line = rope.AddComponent<LineRenderer>();
        Set(s, "pautinka_belaya", rope.transform);
        // The one opening ledge is the first entry of all three arrays, whatever the level of
        // difficulty.
        GameObject open = Ledge("ledge_start", 0);
        var w = s.gameObject.AddComponent<world_spider>();
        Set(w, "world_Eesy", new[] { open, Ledge("ledge_easy", 1) });
        Set(w, "world_Medium", new[] { open, Ledge("ledge_medium", 2) });
        Set(w, "world_High", new[] { open, Ledge("ledge_high", 3) });
        detail = () => $"rope: from {line.GetPosition(0)} to {line.GetPosition(1)}";
    }

    /// <summary>A block 30 long for world_spider: a ceiling for the web, hazards tagged "end" below
    /// and, the harder it is, in the way; a "score" trigger; the number Text at child 0 of child 0.</summary>
    static GameObject Ledge(string name, int hardness)
    {
        GameObject root = Make(name, prefabs);
        Transform r = root.transform;
        // The sign is the first child and the number its first child: the path the summary gives.
        Txt("number", Make("sign", r, 0, 11, 0).transform);
        // The ceiling is a plain box: no trigger and no tag.
        Box(Make("ceiling", r, 0, 10, 0), 4, 1, 30);
        Solid("floor", "end", r, 0, -6, 0, 4, 1, 30);
        // Spans y -8 to 12 across the middle of the block, at z 0.
        Trigger("score", "score", r, 0, 2, 0, 4, 20, 1);
        // Hardness adds on: each level keeps the hazards of the ones below it.
        if (hardness >= 1) Solid("pillar", "end", r, 0, -3, 8, 4, 5, 1);
        if (hardness >= 2)
        {
            // A weight swung round on a spinning arm, and the web it hangs by.
            GameObject arm = Make("arm", r, 0, 9.5f, -8);
            arm.AddComponent<wh_Krutilka>();
            GameObject weight = Solid("weight", "end", arm.transform, 0, -5, 0, 1, 1, 1);
            GameObject web = Make("web", r, 0, 9.5f, -8);
            web.AddComponent<LineRenderer>();
            Set(web.AddComponent<pautinka>(), "nijnaa", weight.transform);
        }
        if (hardness >= 3)
        {
            GameObject spikes = Make("spikes", r, 0, 8, 4);
            spikes.AddComponent<w32_anima>();
            Make("base", spikes.transform);
            // Five spikes across z -2 to 2, each with an Animator.
            for (int i = 1; i <= 5; i++) Solid("spike" + i, "end", spikes.transform, 0, 0, i - 3, 4, 1.5f, 0.5f).AddComponent<Animator>();
        }
        return root;
    }

    static void Zigzag()
    {
        GameObject cam = Camera(null, 4.91f, 6.7f, -1.23f);
        var g = Player<GoZigzag>("Bob", 0, 0.5f, 0, 1, 4);
        g.cam = cam.transform;
        detail = () => Ahead(t => t.name.StartsWith("cube") && t.parent == null && t.position.z > player.position.z - 0.5f, t => t.position.z,
            t => $"tile at x {t.position.x} z {t.position.z}");
        // A strip along z from -0.5 to 4.5 at x 0, then a crossing strip from x -3.5 to 0.5 at z
        // 4.
        Box(Make("start_floor", null, 0, 0, 2), 1, 1, 5);
        Box(Make("start_floor", null, -1.5f, 0, 4), 4, 1, 1);
        // The step that World_zigzag gives each tile: the next tile lies x - dx, z + dz from it.
        var steps = new[] { (1, 4), (2, 3), (2, 5), (2, 3), (3, 7), (6, 2), (1, 7), (1, 2) };
        Make("World_zigzag").AddComponent<World_zigzag>().cubes = steps.Select((step, i) =>
        {
            var (dx, dz) = step;
            Transform tile = Make("cube" + i, prefabs).transform;
            // For step (1, 4), this floor runs along x from -1.5 to 0.5, and the next along z at x
            // -1 from -0.5 to 4.5, with the score trigger at its middle, z 2.
            Box(Make("floor", tile, -dx / 2f, 0, 0), dx + 1, 1, 1);
            Box(Make("floor", tile, -dx, 0, dz / 2f), 1, 1, dz + 1);
            Trigger("score", "score", tile, -dx, 1, dz / 2f, 1, 1, 1);
            return tile;
        }).ToArray();
    }

    static void Rekoshet()
    {
        GameObject poscam = Make("poscam", null, 8, 2.47f, 0);
        Camera(poscam.transform, 0, 0, 0);
        var r = Player<Rekoshet>("Bob", -1.5f, 0, 0, 10, 4);
        r.poscam = poscam.transform;
        // The floor's top is y 0, under the player's x of -1.5.
        Box(Make("floor", null, -1.5f, -0.5f, 0), 3, 1, 5);
        // Each array holds one column, of kinds 1 to 4.
        r.stolbs1 = new[] { Column(1) };
        r.stolbs2 = new[] { Column(2) };
        r.stolbs3 = new[] { Column(3) };
        r.stolbs4 = new[] { Column(4) };
    }

    /// <summary>A column 12 high: its number three children deep, walls with "blok" triggers on both
    /// sides, as many spikes tagged "end" as its kind, and a "score" trigger with its Text.</summary>
    static Transform Column(int kind)
    {
        Transform root = Make("stolb" + kind, prefabs).transform;
        Txt("number", Make("board", Make("sign", root, 0, 11.5f, 0).transform).transform);
        // The walls' inner faces are at z ±2, and their triggers reach z ±1.9.
        Solid("wall", "blok", root, 0, 6, -2.5f, 1, 12, 1);
        Solid("wall", "blok", root, 0, 6, 2.5f, 1, 12, 1);
        // The spikes spread up the column and alternate sides: kind 4 puts them at y 4, 6, 8 and
        // 10; kind 1 puts one at y 4 on the -z side.
        for (int i = 0; i < kind; i++) Solid("spike", "end", root, 0, 4 + 8f * i / kind, i % 2 == 0 ? -1.6f : 1.6f, 1, 0.6f, 0.8f);
        // It spans z -1.7 to 1.7 near the column's top, with a "+1" Text two levels under it.
        GameObject score = Trigger("score", "score", root, 0, 11, 0, 1, 1, 3.4f);
        Txt("text", Make("sign", score.transform).transform, "+1");
        return root;
    }
}
