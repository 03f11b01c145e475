/* One test for each thing the game does, through the example's scenes and the stand-in's frame loop */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class jobs
{
    /// <summary>
    /// Engine is static and shared by all tests. Each test starts with game.start, which clears
    /// what an earlier test left behind.
    /// </summary>
    static GameObject ship => GameObject.FindGameObjectWithTag("Player");

    static string text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Copies made by Instantiate keep the prefab's name, so spawned shots and enemies are found by
    /// that name.
    /// </summary>
    static List<GameObject> named(string name) => Engine.objects.Where(o => o.name == name).ToList();

    static int tagged(string tag) => Engine.objects.Count(o => o.tag == tag);

    /// <summary>
    /// Precision 2 compares the coordinates rounded to two decimal places.
    /// </summary>
    static void near(float x, float y, GameObject thing)
    {
        Assert.Equal(x, thing.transform.position.x, 2);
        Assert.Equal(y, thing.transform.position.y, 2);
    }

    /* level1 from the menu's Start button, after its first frame */
    static void level()
    {
        // The menu runs for 30 frames, then the click runs the frame in which level1 is built at
        // its end. The empty command runs level1's first frame, so its Start methods have run.
        game.start();
        game.command("30");
        game.command("click Start");
        game.command("");
    }

    [Fact]
    public void menuWindow()
    {
        // A different size is set first, so the assertion shows that the menu itself sets a
        // 600x1000 window.
        Screen.SetResolution(1920, 1080, true);
        game.start();
        game.command("1");
        Assert.Equal((600, 1000, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void menuKeys()
    {
        // Each key is held for one frame on a fresh menu. Both 1 keys load level1, while both 2
        // keys quit, leaving the scene at "menu".
        foreach (var (key, scene) in new[] { ("Alpha1", "level1"), ("Keypad1", "level1"), ("Alpha2", "menu"), ("Keypad2", "menu") })
        {
            game.start();
            game.command(key);
            Assert.Equal((scene, scene == "menu"), (Engine.scene, Engine.quit));
        }
        Assert.Equal("can't read: Alpha9 2", game.command("Alpha9 2"));
    }

    [Fact]
    public void menuButtons()
    {
        game.start();
        // Entering Start turns its label Bold, and leaving turns it back to Normal.
        Assert.Contains("Start Bold, Exit Normal", game.command("enter Start"));
        Assert.Contains("Start Normal, Exit Normal", game.command("leave Start"));
        Assert.Equal("the game quit", game.command("click Exit"));
        game.start();
        game.command("click Start");
        Assert.Equal("level1", Engine.scene);
        // The menu's buttons are cleared once level1 loads.
        Assert.Equal("no button Start", game.command("click Start"));
    }

    [Fact]
    public void levelStartAndTimer()
    {
        level();
        near(-260, -460, ship);
        Assert.Equal("0", text("TextKillCount"));
        game.command("60");
        // The timer text equals timeSinceLevelLoad's own ToString. After 61 frames of 1/60 s this
        // is just over 1 s.
        Assert.Equal(Time.timeSinceLevelLoad.ToString(), text("TextTimeCount"));
        Assert.InRange(Time.timeSinceLevelLoad, 1, 1.05f);
    }

    [Fact]
    public void shipMovement()
    {
        level();
        // From the start position, A and S do not move the ship, so (-260, -460) is the lower-left
        // limit. (260, 460) with D and W is likewise the upper-right limit.
        game.command("A S 10");
        near(-260, -460, ship);
        ship.transform.position = new Vector3(260, 460, 0);
        Assert.Contains("ship (260, 460) mid", game.command("D W 10"));
        ship.transform.position = new Vector3(0, 0, 0);
        // From the origin, 60 frames of D and W move 13 on each axis, show the "right" sprite and
        // scale the ship to (88, 88, 20).
        Assert.Contains("ship (13, 13) right", game.command("D W 60"));
        Assert.Equal((88, 88, 20), (ship.transform.localScale.x, ship.transform.localScale.y, ship.transform.localScale.z));
        Assert.Contains("left", game.command("A S 60"));
        near(0, 0, ship);
        // With no keys held, the sprite returns to "mid" and the x scale to 40.
        Assert.Contains(") mid |", game.command(""));
        Assert.Equal(40, ship.transform.localScale.x);
    }

    [Fact]
    public void shipFiring()
    {
        level();
        string shown = game.command("Space 60");
        Assert.InRange(tagged("playerFire"), 6, 7);
        // Splitting on "biu" gives one more piece than there are matches, so 5 pieces means 4 shot
        // sounds during 60 frames of Space.
        Assert.Equal(4, shown.Split("biu").Length - 1);
        GameObject shot = named("player shot")[0];
        Assert.Equal(20, shot.transform.localScale.x);
        float y = shot.transform.position.y;
        game.command("60");
        // 14 times the square root of 2, about 19.8, is the rise over the next 60 frames, with x
        // unchanged.
        near(-260, y + 14 * 1.41421f, shot);
        ship.transform.position = new Vector3(0, 480, 0);
        game.command("Space");
        GameObject high = named("player shot").Last();
        game.command("40");
        // A shot fired from y 480 is gone within 40 frames, while the earlier shots still exist.
        // All of them are gone after 300 more frames.
        Assert.DoesNotContain(high, Engine.objects);
        Assert.NotEqual(0, tagged("playerFire"));
        game.command("300");
        Assert.Equal(0, tagged("playerFire"));
    }

    [Fact]
    public void enemyWaves()
    {
        level();
        // Together with level()'s first frame, this makes 180 frames with no enemy. One frame
        // later, two appear.
        game.command("179");
        Assert.Equal(0, tagged("enemy1"));
        game.command("1");
        List<GameObject> first = named("enemy1");
        Assert.Equal(2, first.Count);
        Assert.All(first, e => Assert.Equal(510, e.transform.position.y));
        Assert.InRange(first[0].transform.position.x, -260, -1);
        // The first pair spawns at y 510, one left of x 0 and one at or right of it.
        Assert.InRange(first[1].transform.position.x, 0, 199);
        game.command("540");
        // After 540 more frames there are six enemy1 and no enemy2. Thirty frames later there are
        // 7 and 5.
        Assert.Equal((6, 0), (named("enemy1").Count, named("enemy2").Count));
        game.command("30");
        Assert.Equal((7, 5), (named("enemy1").Count, named("enemy2").Count));
    }

    [Fact]
    public void enemyFlightAndFire()
    {
        level();
        game.command("180");
        // The ship is moved far off, so no collision or aiming involves it.
        ship.transform.position = new Vector3(1000, 1000, 0);
        GameObject enemy = named("enemy1")[0];
        game.command("60");
        // Over 60 frames the enemy drops from 510 to 490 and keeps its x.
        near(enemy.transform.position.x, 490, enemy);
        Assert.Equal(0, tagged("enemyFire"));
        game.command("61");
        Assert.Equal(2, tagged("enemyFire"));
        Assert.All(named("enemy shot"), shot => Assert.Equal(40, shot.transform.localScale.x));
        // The prefab's scale stays 1 while the shots copied from it are 40, because each copy has
        // its own transform.
        Assert.Equal(1, ship.GetComponent<playerControl>().enemyFire.transform.localScale.x);
        // The enemy is still present after 2760 frames and gone within the next 180.
        game.command("2760");
        Assert.Contains(enemy, Engine.objects);
        game.command("180");
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void shootingEnemiesDown()
    {
        level();
        game.command("180");
        GameObject target = named("enemy1")[0];
        // The second enemy is moved aside, so only the target meets the shots fired from below it.
        named("enemy1")[1].transform.position = new Vector3(-2000, 0, 0);
        target.transform.position = new Vector3(0, 200, 0);
        ship.transform.position = new Vector3(0, 100, 0);
        game.command("Space 21");
        ship.transform.position = new Vector3(1000, 1000, 0);
        enemyControl enemy = target.GetComponent<enemyControl>();
        // The loop steps one frame at a time until the first hit. That hit drops hp from 30 to 20,
        // leaving two player shots in the air.
        for (int i = 0; i < 300 && enemy.hp == 30; i++)
            game.command("");
        Assert.Equal((20, 2), (enemy.hp, tagged("playerFire")));
        // The loop steps until a line reports "enemy death". At that point hp is 0, but the kill
        // count still reads "0".
        for (int i = 0; i < 300 && !game.command("").Contains("enemy death"); i++) ;
        Assert.Equal((0, 0, "0"), (enemy.hp, tagged("playerFire"), text("TextKillCount")));
        game.command("8");
        // Ten frames after the death sound, the target is moved to x -600 and the kill count
        // becomes 1. Between 52 and 54 frames after that, it is removed.
        Assert.NotEqual(-600, target.transform.position.x);
        game.command("2");
        Assert.Equal(-600, target.transform.position.x);
        Assert.Equal("1", text("TextKillCount"));
        game.command("48");
        Assert.Contains(target, Engine.objects);
        game.command("4");
        Assert.DoesNotContain(target, Engine.objects);
    }

    [Fact]
    public void enemyShots()
    {
        level();
        // After 730 frames the aimed enemies exist. Two of them are placed on either side of the
        // ship's new position at (100, 0).
        game.command("730");
        ship.transform.position = new Vector3(100, 0, 0);
        List<GameObject> aimers = named("enemy2");
        aimers[0].transform.position = new Vector3(0, 200, 0);
        aimers[1].transform.position = new Vector3(200, 200, 0);
        List<GameObject> shots = new List<GameObject>();
        for (int i = 0; i < 300 && shots.Count < 2; i++)
        {
            game.command("");
            // A shot whose x is a multiple of 200 has just been fired from an aimer at x 0 or 200
            // and has not yet moved.
            shots = named("aimed enemy shot").Where(s => s.transform.position.x % 200 == 0).ToList();
        }
        Vector3[] from = shots.Select(s => s.transform.position).ToArray();
        GameObject plain = named("enemy shot").Last();
        Vector3 plainFrom = plain.transform.position;
        game.command("60");
        for (int i = 0; i < 2; i++)
        {
            Vector3 moved = shots[i].transform.position, toShip = new Vector3(100 - from[i].x, -from[i].y, 0);
            // Each aimed shot's path must lie within 1 degree of the line from where it started to
            // the ship.
            Assert.InRange(Vector3.Angle(new Vector3(moved.x - from[i].x, moved.y - from[i].y, 0), toShip), 0, 1);
        }
        // A plain enemy shot moves straight down 14 in 60 frames.
        near(plainFrom.x, plainFrom.y - 14, plain);
    }

    [Fact]
    public void shipDeathAndGameOver()
    {
        level();
        game.command("180");
        GameObject enemy = named("enemy1")[0];
        enemy.transform.position = ship.transform.position;
        game.command("");
        // Touching an enemy sends the ship to (-900, 3000) and removes the enemy.
        near(-900, 3000, ship);
        Assert.DoesNotContain(enemy, Engine.objects);

        level();
        game.command("310");
        GameObject shot = named("enemy shot")[0];
        shot.transform.position = ship.transform.position;
        Assert.Contains("ship (-900, 3000) mid", game.command(""));
        Assert.DoesNotContain(shot, Engine.objects);
        string timer = text("TextTimeCount");
        int enemies = tagged("enemy1");
        // After death, keys do nothing: the ship, timer and enemy count stay fixed and no player
        // shot appears.
        Assert.Contains("ship (-900, 3000) mid", game.command("D W Space 60"));
        Assert.Equal((timer, enemies, 0), (text("TextTimeCount"), tagged("enemy1"), tagged("playerFire")));
        // The game-over sound starts within 7 frames of the death. The scene is still level1 after
        // 167 more frames and is the menu after 8 more.
        Assert.Contains("sounds game over", game.command("7"));
        game.command("167");
        Assert.Equal("level1", Engine.scene);
        game.command("8");
        Assert.Equal("menu", Engine.scene);
    }

    [Fact]
    public void scrollingBackground()
    {
        level();
        GameObject background = GameObject.Find("background");
        Vector3 start = background.transform.position;
        game.command("60");
        // The background scrolls down 14 in 60 frames.
        near(start.x, start.y - 14, background);
        background.transform.Rotate(0, 0, 90);
        game.command("60");
        // After a 90 degree turn, Translate rotates the same downward step through cos 90 and sin
        // 90, so (0, -14) becomes (+14, 0) and x moves instead of y.
        near(start.x + 14, start.y - 14, background);
        background.GetComponent<backgroundControl>().playDestorySound();
        Assert.Contains("sounds destroy", game.command(""));
    }

    [Fact]
    public void arrowKeyMovers()
    {
        level();
        GameObject nudger = GameObject.Find("nudger");
        game.command("LeftArrow UpArrow 10");
        // Ten frames of Left and Up move the nudger and the ship by 1.5 on each axis. The 20
        // frames that follow go 3 the other way.
        near(-1.5f, 1.5f, nudger);
        near(-261.5f, -458.5f, ship);
        game.command("RightArrow DownArrow 20");
        near(1.5f, -1.5f, nudger);
        near(-258.5f, -461.5f, ship);
    }
}
