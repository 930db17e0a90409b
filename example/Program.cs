// The host's part: builds the Menu and Game scenes from the game's scripts, runs their frames and plays the events read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static Dictionary<Text, string> texts = new Dictionary<Text, string>();   // the scene's texts, with what was last printed of each

    public static void Main()
    {
        Launch("prefs.json");
        Play(Console.In);
    }

    /// <summary>
    /// Prefs load first, so scripts built with the scene see saved values. The screen size and the
    /// build hook are set before LoadScene, which calls the hook.
    /// </summary>
    public static void Launch(string prefsFile)
    {
        PlayerPrefs.Load(prefsFile);
        Screen.width = 1080;
        Screen.height = 1920;
        SceneManager.build = Build;
        SceneManager.LoadScene("Menu");
    }

    public static void Play(TextReader events)
    {
        for (string line; (line = events.ReadLine()) != null;)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped.
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            // A missing word, a bad number, an unknown name or an unknown command throws, so the
            // line is reported and later lines still play.
            try { Event(w); }
            catch (Exception) { Console.WriteLine("not understood: " + line); }
        }
    }

    static void Event(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                // Seconds become 0.02 s frames, rounded: wait 0.5 runs 25 frames and wait 1 runs
                // 50. A value that rounds to zero, or a negative one, runs none, but changed texts
                // still print.
                for (int i = (int)Math.Round(Number(w[1]) / 0.02f); i > 0; i--) Engine.Frame();
                // Keys are copied because the loop writes into texts. A label prints only if it
                // changed since its last print.
                foreach (Text t in new List<Text>(texts.Keys))
                    if (t.text != texts[t]) Console.WriteLine(t.gameObject.name + ": " + (texts[t] = t.text));
                break;
            case "touch":
                // Positions are in pixels of the 1080 by 1920 screen. The touch is seen by the
                // next frame run, which clears it at its end.
                Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(Number(w[1]), Number(w[2])) });
                break;
            case "hit":
                // Only a shot copy can match point-ball, since the Ball prefab is not live. With
                // none, ball is null, the next line throws and the line is reported.
                GameObject target = GameObject.Find(w[1]) ?? throw new FormatException(), ball = GameObject.FindGameObjectWithTag("point-ball");
                Collider2D body = ball.GetComponent<Collider2D>(), edge = ball.transform.GetChild(0).GetComponent<Collider2D>();
                // The contact waits for the next frame's physics step and is dropped if that frame
                // is paused.
                Engine.contacts.Add(() =>
                {
                    target.SendMessage("OnTriggerEnter2D", body);
                    target.SendMessage("OnTriggerEnter2D", edge);
                    target.SendMessage("OnCollisionEnter2D", new Collision2D());
                });
                break;
            case "press":
                // Calls the named method on each script of the object, with the optional third
                // word as its argument, or null without one.
                GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "show":
                foreach (GameObject g in Engine.live) Console.WriteLine(g.name + " " + g.transform.position + " scale " + g.transform.localScale);
                break;
            default:
                throw new FormatException();
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Each component gets a GameObject of its own. On a live object, a script's Awake runs inside
    /// AddComponent, before any field set afterwards.
    /// </summary>
    static T Add<T>(string name, bool live = true) where T : Component, new() => new GameObject(name, live).AddComponent<T>();

    /// <summary>
    /// Parts are not live; they go along whenever Instantiate copies the prefab.
    /// </summary>
    static T Part<T>(GameObject prefab, string name) where T : Component, new()
    {
        T part = Add<T>(name, false);
        part.transform.parent = prefab.transform;
        return part;
    }

    static Text Label(string name)
    {
        Text label = Add<Text>(name);
        // The entry starts at null, so the first wait prints any text the scene has set.
        texts[label] = null;
        return label;
    }

    static void Build(string scene)
    {
        // SceneManager.LoadScene calls this after destroying the old scene's objects; their labels
        // are dropped here.
        texts.Clear();
        if (scene == "Menu") Menu();
        else if (scene == "Game") Game();
        else Console.WriteLine("no scene " + scene);
    }

    static void Menu()
    {
        Add<MusicPlayer>("Music");
        Add<PlayGamesScript>("PlayGames");
        // UIScript shares the Buttons object, so a press on Buttons reaches both scripts.
        Add<LevelManager>("Buttons").gameObject.AddComponent<UIScript>();
        Add<HighscoreSpeedLevel>("Highscore").HighScoreTextB = Label("HighscoreText");
        Add<ScoreTemp>("Stars").starsText = Label("StarsText");
        ButtonsRotation turn = Add<ButtonsRotation>("PlayButton");
        turn.button = turn.gameObject;
        turn.angle = 30f;
    }

    static void Game()
    {
        Camera cam = Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.farClipPlane = 20f;

        ArcadeCollider arcade = Add<ArcadeCollider>("Arcade");
        arcade.MyCollider = new GameObject("Wall", false);
        arcade.Bouncer2 = new GameObject("Bouncer", false);

        SpikesDance dance = Add<SpikesDance>("Spikes");
        dance.speed = 2f;
        dance.acceleration = 0.2f;
        foreach (string side in new[] { "Left", "Top", "Right", "Bottom", "Left2", "Top2", "Right2", "Bottom2" })
        {
            GameObject spikes = Add<LoseCollider>("spikes" + side, false).gameObject;
            spikes.AddComponent<Renderer>().bounds.size = new Vector3(0.5f, 3f, 0f);
            // Fills the field named spikes plus the side by reflection. A side with no public
            // field makes GetField return null and SetValue throw.
            typeof(SpikesDance).GetField("spikes" + side).SetValue(dance, spikes);
        }

        ShootBall shooter = Add<ShootBall>("Shooter");
        shooter.transform.position = new Vector3(0f, -3f, 0f);
        shooter.transform.rotation = Quaternion.Euler(-45f, 90f, 0f);   // its forward: up and right, in the screen's plane
        shooter.scoreText = Label("CountdownText");
        shooter.shootForce = 100f;
        GameObject ball = Add<Ball>("Ball", false).gameObject;
        ball.tag = "point-ball";
        // With no gravity, the body moves only by added force.
        ball.AddComponent<Rigidbody2D>().gravityScale = 0f;
        ball.AddComponent<CircleCollider2D>().radius = 0.25f;
        Part<CircleCollider2D>(ball, "BallEdge").gameObject.tag = "spikes-ball";
        shooter.ballToShoot = ball;

        SpawnOnClick spawner = Add<SpawnOnClick>("SphereSpawner");
        spawner.sphereCheckRadius = 0.1f;
        // Bit 8, which is 256, matches layer 8 of the Sphere prefab below.
        spawner.sphereLayer = 1 << 8;
        CloneDelete sphere = Add<CloneDelete>("Sphere", false);
        sphere.sound = new AudioClip { name = "bounce" };
        sphere.scaler = 9f;
        sphere.gameObject.layer = 8;
        sphere.gameObject.AddComponent<CircleCollider2D>();
        Part<ParticleSystem>(sphere.gameObject, "Glow");
        spawner.sphereToSpawn = sphere.gameObject;

        DestroyPoint star = Add<DestroyPoint>("Star", false);
        star.moveSpeed = 3f;
        star.gameObject.AddComponent<PowerUpRotator>();
        Part<FollowBall>(star.gameObject, "StarArea");
        Add<PointsSpawner>("Points").point = star.gameObject;

        Add<ScoreAcc>("Score").ScoreText = Label("ScoreText");
        Add<LoseMenu>("LoseMenu");
        Add<LevelManager>("Buttons");
    }
}
