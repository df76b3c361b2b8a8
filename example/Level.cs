/*
 * Builds one playable scene from the game's scripts and drives it from text commands. Make,
 * Effect, Enemy and Pickup create objects outside the scene. Engine.Add then puts the listed roots
 * and their children in the scene and runs Awake, and Place copies fresh pickup templates in with
 * Instantiate. Objects that are only assigned to fields, such as bullets, explosions and drops,
 * stay out of the scene as templates. Play turns each line into Input state. Only a wait advances
 * frames, through Wait and Engine.Step, and Report then prints the global state, the HUD texts and
 * the scene's objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one level's scene in code from the game's scripts, with their inspector fields set as a
/// level sets them, and plays it from the player's touches. Art and sound are blank placeholders.
/// </summary>
public static class Level
{
    /// <summary>
    /// One frame's length in seconds. Wait plays round(seconds / Frame) frames, so wait 0.5 plays
    /// 30 frames, and a wait shorter than half a frame plays none.
    /// </summary>
    const float Frame = 1 / 60f;

    public static void Build()
    {
        var cameraObj = Make("Main Camera", "MainCamera");
        cameraObj.transform.position = new Vector3(0, 0, -10);
        cameraObj.AddComponent<ShakeCamera>().cam = cameraObj.AddComponent<Camera>();

        var background = Make("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<RandomBG>().spriteBg = Sprites("bg", 3);

        // Report finds this object by the GameController tag. Its Awake stores the object tagged
        // Player in G_V_C.gameObjCharacter, so the ship below must carry that tag.
        var controllerObj = Make("GameController", "GameController");
        var controller = controllerObj.AddComponent<GameController>();
        controller.soundNoBoom = new AudioClip { name = "noBoom" };
        controller.boomText = Make("BoomText", parent: controllerObj).AddComponent<Text>();
        controller.gemText = Make("GemText", parent: controllerObj).AddComponent<Text>();
        controller.comboText = Make("ComboText", parent: controllerObj).AddComponent<Text>();

        var ship = Make("Ship", "Player");
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<Collider2D>();
        var player = ship.AddComponent<PlayerController>();
        player.boundary = new Boundary { xMin = -2.5f, xMax = 2.5f, yMin = -4.5f, yMax = 4f };
        player.boom = new[] { Effect("Bomb", 1), Effect("Bomb15", 1), Effect("Bomb16", 1) };
        player.baohu = Effect("Shield", 3);
        var trail = ship.AddComponent<TrailCengji>();
        trail.isUI = false;
        trail.order = 5;

        // y is an offset from the parent, because Make adds the parent's world position: with the
        // ship at the origin, the gun sits at (0, 0.6).
        var gun = Make("Gun", parent: ship, y: 0.6f).AddComponent<ShootBulets>();
        // Seventeen bullet templates, Bullet0 to Bullet16, each tagged PlaneBullets with a 0.2
        // collider and a 0.3 second limit, plus seventeen muzzle flashes; Report counts scene
        // objects whose names start with Bullet.
        gun.bullets = Enumerable.Range(0, 17).Select(i => Effect("Bullet" + i, 0.3f, "PlaneBullets", 0.2f)).ToArray();
        gun.fireDonghua = Enumerable.Range(0, 17).Select(i => Effect("Muzzle" + i, 0.1f)).ToArray();

        var skills = Make("Skills", parent: ship, y: 0.6f).AddComponent<SkillController>();
        // Range(1, 12) makes Skill1 to Skill12, so index 1 below is Skill2 and index 9 is Skill10,
        // the ones given SKill02 and Skill10Jiguang.
        skills.skillsObj = Enumerable.Range(1, 12).Select(i => Effect("Skill" + i, 2)).ToArray();
        skills.skillsObj[1].AddComponent<SKill02>().skillGameObj = Effect("Blast", 0.3f, "PlaneBullets", 0.4f);
        var jiguang = skills.skillsObj[9].AddComponent<Skill10Jiguang>();
        jiguang.kaihuoGameObj = Make("Kaihuo", parent: jiguang.gameObject, active: false);
        jiguang.fasheGameObj = Make("Fashe", parent: jiguang.gameObject, active: false);

        var xline = Make("Xline", parent: ship, y: 0.6f).AddComponent<XlineController>();
        // Report looks the beam up by the name Beam with First, so no other scene object may take
        // that name before it.
        xline.xlineObj = Make("Beam", parent: xline.gameObject, active: false);
        var beam = xline.xlineObj.AddComponent<XRaycastshoot>();
        beam.direction = new Vector2(0, 1);
        beam.baozhaObj = Effect("BeamHit", 1);
        // Effect makes BeamAnimation as a root at the origin. Setting its parent keeps that world
        // position, and switching it off lets it enter the scene with the ship but stay idle.
        xline.donghuaObj = Effect("BeamAnimation", 0);
        xline.donghuaObj.transform.parent = xline.transform;
        xline.donghuaObj.SetActive(false);
        Make("Magnet", "Citie", ship).AddComponent<Collider2D>().radius = 3;

        var enemy = Enemy("Enemy1", 0, 2, 20);
        enemy.AddComponent<chaoxiang>();
        var boss = Enemy("Boss", -1.5f, 3.5f, 60).GetComponent<UnitStateProperty>();
        boss.isBoss = true;
        boss.deadCleanObj = Effect("Clean", 0.5f);
        boss.isDeadTwice = true;
        boss.siwangObj = Effect("SecondBlast", 1);
        boss.isCreatSuipian = true;
        boss.suipian = Effect("Fragment", 1);
        boss.suipianN = 3;
        var turret = Make("Turret", x: 2, y: 3).AddComponent<chaoxiang2>();
        turret.lookTarget = enemy.transform;
        turret.rotateSpeed = 2;
        var target = Effect("Target", 0, "Untagged", 0.5f);
        target.transform.position = new Vector3(-2, -2.4f, 0);
        target.AddComponent<HitMoveUp>();

        // Add puts every root and child in the scene before any Awake runs, so GameController's
        // Awake finds the ship by tag whatever order the roots are listed in.
        Engine.Add(cameraObj, background, controllerObj, ship, enemy, boss.gameObject, turret.gameObject, target);
        // Each Place builds a fresh pickup template, and Instantiate copies it into the scene at
        // the given point, running the copy's Awake; the template itself never enters the scene.
        Place(ItemGet.ItemStyle.gasAdd, -2.2f, 2.5f);
        Place(ItemGet.ItemStyle.gasAdd5, -2.2f, 3);
        Place(ItemGet.ItemStyle.boomAdd, 2.2f, 2.5f);
        Place(ItemGet.ItemStyle.powerAdd, 2.2f, 3);
        Place(ItemGet.ItemStyle.item2, 2.2f, 3.5f);
    }

    /// <summary>Reads one line of input: down X Y, move X Y, up, or wait S.</summary>
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A word that does not parse becomes NaN, which makes the whole line unreadable: "down 10
        // x" gives [10, NaN] and falls through to the last branch.
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        bool readable = words.Length > 0 && !numbers.Any(float.IsNaN);
        if (readable && (words[0] == "down" || words[0] == "move") && numbers.Length == 2)
        {
            // A down only ever sets held, and a move only shifts the point. Input.NextFrame turns
            // held into a press at the next Step, so "down 1 2" then "up" with no wait between
            // them gives no press at all.
            Input.mouseHeld |= words[0] == "down";
            Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
        }
        else if (readable && words[0] == "up" && numbers.Length == 0)
        {
            Input.mouseHeld = false;
        }
        else if (readable && words[0] == "wait" && numbers.Length == 1)
        {
            Wait(numbers[0]);
            Report();
        }
        else
        {
            Console.WriteLine("cannot read: " + line);
        }
    }

    /// <summary>Plays seconds at 60 frames a second.</summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Engine.Step(Frame);
        }
    }

    static void Report()
    {
        var hud = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        Console.WriteLine($"t={Time.time:0.00}s ship {G_V_C.gameObjCharacter.transform.position} camera {Camera.main.transform.position}");
        Console.WriteLine($"  HUD bombs '{hud.boomText.text}' gems '{hud.gemText.text}' combo '{hud.comboText.text}'");
        Console.WriteLine($"  bombs {G_V_C.boomV} energy {G_V_C.skillTime}/{G_V_C.mpTotal} power {G_V_C.equiment1Lv} weapon {G_V_C.equiment2Lv} score {G_V_C.surScore}");
        var beam = Engine.Objects.First(g => g.name == "Beam");
        Console.WriteLine($"  bullets {Engine.Objects.Count(g => g.name.StartsWith("Bullet"))} beam "
            + (beam.activeInHierarchy ? $"on, to {beam.transform.localScale.y / 102:0.00}" : "off")
            + $" target {Engine.Objects.First(g => g.name == "Target").transform.position}");
        // List keeps each scene object for which the selector returns a component; a missing
        // component is null, and null converts to false.
        Console.WriteLine("  enemies: " + List(g => g.GetComponent<UnitStateProperty>()));
        Console.WriteLine("  pickups: " + List(g => g.GetComponent<ItemGet>()));
    }

    static string List(Func<GameObject, Component> has) =>
        string.Join(", ", Engine.Objects.Where(g => has(g)).Select(g => $"{g.name} {g.transform.position}"));

    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        // An Object converts to false when it is null or destroyed, so a destroyed parent is
        // treated as no parent.
        if (parent)
        {
            // Adding the parent's world position makes x and y offsets from it, but the offset is
            // not turned by the parent's rotation; setting the parent afterwards keeps this world
            // position.
            g.transform.position += parent.transform.position;
            g.transform.parent = parent.transform;
        }
        g.SetActive(active);
        return g;
    }

    static Sprite[] Sprites(string name, int n) =>
        Enumerable.Range(0, n).Select(i => new Sprite { name = name + i }).ToArray();

    /// <summary>An animated placeholder that removes itself after seconds (0: never), with a collider of radius if set.</summary>
    public static GameObject Effect(string name, float seconds, string tag = "Untagged", float radius = 0)
    {
        var g = Make(name, tag);
        g.AddComponent<SpriteRenderer>();
        var animation = g.AddComponent<ZhenDonghua>();
        animation.spriteZhen = Sprites(name, 2);
        animation.isTimeLimit = seconds > 0;
        animation.limitTime = seconds;
        if (radius > 0)
        {
            g.AddComponent<Collider2D>().radius = radius;
        }
        return g;
    }

    static GameObject Enemy(string name, float x, float y, float hp)
    {
        var g = Effect(name, 0, "Enemys", 0.6f);
        g.transform.position = new Vector3(x, y, 0);
        var unit = g.AddComponent<UnitStateProperty>();
        unit.hp = hp;
        unit.dropGoldsPr = 100;
        unit.dropGoldsPr5 = 30;
        unit.dropN = 3;
        // Each Enemy call builds its own pickup templates, so the enemy and the boss share none.
        unit.gas = Pickup(ItemGet.ItemStyle.gasAdd);
        unit.gas5 = Pickup(ItemGet.ItemStyle.gasAdd5);
        unit.dropItemsPr = 100;
        unit.dropItemsId = new[] { Pickup(ItemGet.ItemStyle.boomAdd), Pickup(ItemGet.ItemStyle.randomItem) };
        unit.siwangBaozhaObj = Effect("Explosion", 0.5f);
        unit.isPorB = true;
        unit.dropP = Pickup(ItemGet.ItemStyle.powerAdd);
        unit.dropB = Pickup(ItemGet.ItemStyle.boomAdd);
        unit.deathTime = 0.5f;
        return g;
    }

    public static GameObject Pickup(ItemGet.ItemStyle style)
    {
        // The object is named after its style, for example gasAdd, and that name is what Report's
        // pickups line shows.
        var g = Make(style.ToString(), "Untagged");
        g.AddComponent<Collider2D>().radius = 0.3f;
        g.AddComponent<GotoCharacter>().speed = 5;
        var item = g.AddComponent<ItemGet>();
        item.itemStyle = style;
        item.ziPowerUpCn = Effect("PowerUpLabelCn", 1);
        item.ziPowerUpEn = Effect("PowerUpLabelEn", 1);
        item.gasUI = Effect("GemLabel", 1);
        item.soundGetPower = new AudioClip { name = "getPower" };
        item.soundGetBoom = new AudioClip { name = "getBomb" };
        item.soundGetWeapon = new AudioClip { name = "getWeapon" };
        item.soundGetGas = new AudioClip { name = "getGem" };
        item.soundGetGas5 = new AudioClip { name = "getGem5" };
        return g;
    }

    static void Place(ItemGet.ItemStyle style, float x, float y) =>
        UnityEngine.Object.Instantiate(Pickup(style), new Vector3(x, y, 0), Quaternion.identity);
}
