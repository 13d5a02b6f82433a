/*
 * Xunit tests that start game scenes through Play and drive them with typed input lines, such as
 * "Vertical=1 x50" for 50 frames of holding forward, or "dt=0.05" for a longer frame. They then
 * check positions, on-screen texts, played sounds, money and kill counters. Play's constructor
 * resets the static counters and money, so each test starts from zero. Helpers such as Until, Aim,
 * Approach, ShootBotAims and BuyTurret build longer scenarios out of these lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Reads currentHp from the first GodPlayerCodw in the current scene, so it only has a value
    /// after a Play has started a scene.
    /// </summary>
    static float Hp => Play.One<GodPlayerCodw>().currentHp;

    /// <summary>
    /// Each row gives the scene to start, the button clicked and the scene that click must load.
    /// </summary>
    [Theory]
    [InlineData("Menu", "GameClic", "Play")]
    [InlineData("Menu", "AboutGameClic", "v")]
    [InlineData("Menu", "Avtor", "Avtor")]
    [InlineData("v", "MenuVClic", "Menu")]
    public void MenuButtonsLoadTheirScenesWithSounds(string scene, string button, string loaded)
    {
        var play = new Play(scene);
        // The hover and click asserts expect AudioSource.played to hold the sounds of the latest
        // line.
        play.Line("hover");
        Assert.Equal(new[] { "hover" }, AudioSource.played);
        play.Line("click " + button);
        Assert.Equal(loaded, play.Game.Scene);
        Assert.Contains("click", AudioSource.played);
    }

    [Fact]
    public void ExitQuits()
    {
        var play = new Play("Menu");
        play.Line("click ExitClic");
        Assert.True(play.Game.Quit);
    }

    [Fact]
    public void PlayerWalksTurnsJumpsAndLosesOffTheFloor()
    {
        var play = new Play();
        var body = Play.Player.GetComponent<Rigidbody>();
        // 50 frames of 0.02 s make one second, and the player covers about 10 units in it.
        play.Line("Horizontal=1 x50");
        Assert.InRange(Play.Player.transform.position.x, 9.5f, 10.5f);
        // With the default controller one mouse unit turns one degree, so this turns the view 90
        // degrees and forward becomes +x, while z stays near 0.
        play.Line("MouseX=90");
        play.Line("Vertical=1 x50");
        Assert.InRange(Play.Player.transform.position.x, 19.5f, 20.5f);
        Assert.InRange(Play.Player.transform.position.z, -0.1f, 0.1f);
        play.Line("Space");
        Assert.True(body.velocity.y > 9);
        play.Until(() => body.velocity.y <= 0);
        // A second Space at the top of the jump must add no upward speed.
        play.Line("Space");
        Assert.True(body.velocity.y <= 0);
        // Once the body is back down, ten more frames must leave it resting on the floor at height
        // 21.
        play.Until(() => Play.Player.transform.position.y <= 21.001f);
        play.Line("x10");
        Assert.Equal(21, Play.Player.transform.position.y, 2);
        // Walking on until the scene becomes Proigris checks that leaving the floor loses the game
        // and shows the cursor again.
        play.Until(() => play.Game.Scene == "Proigris", "Vertical=1");
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void HitsCostHealthAndTheBarFollowsUntilLost()
    {
        var play = new Play();
        play.Line("");
        // Touching the thing tagged yron costs 8 of 100 Hp, and the bar's size follows as Hp/100,
        // so 92 gives 0.92.
        play.Approach(Play.Thing("yron"), 1.2f);
        Assert.Equal(92, Hp);
        Assert.Equal(0.92f, Play.One<Scrollbar>().size, 3);
        // The next hit also costs 8, from 92 down to 84.
        play.Aim(new Vector3(0, 21, 85));
        play.Line("Vertical=1 x20");
        play.Until(() => Hp < 92);
        Assert.Equal(84, Hp);
        Assert.Equal(0.84f, Play.One<Scrollbar>().size, 3);
        play.Until(() => play.Game.Scene == "Proigris");
    }

    [Fact]
    public void MedkitHealsBelowFullAndRefillsForMoney()
    {
        var play = new Play();
        // Alpha4 selects the medkit. Using it at full Hp leaves both the count at 5/5 and Hp at
        // 100.
        play.Line("Alpha4");
        play.Line("Mouse0");
        Assert.Equal("5/5", Play.Text("TextMes"));
        Assert.Equal(100, Hp);
        play.Line("Alpha1");
        // After the 8 Hp hit, the medkit raises Hp from 92 to 162, which is 70 more, and the count
        // drops to 4/5.
        play.Approach(Play.Thing("yron"), 1.2f);
        play.Line("Alpha4");
        play.Line("Mouse0");
        Assert.Equal(162, Hp);
        Assert.Equal("4/5", Play.Text("TextMes"));
        play.Line("");
        // Pressing R with no money does not refill the kit.
        play.Line("R");
        Assert.Equal("4/5", Play.Text("TextMes"));
        play.Line("Alpha1");
        // 21 kills pay enough for the 2000 that the refill costs.
        play.ShootBotAims(21);
        float money = GodPlayerCodw.Money;
        play.Line("Alpha4");
        play.Line("R");
        Assert.Equal("5/5", Play.Text("TextMes"));
        Assert.Equal(money - 2000, GodPlayerCodw.Money);
        // 400 one-second frames earn about 2000 more, so when the next R leaves the money
        // unchanged, the cause is the full kit and not a lack of money.
        play.Line("x400 dt=1");
        money = GodPlayerCodw.Money;
        play.Line("R");
        Assert.True(money >= 2000);
        Assert.Equal(money, GodPlayerCodw.Money);
    }

    [Fact]
    public void StoryRunsAndTheWavesEndInWin()
    {
        var play = new Play();
        play.Line("x50");
        Assert.StartsWith("Вы были пиратом", Play.Text("TextPlay"));
        Assert.Equal(new[] { "KosmoCorabll" }, AudioSource.played);
        // 400 frames are eight seconds, and the second story text starts without a sound.
        play.Line("x400");
        Assert.StartsWith("вы потратили", Play.Text("TextPlay"));
        Assert.Empty(AudioSource.played);
        play.Line("x400");
        Assert.Equal(new[] { "Sirena" }, AudioSource.played);
        Assert.True(GameObject.Find("WaveMarker") != null);
        // The turrets clear the first wave, after which the next line swaps the text and removes
        // WaveMarker.
        play.ClearFirstWave();
        play.Line("");
        Assert.Equal("молодец солдат, но враги уже едут,ставь турельки", Play.Text("TextPlay"));
        Assert.True(GameObject.Find("WaveMarker") == null);
        // Waits until the scene becomes Win; by then the base kill counter stands at 20.
        play.Until(() => play.Game.Scene == "Win", "dt=0.05 x10");
        Assert.Equal(20, BotAimwpos.BazaKill);
    }

    [Fact]
    public void DoorsAndSoundPanelsAnswerE()
    {
        var play = new Play();
        // Each door-like thing opens on E. The empty line releases E, so the following E is a new
        // press and closes it again.
        foreach (var (tag, flag) in new[] { ("door", "IsOpen"), ("Cosmos", "IsCosmos") })
        {
            var animator = Play.Thing(tag).GetComponent<Animator>();
            play.Aim(animator.transform.position, "E");
            Assert.True(animator.GetBool(flag));
            play.Line("");
            play.Line("E");
            Assert.False(animator.GetBool(flag));
        }
        var sound = Play.Player.GetComponent<AudioSource>();
        // Each panel shows its prompt in infoText when looked at. After E, the volume must be, in
        // order: 0 for off, 0.1 for one step up, 0 for one step down, and 1 for on.
        foreach (var (tag, prompt, volume) in new[] { ("Z--", " [E] выключить звук", 0f), ("Z+", " [E] Увеличить звук", 0.1f), ("Z-", " [E] Уменьшить звук", 0f), ("Z++", " [E] включить звук", 1f) })
        {
            play.Aim(Play.Thing(tag).transform.position);
            Assert.Equal(prompt, Play.Text("infoText"));
            play.Line("E");
            Assert.Equal(volume, sound.volume, 3);
        }
    }

    [Fact]
    public void BoxFollowsTheCameraWhileEIsHeld()
    {
        var play = new Play();
        var box = Play.Thing("box");
        play.Aim(box.transform.position);
        Assert.Equal("[E] взять предмет", Play.Text("infoText"));
        var before = box.transform.position;
        // The box follows only while E is held: the held line turns the view by 20 units for two
        // frames, and the box moves more than 2 units and goes kinematic.
        play.Line("E");
        play.Line("E MouseX=20 x2");
        Assert.True(Vector3.Distance(before, box.transform.position) > 2);
        Assert.True(box.GetComponent<Rigidbody>().isKinematic);
        // Releasing E unparents the box and gives it back to physics, so it falls and rests at
        // height 21.
        play.Line("");
        Assert.Null(box.transform.parent);
        Assert.False(box.GetComponent<Rigidbody>().isKinematic);
        play.Line("x20");
        Assert.Equal(21, box.transform.position.y, 2);
    }

    [Fact]
    public void TurretIsBoughtOnceAndFires()
    {
        var play = new Play();
        // With no money, buying leaves the turret inactive and infoText shows ".".
        Assert.False(play.BuyTurret(0).gameObject.active);
        Assert.Equal(".", Play.Text("infoText"));
        play.ShootBotAims(2);
        float money = GodPlayerCodw.Money;
        var turret = play.BuyTurret(0);
        Assert.True(turret.gameObject.active);
        // Paid drops the small per-second income. For example, a change of -195 becomes -200,
        // which is the turret's price.
        Assert.Equal(-200, Play.Paid(money));
        money = GodPlayerCodw.Money;
        play.Until(() => BotAimwpos12.BazaKille > 0, "dt=0.05");
        // Each kill by the turret pays 300.
        Assert.Equal(300 * BotAimwpos12.BazaKille, Play.Paid(money));
        play.Line("");
        Assert.Equal("[E] поставить пушку", Play.Text("infoText"));
        money = GodPlayerCodw.Money;
        // A second purchase on the same spot costs nothing, so each turret is bought only once.
        play.BuyTurret(0);
        Assert.Equal(0, Play.Paid(money));
    }

    [Fact]
    public void KillingAll36BotAimsOpensTheBridges()
    {
        var play = new Play();
        var patrol = Play.All<BotAim>().Single(Play.Patrols);
        // ShootBotAims skips the patrolling BotAim, so it has to be hunted down by hand as the
        // 36th kill.
        play.ShootBotAims(35);
        play.Aim(new Vector3(-45, 21, 0));
        play.Until(() => Play.Player.transform.position.x < -44, "Vertical=1");
        play.Until(() => Vector3.Distance(patrol.transform.position, Play.Player.transform.position) < 40);
        play.Aim(patrol.transform.position, "Mouse0");
        play.Until(() => patrol == null);
        Assert.Equal(36, BotAim.kill);
        Assert.False(GameObject.Find("Most") != null);
        // The bridges named Most and Most1 are found only once all 36 are dead and the view is
        // turned down beside the player.
        play.Aim(Play.Player.transform.position + new Vector3(-3, -1, 0));
        Assert.True(GameObject.Find("Most") != null && GameObject.Find("Most1") != null);
    }

    [Fact]
    public void WeaponsSwitchSpendAndReloadForMoney()
    {
        var play = new Play();
        play.Line("Alpha2");
        // Alpha2 and Alpha3 each show their reload price in TextMes, and Alpha3 swaps the rifle
        // for AWTOMAT.
        Assert.Contains("перезарядки(200монет)", Play.Text("TextMes"));
        play.Line("Alpha3");
        Assert.Contains("перезарядки(300монет)", Play.Text("TextMes"));
        Assert.True(GameObject.Find("AWTOMAT") != null && GameObject.Find("rifle") == null);
        play.Line("R");
        Assert.Contains("перезарядки", Play.Text("TextMes"));
        play.Line("Alpha1");
        Assert.Equal("20/20", Play.Text("TextMes"));
        // Each pistol shot takes one round and leaves one object tagged Pula in the scene.
        play.Line("Mouse0");
        Assert.Equal("19/20", Play.Text("TextMes"));
        Assert.Single(Engine.Scene, o => o.tag == "Pula");
        play.ShootBotAims(6);
        float money = GodPlayerCodw.Money;
        // After six kills there is money to reload. The three reloads below together take exactly
        // 550.
        play.Line("R");
        Assert.Equal("20/20", Play.Text("TextMes"));
        play.Line("Alpha2");
        play.Line("R");
        Assert.Equal("60/60", Play.Text("TextMes"));
        play.Line("Mouse0");
        Assert.Equal("54/60", Play.Text("TextMes"));
        play.Line("Alpha3");
        play.Line("R");
        Assert.Equal("30/30", Play.Text("TextMes"));
        Assert.Equal(money - 550, GodPlayerCodw.Money);
        // In five 0.1 s frames the automatic fires once per frame, from 30 down to 25. In four
        // 0.05 s frames it fires only twice, from 25 down to 23.
        play.Line("Mouse0 dt=0.1 x5");
        Assert.Equal("25/30", Play.Text("TextMes"));
        play.Line("Mouse0 dt=0.05 x4");
        Assert.Equal("23/30", Play.Text("TextMes"));
    }

    [Fact]
    public void PatrolBotWalksChasesFiresAndPaysOnDeath()
    {
        var play = new Play();
        var bot = Play.All<BotAim>().Single(Play.Patrols);
        var start = bot.transform.position;
        // The patrol walks to its second point and back, and that point lies about 90 units along
        // z from the start.
        play.Until(() => bot.currentPoint == 1, "dt=0.05");
        play.Until(() => bot.currentPoint == 0, "dt=0.05");
        Assert.InRange(bot.transform.position.z - start.z, 89, 91);
        play.Aim(new Vector3(-45, 21, 0));
        play.Until(() => Play.Player.transform.position.x < -44, "Vertical=1");
        float distance = Vector3.Distance(bot.transform.position, Play.Player.transform.position);
        Assert.True(distance < 80);
        // Within one second of the player coming closer than 80, the bot must close in by more
        // than 5 units.
        play.Line("x50");
        Assert.True(Vector3.Distance(bot.transform.position, Play.Player.transform.position) < distance - 5);
        play.Until(() => Hp < 100);
        float money = GodPlayerCodw.Money;
        play.Aim(bot.transform.position, "Mouse0");
        play.Until(() => bot == null);
        // Killing the patrol pays 100 and raises BotAim.kill to 1.
        Assert.Equal(100, Play.Paid(money));
        Assert.Equal(1, BotAim.kill);
    }

    [Fact]
    public void BotAimsBulletCostsABotAimInItsWayTwoHp()
    {
        var play = new Play();
        var front = Play.All<BotAim>().First();
        // The player walks forward past z 13 into the line of fire. A bullet that hits the first
        // BotAim in the scene costs it 2 of its 5 Hp.
        play.Until(() => Play.Player.transform.position.z > 13, "Vertical=1");
        play.Until(() => front.Hp < 5);
        Assert.Equal(3, front.Hp);
    }

    [Fact]
    public void BaseWaveWakesAfterTheFirstWaveAndChases()
    {
        var play = new Play();
        var baseBot = Play.One<BotAimwpos>();
        var start = baseBot.transform.position;
        play.ShootBotAims(2);
        play.BuyTurret(0);
        float money = GodPlayerCodw.Money;
        play.Until(() => BotAimwpos12.BazaKille > 0, "dt=0.05");
        Assert.Equal(300 * BotAimwpos12.BazaKille, Play.Paid(money));
        play.BuyTurret(1);
        // The base bot has not moved while the first wave dies, and it may only start after the
        // 13th kill.
        play.Until(() => BotAimwpos12.BazaKille >= 12, "dt=0.05");
        Assert.Equal(start, baseBot.transform.position);
        play.Until(() => BotAimwpos12.BazaKille >= 13, "dt=0.05");
        // Toward the end of the row, so that its last bot comes within 80 alone.
        var last = Play.All<BotAimwpos>().Last();
        play.Aim(Scenes.Around(120, 20));
        play.Until(() => Vector3.Distance(last.transform.position, Play.Player.transform.position) < 80, "Vertical=1");
        float distance = Vector3.Distance(last.transform.position, Play.Player.transform.position);
        float hp = Hp;
        // The chasing bot's hit costs the player 20 Hp, and the bot must have come more than 3
        // units closer meanwhile.
        play.Until(() => Hp < hp);
        Assert.True(Vector3.Distance(last.transform.position, Play.Player.transform.position) < distance - 3);
        Assert.Equal(hp - 20, Hp);
    }

    [Fact]
    public void TurretShootsAnEnemyInRangeAndTwoHitsSwitchItOff()
    {
        var play = new Play();
        play.ShootBotAims(2);
        var turret = play.BuyTurret(0);
        // A turret with an enemy in range plays ShotSound and spawns an object tagged pula2.
        play.Line("x20");
        Assert.Contains("ShotSound", AudioSource.played);
        Assert.Contains(Engine.Scene, o => o.tag == "pula2");
        // Every enemy steps 1000 units aside, out of the turret's 80.
        foreach (var enemy in Play.One<GameControl>().enemies) enemy.transform.position += new Vector3(1000, 0, 0);
        play.Line("x20");
        Assert.DoesNotContain("ShotSound", AudioSource.played);
        // One shot into the turret leaves it working, and the second one switches it off.
        play.Aim(turret.transform.position, "Mouse0");
        play.Line("x30");
        Assert.True(turret.gameObject.active);
        play.Line("Mouse0");
        play.Line("x30");
        Assert.False(turret.gameObject.active);
    }

    [Fact]
    public void MoneyTextAndPortal()
    {
        var play = new Play();
        play.Line("");
        Assert.Equal("деньги0", Play.Text("Money"));
        // 60 frames are 1.2 seconds, which shows deньги5 as income of 5 a second.
        play.Line("x60");
        Assert.Equal("деньги5", Play.Text("Money"));
        play.ShootBotAims(1);
        play.Line("dt=0");
        Assert.Equal("деньги" + GodPlayerCodw.Money, Play.Text("Money"));
        // Paid rounds the change since the starting 5 to whole hundreds, so one kill counts as
        // 100.
        Assert.Equal(100, Play.Paid(5));
        play.Aim(GameObject.Find("portal").transform.position);
        // Walking into the portal, at most 50 frames, must leave the player within 0.5 of (30, 21,
        // -27).
        play.Until(() => Play.Player.transform.position.x > 0, "Vertical=1", 50);
        Assert.True(Vector3.Distance(new Vector3(30, 21, -27), Play.Player.transform.position) < 0.5f);
    }

    [Theory]
    [InlineData("Player")]
    [InlineData("ResourceGatherer")]
    [InlineData("PlayerController")]
    public void ControllersGatherAndFlipTheBridges(string controller)
    {
        var play = new Play("Play", controller);
        play.Line("");
        Assert.Equal(".", Play.Text("infoText"));
        // Takes a copy of the GUI boxes before gathering, so they can be compared after it.
        var boxes = GUI.boxes.ToList();
        play.Approach(Play.Thing("coin"));
        Assert.Equal("[E] <3 собрать дерево", Play.Text("infoText"));
        play.Line("E");
        play.Line("");
        Assert.Null(GameObject.Find("coin"));
        play.Approach(Play.Thing("coin1"));
        play.Line("E");
        play.Line("");
        // Each of the first two gathers raises the count in one box by one.
        Assert.Equal(new[] { Next(boxes[0]), Next(boxes[1]) }, GUI.boxes);
        play.Approach(Play.Thing("coin2"));
        play.Line("E");
        Assert.True(GameObject.Find("Most") != null && GameObject.Find("Most1") != null);
        // Releasing and pressing E again at coin2 removes both bridges that the first E had shown.
        play.Line("");
        play.Line("E");
        Assert.True(GameObject.Find("Most") == null && GameObject.Find("Most1") == null);
    }

    /// <summary>
    /// Adds one to the number after the first ':'. For example, "a:3" becomes "a:4"; anything after
    /// a second ':' is dropped.
    /// </summary>
    static string Next(string box) => box.Split(':')[0] + ":" + (int.Parse(box.Split(':')[1]) + 1);

    [Fact]
    public void PlayerControllerWalksExitsAtVixodAndAlertsAfter48Seconds()
    {
        var play = new Play("Play", "PlayerController");
        play.Line("Horizontal=-1 x50");
        Assert.InRange(Play.Player.transform.position.x, -10.5f, -9.5f);
        // One second of walking plus 93 frames of 0.5 s make 47.5 s with no text. Two more frames
        // reach 48.5 s, and the alert shows.
        play.Line("dt=0.5 x93");
        Assert.Equal("", Play.Text("TextPlay"));
        play.Line("dt=0.5 x2");
        Assert.Equal("Вниманее Боевое положение, уничтожь всех врагов", Play.Text("TextPlay"));
        play.Approach(Play.Thing("Vixod"));
        play.Line("E");
        Assert.Equal("Menu", play.Game.Scene);
    }

    [Fact]
    public void FirstPersonControllerJumpsOnlyFromTheFloor()
    {
        var play = new Play("Play", "FirstPersonController");
        var body = Play.Player.GetComponent<Rigidbody>();
        play.Line("Vertical=1 x50");
        Assert.InRange(Play.Player.transform.position.z, 9.5f, 10.5f);
        play.Line("Space");
        Assert.True(body.velocity.y > 5);
        play.Line("x5");
        // Space in mid-air, 0.1 s after the jump, must not jump again. Only standing on the floor
        // allows the next jump.
        play.Line("Space");
        Assert.True(body.velocity.y < 5);
        play.Until(() => Play.One<FirstPersonController>().onFloor);
        play.Line("Space");
        Assert.True(body.velocity.y > 5);
    }
}
