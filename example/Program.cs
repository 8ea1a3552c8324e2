// The engine player's part: builds the three levels in code, runs frames at 60 a second and feeds
// typed mouse input. Art is a blank placeholder; objects that show carry a plain Renderer.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Registers builders for the menu, game and game-over levels, loads the menu, steps one frame and
/// prints the scene, then reads commands from standard input until it ends. A command presses a
/// named object, sets the mouse to pixel coordinates and presses, or steps whole frames. A command
/// that fails to parse prints an error and nothing else. After a good command the scene is printed
/// again, with one extra frame first when the level name changed. The printout lists the level
/// name, each enabled text, and the name and position of each object with a Renderer but no text.
/// </summary>
static class Program
{
    /// <summary>
    /// Each step advances one sixtieth of a second, and "wait" turns seconds into a rounded count
    /// of these: "wait 1" runs 60 steps, while "wait 0.005" (0.3 of a step) runs none.
    /// </summary>
    const float Frame = 1f / 60;

    /// <summary>
    /// The Renderer is what makes Show list the object with its position.
    /// </summary>
    static GameObject Thing(string name, float x, float y, float z)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.AddComponent<Renderer>();
        return g;
    }

    /// <summary>
    /// A button sits at x 0, y 0 and the given z, with a Collider of the default one-unit size; the
    /// menu stacks its buttons two units apart along z, from Play at 2 down to Share at -4.
    /// </summary>
    static GameObject Button(string name, float z)
    {
        GameObject g = Thing(name, 0, 0, z);
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// A text has no Renderer, so Show prints only its text, and only while it is enabled; one made
    /// with "" prints as an empty text line.
    /// </summary>
    static GUIText Text(string name, string text)
    {
        GUIText t = new GameObject(name).AddComponent<GUIText>();
        t.text = text;
        return t;
    }

    // A prefab that shows; with a mass it also flies and collides.
    static GameObject Prefab(string name, float mass = 0)
    {
        GameObject g = Engine.Prefab(name);
        g.AddComponent<Renderer>();
        // A mass of 0, the default, leaves the prefab with neither body nor collider; any positive
        // mass, however small, adds both.
        if (mass > 0)
        {
            g.AddComponent<Rigidbody>().mass = mass;
            g.AddComponent<Collider>();
        }
        return g;
    }

    static void Menu()
    {
        new GameObject("MenuMusic").AddComponent<PlayMenuMusic>().MyAudio = new AudioClip { name = "menu music" };
        Text("BestScore", "").gameObject.AddComponent<LoadBestScore>();
        Text("LastScore", "").gameObject.AddComponent<LoadLastScore>();
        Button("Play", 2).AddComponent<Load>();
        Button("Leaderboard", 0).AddComponent<Leaderboard>();
        Button("Rate", -2).AddComponent<Rate>();
        Button("Share", -4).AddComponent<Share>();
        RandomUfo flying = new GameObject("RandomUfo").AddComponent<RandomUfo>();
        flying.ufo = Prefab("MenuUfo", 0.001f);
        // The start at x -15 and the target at x 15 share y 0 and z 8, so the line between them
        // runs straight along x.
        flying.start = new GameObject("UfoStart");
        flying.start.transform.position = new Vector3(-15, 0, 8);
        flying.target = new GameObject("UfoTarget");
        flying.target.transform.position = new Vector3(15, 0, 8);
    }

    static void Game()
    {
        // At height 20 and turned 90 degrees about x, the camera looks straight down. With
        // orthographicSize 15 over the Camera's 600-pixel height, a pixel spans 2 × 15 / 600 =
        // 0.05 units, so pixel (400, 300) lies over the origin and pixel (500, 400) over (5, 20,
        // 5); screen x runs along world x and screen y along world z.
        var eye = new GameObject("Main Camera");
        eye.transform.position = new Vector3(0, 20, 0);
        eye.transform.rotation = Quaternion.Euler(90, 0, 0);
        eye.AddComponent<Camera>().orthographicSize = 15;
        // The surface the mouse ray meets: flat, wide, and just above the flight height.
        var plane = new GameObject("Plane") { tag = "Plane" };
        plane.transform.position = new Vector3(0, 1, 0);
        // The box spans y 0.9 to 1.1, and -50 to 50 in x and z.
        plane.AddComponent<Collider>().size = new Vector3(100, 0.2f, 100);

        GameObject turret = Button("Turret", 0);
        turret.tag = "Player";
        var muzzle = new GameObject("PositionBullet");
        // The muzzle is made a child before it is placed, so its world position stays (0, 0, 1)
        // and afterwards it turns with the turret.
        muzzle.transform.parent = turret.transform;
        muzzle.transform.position = Vector3.forward;
        main gun = turret.AddComponent<main>();
        gun.bullet = Prefab("Bullet", 1);
        // The bullet has a Collider only because its mass is above 0; this shrinks that default
        // one-unit box to 0.3.
        gun.bullet.collider.size = new Vector3(0.3f, 0.3f, 0.3f);
        gun.explodeParticle = Prefab("Flash");
        gun.shotSpeed = 120000;

        GameObject ufo = Prefab("Ufo", 0.0002f);
        ufo.tag = "Ufo";
        ufo_behave behave = ufo.AddComponent<ufo_behave>();
        behave.explodeParticle = Prefab("Explosion");
        behave.smallExplodeParticle = Prefab("SmallExplosion");
        behave.bigSound = new AudioClip { name = "big explosion" };
        behave.smallSound = new AudioClip { name = "small explosion" };
        // The timer comes from Engine.Prefab directly rather than the helper, so it has no
        // Renderer and Show never lists it.
        behave.gameOverTimer = Engine.Prefab("GameOverTimer");
        behave.gameOverTimer.AddComponent<GameOverTimer>();

        ufo_actions spawner = new GameObject("UfoSpawner").AddComponent<ufo_actions>();
        spawner.ufo = ufo;
        spawner.appearParticle = Prefab("Appear");
        spawner.target = turret;
        spawner.appearSpeed = 1;
        // Each row is an x, z pair. The points start1 to start4 are made children of the spawner
        // before they are placed, so their world positions are exactly these.
        float[,] starts = { { 12, 0 }, { -12, 0 }, { 0, 10 }, { 0, -10 } };
        for (int i = 0; i < 4; i++)
        {
            var start = new GameObject("start" + (i + 1));
            start.transform.parent = spawner.transform;
            start.transform.position = new Vector3(starts[i, 0], 0, starts[i, 1]);
        }

        Text("ScoreHolder", "Score 0").gameObject.AddComponent<Score>();
        Text("Hint", "Click to shoot the UFOs").gameObject.AddComponent<TouchTimer>();
    }

    static void Over()
    {
        Text("ScoreText", "").gameObject.AddComponent<LastScoreGameOver>();
        Button("Retry", 0).AddComponent<Retry>();
        Button("Back", -2).AddComponent<Back>();
    }

    static void Show()
    {
        Console.WriteLine("level " + Application.loadedLevelName);
        // An object with a disabled text prints nothing, and one with neither text nor Renderer is
        // skipped; positions print with one decimal through Vector3.ToString.
        foreach (GameObject g in Engine.scene)
        {
            if (g.guiText != null && g.guiText.enabled) Console.WriteLine("  text: " + g.guiText.text);
            else if (g.guiText == null && g.renderer != null) Console.WriteLine($"  {g.name} {g.transform.position}");
        }
    }

    static void Main()
    {
        Engine.levels["GameMenu"] = Menu;
        Engine.levels["Game"] = Game;
        Engine.levels["GameOver"] = Over;
        Engine.Load("GameMenu");
        // One frame is stepped before the first print, as after a level change below.
        Engine.Step(Frame);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting on spaces and dropping empty entries makes extra spaces harmless; a blank
            // line gives no words and is skipped.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            // Numbers parse in the invariant culture, so "1.5" reads the same on any machine.
            bool Number(int i, out float f) => float.TryParse(word[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f);
            string level = Application.loadedLevelName;
            // The target is looked up only for exactly two words, so "click Play now" finds no
            // target and ends as an unknown command.
            GameObject target = word.Length == 2 ? GameObject.Find(word[1]) : null;
            if (word[0] == "click" && target != null)
            {
                Engine.Press(target);
                Engine.Step(Frame);
            }
            else if (word[0] == "mouse" && word.Length == 3 && Number(1, out float x) && Number(2, out float y))
            {
                // Coordinates are screen pixels; the camera built in Game shows how they map onto
                // the world.
                Input.mousePosition = new Vector3(x, y, 0);
                Engine.Press();
                Engine.Step(Frame);
            }
            else if (word[0] == "wait" && word.Length == 2 && Number(1, out float seconds))
            {
                // 0.1 s is exactly 6 steps and 0.11 s rounds 6.6 to 7, while a negative count runs
                // none.
                for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
            }
            else
            {
                // A two-word click that finds no object gets its own message. Any other failure,
                // such as "mouse" followed by a word that is not a number, is an unknown command,
                // and continue skips the print.
                Console.WriteLine(word[0] == "click" && word.Length == 2 ? "no object named " + word[1] : "unknown command: " + line);
                continue;
            }
            // A level loaded at the end of the frame shows once its scripts have run a frame.
            if (Application.loadedLevelName != level) Engine.Step(Frame);
            Show();
        }
    }
}
