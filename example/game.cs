/* The host's part that Unity plays: builds the "menu" and "level1" scenes in code, as the scene files would hold
   them, reads commands, runs frames at 60 a second and prints one line of what the game shows after each. */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class game
{
    public static void Main()
    {
        // Number formatting such as "0.00" and "0.##" in show, and the parsing of counts, then use
        // a dot and no group separators, whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        start();
        string line;
        // Reading stops once a script has set Engine.quit or the input ends, so lines after a quit
        // are never run.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(command(line));
    }

    public static void start()
    {
        // The builders must be registered before LoadScene, because frame looks them up by name
        // when the load takes effect.
        Engine.scenes["menu"] = menu;
        Engine.scenes["level1"] = level1;
        // Clearing quit lets a game that has quit be started again, as the tests do.
        Engine.quit = false;
        // LoadScene only records the name. frame(0) then runs one zero-length frame for any
        // objects left from an earlier run, clears them and builds the menu. The clock is reset to
        // 0.
        SceneManager.LoadScene("menu");
        Engine.frame(0);
    }

    /* "D Space 120": keys held for a count of frames; "enter Start", "leave Start", "click Start": the pointer */
    public static string command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A pointer command needs exactly two words. "click Exit" calls exitGame, and click with
        // any other name calls startLevel1.
        if (words.Length == 2 && new[] { "enter", "leave", "click" }.Contains(words[0]))
        {
            // The null-conditional covers a name that is not in Engine.objects, for example
            // "Start" once level1 has replaced the menu.
            buttons button = GameObject.Find(words[1])?.GetComponent<buttons>();
            if (button == null)
                return "no button " + words[1];
            if (words[0] == "enter")
                button.OnPointerEnter(new PointerEventData());
            else if (words[0] == "leave")
                button.OnPointerExit(new PointerEventData());
            else if (words[1] == "Exit")
                button.exitGame();
            else
                button.startLevel1();
            // One frame with no keys is run so that a scene load or a quit asked for by the button
            // takes effect before the line is shown.
            return run(new KeyCode[0], 1);
        }
        int frames = 1;
        // A trailing integer is the frame count. "D Space 120" holds D and Space for 120 frames,
        // "30" holds nothing for 30 frames, and an empty line runs one frame.
        if (words.Length > 0 && int.TryParse(words[^1], out int count))
        {
            frames = count;
            words = words[..^1];
        }
        KeyCode[] keys = new KeyCode[words.Length];
        // The letter test rejects numeric words such as "3", which Enum.TryParse would otherwise
        // accept as a key value. "Alpha9" fails because KeyCode does not define it.
        for (int i = 0; i < words.Length; i++)
            if (!char.IsLetter(words[i][0]) || !Enum.TryParse(words[i], true, out keys[i]))
                return "can't read: " + line;
        // A negative count is refused only after every key word has been read.
        return frames < 0 ? "can't read: " + line : run(keys, frames);
    }

    static string run(KeyCode[] keys, int frames)
    {
        // The held set is replaced for the whole run and emptied afterwards, so keys never carry
        // over into the next command. A quit ends the run early.
        Engine.held.Clear();
        Engine.held.UnionWith(keys);
        for (int i = 0; i < frames && !Engine.quit; i++)
            Engine.frame(1 / 60f);
        Engine.held.Clear();
        return show();
    }

    /* one line of what the game shows, with the sounds started since the last line */
    public static string show()
    {
        if (Engine.quit)
            return "the game quit";
        string shown = $"{Engine.scene} {Time.timeSinceLevelLoad:0.00}s | window {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")} | ";
        // The menu line lists every Text in Engine.objects order, as in "Start Bold, Exit Normal".
        if (Engine.scene == "menu")
            shown += string.Join(", ", Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => $"{t.text} {t.fontStyle}"));
        else
        {
            // Any scene other than the menu is read as level1, whose ship, texts, background and
            // nudger must all exist.
            GameObject ship = GameObject.FindGameObjectWithTag("Player");
            shown += $"ship {place(ship)} {ship.GetComponent<SpriteRenderer>().sprite.name} | timer {GameObject.Find("TextTimeCount").GetComponent<Text>().text}"
                + $" | kills {GameObject.Find("TextKillCount").GetComponent<Text>().text} | enemies {count("enemy1")}, shots {count("playerFire")}, enemy shots {count("enemyFire")}"
                + $" | background {place(GameObject.Find("background"))} | nudger {place(GameObject.Find("nudger"))}";
        }
        // Sounds are cleared after each line, so each line shows only the sounds started since the
        // previous one.
        shown += " | sounds " + (Engine.sounds.Count == 0 ? "none" : string.Join(" ", Engine.sounds));
        Engine.sounds.Clear();
        return shown;
    }

    static string place(GameObject thing) => $"({thing.transform.position.x:0.##}, {thing.transform.position.y:0.##})";

    /// <summary>
    /// Prefabs are not counted because they are not in Engine.objects.
    /// </summary>
    static int count(string tag) => Engine.objects.Count(o => o.tag == tag);

    static void menu()
    {
        foreach (string label in new[] { "Start", "Exit" })
        {
            GameObject button = new GameObject(label);
            // Each button's label is a separate child object whose Text holds the label.
            button.AddComponent<buttons>().thisButton = button;
            GameObject child = new GameObject(label + " label");
            child.transform.parent = button.transform;
            child.AddComponent<Text>().text = label;
        }
    }

    static void level1()
    {
        GameObject canvas = new GameObject("Canvas");
        foreach (string name in new[] { "TextTimeCount", "TextKillCount" })
        {
            GameObject text = new GameObject(name);
            text.transform.parent = canvas.transform;
            text.AddComponent<Text>();
        }
        // Each prefab points at itself. Instantiate redirects such fields to the copy, so a
        // spawned shot refers to itself and not to the prefab.
        GameObject shot = prefab("player shot", "playerFire", 5);
        shot.AddComponent<playerFire>().fire = shot;
        GameObject plainShot = prefab("enemy shot", "enemyFire", 5);
        plainShot.AddComponent<enemyFireScript>().enemyFire = plainShot;
        GameObject aimedShot = prefab("aimed enemy shot", "enemyFire", 5);
        aimedShot.AddComponent<enemyFireFollowScript>().enemyFire = aimedShot;

        // The tag is set in the initializer, after the constructor has already added the ship to
        // the scene.
        GameObject ship = new GameObject("ship") { tag = "Player" };
        playerControl player = ship.AddComponent<playerControl>();
        player.player = ship;
        player.fire = shot;
        player.enemy1 = enemy("enemy1", plainShot);
        player.enemy2 = enemy("enemy2", aimedShot);
        // Only this prefab's scale stays unchanged while its copies are scaled, which
        // enemyFlightAndFire checks.
        player.enemyFire = plainShot;
        player.biu = clip("biu", 0.3f);
        player.deadthAudio = clip("ship death", 1);
        player.gameOver = clip("game over", 2);
        player.left = new Sprite { name = "left" };
        player.right = new Sprite { name = "right" };
        player.mid = new Sprite { name = "mid" };
        ship.AddComponent<control>();
        ship.AddComponent<SpriteRenderer>().sprite = player.mid;
        ship.AddComponent<AudioSource>();
        ship.AddComponent<Collider2D>().radius = 20;

        GameObject background = new GameObject("background");
        background.AddComponent<backgroundControl>();
        background.AddComponent<AudioSource>().clip = clip("destroy", 1);
        new GameObject("nudger").AddComponent<ArrowKeyNudger>();
    }

    static GameObject enemy(string name, GameObject shot)
    {
        // Both enemy kinds carry the tag "enemy1", so count("enemy1") includes both. Only the
        // names tell them apart.
        GameObject enemy = prefab(name, "enemy1", 20);
        enemyControl script = enemy.AddComponent<enemyControl>();
        script.enemy1 = enemy;
        script.enemyFire = shot;
        enemy.AddComponent<AudioSource>().clip = clip("enemy death", 0.5f);
        return enemy;
    }

    /* a prefab lies outside the scene: neither found nor updated */
    static GameObject prefab(string name, string tag, float radius)
    {
        GameObject thing = new GameObject(name) { tag = tag };
        // The constructor adds every GameObject to the scene. Removing the prefab here keeps it
        // out of Find, Start, Update and collisions, while it can still be copied.
        Engine.objects.Remove(thing);
        thing.AddComponent<Collider2D>().radius = radius;
        return thing;
    }

    /// <summary>
    /// The length decides how long AudioSource.isPlaying stays true after Play.
    /// </summary>
    static AudioClip clip(string name, float length) => new AudioClip { name = name, length = length };
}
