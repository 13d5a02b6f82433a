using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example as from a fresh start and drives it by typed lines.</summary>
public class Play
{
    public readonly Game Game;
    readonly float turn;

    public Play(string scene = "Play", string controller = null)
    {
        Console.SetError(TextWriter.Null);
        BotAim.kill = 0;
        BotAimwpos.BazaKill = 0;
        BotAimwpos12.BazaKille = 0;
        GodPlayerCodw.Money = 0;
        STRELBA.patroni_dla_APTECHKI = 5;
        Application.quitRequested = false;
        SceneManager.requested = null;
        Game = new Game(scene, controller);
        // Degrees of turn for one unit of the mouse axes in a 0.02 s frame.
        turn = controller == "Player" || controller == "ResourceGatherer" ? 2 : controller == "PlayerController" ? 10 : 1;
    }

    public string Line(string line) => Game.Line(line);

    /// <summary>Runs the line until the condition holds, at most the given number of times.</summary>
    public void Until(Func<bool> done, string line = "", int most = 5000)
    {
        for (int i = 0; i < most && !done(); i++) Line(line);
        Assert.True(done(), "not reached: " + line);
    }

    public static IEnumerable<T> All<T>() where T : Component => Engine.Scene.Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

    public static T One<T>() where T : Component => All<T>().First();

    public static GameObject Player => Engine.Scene.First(o => o.tag == "Player");

    public static GameObject Thing(string tag) => Engine.Scene.First(o => o.tag == tag);

    /// <summary>Money gained or spent since the given sum, less STRELBA's 5 a second: kills pay and
    /// turrets cost hundreds, and the waits of these tests are shorter than 20 seconds.</summary>
    public static float Paid(float since)
    {
        float change = GodPlayerCodw.Money - since;
        return change - (change % 100 + 100) % 100;
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static Transform Head => Player.transform.Find("head");

    /// <summary>Turns the head toward the point with the mouse in one frame, then holds the keys given for
    /// one more: the controllers turn the head before the body, so the view settles a frame later.</summary>
    public void Aim(Vector3 point, string keys = "")
    {
        var d = point - Head.position;
        var f = Head.forward;
        double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI - Math.Atan2(f.x, f.z) * 180 / Math.PI;
        double pitch = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI - Math.Asin(f.y) * 180 / Math.PI;
        yaw = (yaw + 540) % 360 - 180;
        Line(FormattableString.Invariant($"MouseX={yaw / turn:0.####} MouseY={pitch / turn:0.####}"));
        Line(keys);
    }

    /// <summary>Faces the thing and walks up to it until it is within reach of the head.</summary>
    public void Approach(GameObject thing, float reach = 2.5f)
    {
        Aim(thing.transform.position);
        Until(() => Vector3.Distance(Head.position, thing.transform.position) < reach, "Vertical=1");
    }

    /// <summary>The BotAim whose points lie apart walks a route; the others stand.</summary>
    public static bool Patrols(BotAim bot) => Vector3.Distance(bot.points[0].transform.position, bot.points[1].transform.position) > 1;

    /// <summary>Shoots BotAims with the pistol, nearest first, reloading when empty, until that many have
    /// died; the patrolling one is left alone.</summary>
    public void ShootBotAims(int kills)
    {
        while (BotAim.kill < kills)
        {
            if (Text("TextMes") == "0/20") Line("R");
            var bot = All<BotAim>().Where(b => !Patrols(b))
                .OrderBy(b => Vector3.Distance(b.transform.position, Player.transform.position)).First();
            Aim(bot.transform.position, "Mouse0");
            Until(() => bot == null, "", 200);
        }
    }

    /// <summary>Buys the turret on the spot at that side (170 or 190 degrees) and returns it.</summary>
    public pyshkaScript BuyTurret(int index)
    {
        var spot = Engine.Scene.Where(o => o.tag == "pyshka").ElementAt(index);
        Aim(spot.transform.position + new Vector3(0, 0.4f, 0));
        Line("E");
        Line("");
        return spot.transform.Find("Pyshcax2").GetComponent<pyshkaScript>();
    }

    /// <summary>Earns the first turret, then lets the turrets clear the first wave.</summary>
    public void ClearFirstWave()
    {
        ShootBotAims(2);
        BuyTurret(0);
        Until(() => GodPlayerCodw.Money >= 200, "x10");
        BuyTurret(1);
        Until(() => BotAimwpos12.BazaKille >= 13, "dt=0.05 x10");
    }
}
