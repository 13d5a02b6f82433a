/*
 * Builds each scene in code. Any scene other than Play gets a single ButtonFX with its audio
 * source and clips. Play lays out the floor, the player with its head and gun hole, the UI labels
 * and scrollbar, the ring of tagged things, two hidden turrets, the portal, 36 BotAims and two
 * waves of bots. Small helpers place boxes, children and prefab bullets, and Around turns a yaw
 * and a distance into a position. The controller name chooses which script drives the player and
 * receives the shared objects.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code with the field values a scene would hold. The player stands at the
/// middle of the floor looking along +z; the things to interact with stand around it, the BotAims
/// ahead, the two waves behind, beyond the turret spots.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The floor is a box 1 high centred at 19.5, so its top face is at 20.
    /// </summary>
    public const float FloorTop = 20;
    /// <summary>
    /// The player box is 2 high, so a centre at y 21 puts its bottom on FloorTop.
    /// </summary>
    public static readonly Vector3 Start = new Vector3(0, 21, 0);
    /// <summary>The tags on the ring around the player, 6 units away, from 60 degrees right of ahead on.</summary>
    public static readonly string[] Ring = { "door", "Cosmos", "Z+", "Z-", "Z++", "Z--", "box", "coin", "coin1", "coin2", "Vixod" };

    public static void Build(string scene, string controller)
    {
        if (scene == "Play") Play(controller);
        else Buttons();
    }

    static void Buttons()
    {
        var fx = new GameObject("ButtonFX").AddComponent<ButtonFX>();
        fx.SfxSource = fx.gameObject.AddComponent<AudioSource>();
        fx.hoverFx = new AudioClip("hover");
        fx.clickFx = new AudioClip("click");
    }

    /// <summary>
    /// Yaw is in degrees, clockwise from +z seen from above, with x from the sine and z from the
    /// cosine: Around(90, 6) is (6, 21, 0) and Around(180, 15) is about (0, 21, -15).
    /// </summary>
    public static Vector3 Around(float yaw, float distance, float y = 21)
    {
        double r = yaw * Math.PI / 180;
        return new Vector3((float)(Math.Sin(r) * distance), y, (float)(Math.Cos(r) * distance));
    }

    static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        o.AddComponent<Collider>().size = size;
        return o;
    }

    /// <summary>
    /// Parenting comes first so that local is measured from the parent's position and rotation.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 local)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent.transform);
        o.transform.localPosition = local;
        return o;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>
    /// A prefab stays out of the scene; the bullets in play are its Instantiate clones, without
    /// gravity so they fly straight.
    /// </summary>
    static Transform Bullet(string tag)
    {
        var o = Box(tag, tag, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
        o.prefab = true;
        o.AddComponent<Rigidbody>().useGravity = false;
        return o.transform;
    }

    /// <summary>
    /// Each point is a plain GameObject named point that holds only a position.
    /// </summary>
    static GameObject[] Points(params Vector3[] at) => Array.ConvertAll(at, p => new GameObject("point") { transform = { position = p } });

    /// <summary>A bot's body with its look pivot and the hole in front of it.</summary>
    static GameObject Bot(string name, Vector3 at, out GameObject pivot, out GameObject hole)
    {
        var bot = Box(name, "Untagged", at, new Vector3(1, 2, 1));
        bot.AddComponent<NavMeshAgent>();
        // The pivot sits 0.6 above the body's centre, like the player's head, and the hole sits 1
        // unit ahead along the pivot's forward.
        pivot = Child(bot, "BotLookPivot", new Vector3(0, 0.6f, 0));
        hole = Child(pivot, "hole", new Vector3(0, 0, 1));
        return bot;
    }

    /// <summary>
    /// Two points, 0.1 to each side of at along x.
    /// </summary>
    static GameObject[] Still(Vector3 at) => Points(at - new Vector3(0.1f, 0, 0), at + new Vector3(0.1f, 0, 0));

    static void Play(string controller)
    {
        Box("floor", "floor", new Vector3(0, FloorTop - 0.5f, 0), new Vector3(100, 1, 100));
        new GameObject("GameControl").AddComponent<GameControl>();
        var player = Box("Player", "Player", Start, new Vector3(1, 2, 1));
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var head = Child(player, "head", new Vector3(0, 0.6f, 0));
        var gunHole = Child(head, "hole", new Vector3(0, 0, 0.8f));
        var textPlay = Label("TextPlay");
        var textMes = Label("TextMes");
        var infoText = Label("infoText");
        var hpBar = new GameObject("hpBar").AddComponent<Scrollbar>();
        var money = Label("Money");
        money.gameObject.AddComponent<NewBehaviourScript>().Mones = money;
        // Most spans z 50 to 70 and Most1 spans z 70 to 90, both 4 wide, ahead of the player.
        var most = Box("Most", "Untagged", new Vector3(0, FloorTop, 60), new Vector3(4, 1, 20));
        var most1 = Box("Most1", "Untagged", new Vector3(0, FloorTop, 80), new Vector3(4, 1, 20));
        // Inactive objects are out of the scene: they get no collisions and no messages until
        // something sets them active.
        most.active = most1.active = false;
        var waveMarker = new GameObject("WaveMarker");

        for (int i = 0; i < Ring.Length; i++)
        {
            // Yaw 60 + 24i runs from 60 (door) to 300 (Vixod), leaving the 120 degrees ahead free;
            // yron at 40 and the portal at -40 stand in that gap.
            var thing = Box(Ring[i], Ring[i], Around(60 + 24 * i, 6), new Vector3(1, 2, 1));
            // Only door and Cosmos get an Animator.
            if (i < 2) thing.AddComponent<Animator>();
            if (Ring[i] == "box") thing.AddComponent<Rigidbody>();
        }
        // One prefab serves both turrets.
        var turretBullet = Bullet("pula2");
        foreach (float yaw in new[] { 170f, 190f })
        {
            // Yaw 170 and 190 at 15 units put the spots at about (±2.6, 21, -14.8), behind the
            // player.
            var spot = Box("pyshka", "pyshka", Around(yaw, 15), new Vector3(1, 2, 1));
            var turret = Child(spot, "Pyshcax2", new Vector3(0, 1.5f, 0));
            turret.AddComponent<Collider>();
            // The turret starts inactive, so Engine sends it no Start or Update until it is
            // activated.
            turret.active = false;
            var script = turret.AddComponent<pyshkaScript>();
            turret.AddComponent<AudioSource>();
            script.tower = Child(turret, "tower", Vector3.zero);
            script.hole = Child(script.tower, "hole", new Vector3(0, 0, 0.8f));
            script.bullet = turretBullet;
            script.ShotSound = new AudioClip("ShotSound");
        }
        Box("yron", "yron", Around(40, 6), new Vector3(1, 2, 1));
        var portalExit = new GameObject("exit");
        portalExit.transform.position = new Vector3(30, 21, -30);
        var gate = Box("portal", "Untagged", Around(-40, 6), new Vector3(1, 2, 1));
        // As a trigger, the portal gets OnTriggerEnter instead of collision messages, and Land
        // never rests a body on it.
        gate.GetComponent<Collider>().isTrigger = true;
        gate.AddComponent<portal>().outportal = portalExit;

        var pulaBota = Bullet("PulaBota");
        var pulaBota2 = Bullet("PulaBota2");
        // 36 BotAims: two straight ahead, one patrolling on the left, the rest on an arc ahead.
        for (int i = 0; i < 36; i++)
        {
            // Bots 0 and 1 stand at z 85 and 92 on the bridge line. Bot 2 stands at (-115, 21,
            // -60), with its points running to z 60. Bots 3 to 35 sit on a 100-unit arc from yaw
            // -24 to 24 in steps of 1.5.
            var at = i < 2 ? new Vector3(0, 21, 85 + 7 * i) : i == 2 ? new Vector3(-115, 21, -60) : Around(-24 + 1.5f * (i - 3), 100);
            var bot = Bot("BotAim", at, out var pivot, out var hole).AddComponent<BotAim>();
            // Only the BotAims get Hp set here.
            bot.Hp = 5;
            (bot.player, bot.hole, bot.BotLookPivot, bot.bullet) = (player, hole, pivot, pulaBota);
            bot.points = i == 2 ? Points(new Vector3(-115, 21, -60), new Vector3(-115, 21, 60)) : Still(at);
        }
        // The base wave, then the first wave 8 units in front of it: turrets aim at the last enemy in
        // range, and a bullet that hits the first row is gone before it reaches the second.
        for (int i = 0; i < 20; i++)
        {
            // 20 bots from x -9.5 to 9.5, 1 apart, at z -92.
            var at = new Vector3(-9.5f + i, 21, -92);
            var bot = Bot("BotAimwpos", at, out var pivot, out var hole).AddComponent<BotAimwpos>();
            (bot.player, bot.hole, bot.BotLookPivot, bot.bullet, bot.points) = (player, hole, pivot, pulaBota2, Still(at));
        }
        for (int i = 0; i < 13; i++)
        {
            // 13 bots from x -9 to 9, 1.5 apart, at z -84.
            var at = new Vector3(-9 + 1.5f * i, 21, -84);
            var bot = Bot("BotAimwpos12", at, out var pivot, out var hole).AddComponent<BotAimwpos12>();
            (bot.player, bot.hole, bot.BotLookPivot, bot.bullet, bot.points) = (player, hole, pivot, pulaBota, Still(at));
        }

        // null gives the default GodPlayerCodw with STRELBA; each other name adds one controller,
        // and an unknown name throws, which Program prints.
        switch (controller)
        {
            case null:
                var god = player.AddComponent<GodPlayerCodw>();
                (god.TextPlay, god.TextMes, god.infoText, god.hpBar) = (textPlay, textMes, infoText, hpBar);
                (god.Most, god.Most1, god.WaveMarker, god.headCamera, god.speed) = (most, most1, waveMarker, head, 10);
                (god.KosmoCorabll, god.Sirena) = (new AudioClip("KosmoCorabll"), new AudioClip("Sirena"));
                var gun = player.AddComponent<STRELBA>();
                (gun.TextMes, gun.MonetkyText, gun.bullet, gun.hole) = (textMes, money, Bullet("Pula"), gunHole);
                gun.pistol = Child(head, "pistol", Vector3.zero);
                gun.rifle = Child(head, "rifle", Vector3.zero);
                gun.AWTOMAT = Child(head, "AWTOMAT", Vector3.zero);
                // The same Aptechka object is handed to both scripts.
                gun.Aptechka = god.Aptechka = Child(head, "Aptechka", Vector3.zero);
                (gun.pistolSound, gun.dropSound) = (new AudioClip("pistolSound"), new AudioClip("dropSound"));
                break;
            case "Player":
                var walker = player.AddComponent<Player>();
                (walker.head, walker.infoText, walker.bridge, walker.bridge1, walker.speed) = (head, infoText, most, most1, 10);
                break;
            case "ResourceGatherer":
                var gatherer = player.AddComponent<ResourceGatherer>();
                (gatherer.head, gatherer.infoText, gatherer.bridge, gatherer.bridge1, gatherer.speed) = (head, infoText, most, most1, 10);
                break;
            case "PlayerController":
                var runner = player.AddComponent<PlayerController>();
                (runner.head, runner.infoText, runner.bridge, runner.bridge1, runner.speed) = (head, infoText, most, most1, 10);
                runner.TextPlay = textPlay;
                break;
            case "FirstPersonController":
                var mover = player.AddComponent<FirstPersonController>();
                (mover.headCamera, mover.speed) = (head, 10);
                break;
            default:
                throw new ArgumentException("controller: Player, ResourceGatherer, PlayerController or FirstPersonController");
        }
    }
}
