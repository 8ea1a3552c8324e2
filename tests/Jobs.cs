/*
 * Exercises each game script by hand-building its objects, stepping frames of 1/64 s and checking
 * positions, texts, stored scores and the console output that Output captures. Each test starts
 * with every level name mapped to an empty builder, the "Test" level loaded and the user signed
 * out. The engine, PlayerPrefs, Social, Input and Console are static and shared by all tests, so
 * test parallelization is turned off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each script's job, run as the host joins it: objects built with AddComponent, frames stepped by
// the stand-in's loop at 64 a second.
public class Jobs
{
    const float Frame = 1f / 64;

    public Jobs()
    {
        // Every level name a script may load gets a builder that does nothing, and loadedLevelName
        // starts as "Test", which the timer and button tests compare against.
        foreach (string level in new[] { "Test", "Game", "GameMenu", "GameOver" }) Engine.levels[level] = () => { };
        Engine.Load("Test");
        // Sign-in is static and a Theory may have left it on. PlayerPrefs is not reset here, so
        // each test that reads scores stores them first.
        Social.localUser.authenticated = false;
    }

    static void Run(float seconds)
    {
        // 1/64 is exact in binary, so Run steps Math.Round(seconds × 64) frames. Run(1.45f) gives
        // 92.8, rounded to 93 frames or 1.453 s, and a following Run(0.1f) adds 6 for 1.547 s,
        // which brackets a 1.5 s timer.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
    }

    static string Output(Action act)
    {
        TextWriter console = Console.Out;
        var written = new StringWriter();
        Console.SetOut(written);
        // The old writer is restored in finally, so an act that throws still leaves later output
        // on the real console.
        try { act(); } finally { Console.SetOut(console); }
        return written.ToString();
    }

    static GameObject At(string name, float x, float y, float z)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static string Click<T>() where T : Component, new()
    {
        // Builds a bare object holding T, presses it, steps one frame and returns what that frame
        // printed.
        var g = new GameObject();
        g.AddComponent<T>();
        return Output(() => { Engine.Press(g); Engine.Step(Frame); });
    }

    static GUIText Text<T>() where T : Component, new()
    {
        // The GUIText is added before the script, so both share one object.
        var text = new GameObject().AddComponent<GUIText>();
        text.gameObject.AddComponent<T>();
        return text;
    }

    /// <summary>
    /// Passes when the two vectors are less than 0.001 apart.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"{expected} != {actual}");

    [Fact]
    public void ButtonsLoadTheirLevels()
    {
        Click<Load>();
        Assert.Equal("Game", Application.loadedLevelName);
        // Back to Test first, because Retry also leads to Game and the check could not tell its
        // result from that of Load.
        Engine.Load("Test");
        Click<Retry>();
        Assert.Equal("Game", Application.loadedLevelName);
        Click<Back>();
        Assert.Equal("GameMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ScoreTextsShowStoredScores()
    {
        PlayerPrefs.SetInt("BestScore", 7);
        PlayerPrefs.SetInt("LastScore", 3);
        GUIText best = Text<LoadBestScore>(), last = Text<LoadLastScore>(), over = Text<LastScoreGameOver>();
        Engine.Step(Frame);
        Assert.Equal(new[] { "Best score 7", "Last score 3", "Score 3" }, new[] { best.text, last.text, over.text });
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BestScoreIsReportedOnlyWhenSignedIn(bool signedIn)
    {
        PlayerPrefs.SetInt("BestScore", 7);
        Social.localUser.authenticated = signedIn;
        Text<LoadBestScore>();
        // ReportScore prints "Social.ReportScore", the score and the board, so this finds a report
        // of 7.
        Assert.Equal(signedIn, Output(() => Engine.Step(Frame)).Contains("ReportScore 7"));
    }

    [Fact]
    public void LeaderboardClickShowsTheBoard() => Assert.Contains("ShowLeaderboardUI", Click<Leaderboard>());

    [Fact]
    public void RateClickOpensTheStore() => Assert.Contains("OpenURL market://details?id=", Click<Rate>());

    [Fact]
    public void ShareClickOpensTheShareAddressWithTheBestScore()
    {
        PlayerPrefs.SetInt("BestScore", 12);
        string opened = Click<Share>();
        Assert.StartsWith("OpenURL http://www.facebook.com/dialog/feed?app_id=", opened);
        // EscapeURL uses WebUtility.UrlEncode, which writes spaces as "+" and leaves "!" as it is,
        // so the caption appears in this form.
        Assert.Contains("&caption=I+killed+12+of+them!+Join+us+to+save+the+Earth.&", opened);
    }

    [Fact]
    public void MenuMusicPlaysAtItsObject()
    {
        At("music", 1, 2, 3).AddComponent<PlayMenuMusic>().MyAudio = new AudioClip { name = "tune" };
        // The clip name and the position are printed, each coordinate with one decimal.
        Assert.Equal("play tune at (1.0, 2.0, 3.0)", Output(() => Engine.Step(Frame)).Trim());
    }

    [Fact]
    public void MenuUfosFlyInPairsFromStartToTarget()
    {
        var flying = new GameObject().AddComponent<RandomUfo>();
        flying.start = At("start", 0, 0, 5);
        flying.target = At("target", 10, 0, 5);
        flying.ufo = Engine.Prefab("U");
        flying.ufo.AddComponent<Collider>();
        flying.ufo.AddComponent<Rigidbody>().mass = 0.001f;
        Run(1);
        GameObject[] pair = Engine.scene.Where(g => g.name == "U").ToArray();
        Assert.Equal(2, pair.Length);
        // The 5 objects are the RandomUfo's own object, start, target and the two copies, so the
        // prefab made by Engine.Prefab is not counted.
        Assert.Equal(5, Engine.scene.Count());
        // The pair flies 1.5 units apart along x, at the start's z.
        Near(new Vector3(1.5f, 0, 0), pair[0].transform.position - pair[1].transform.position);
        Assert.Equal(5, pair[0].transform.position.z, 3);
        Assert.All(pair, u => Assert.False(u.collider.enabled));
        Assert.All(pair, u => Assert.True(u.rigidbody.velocity.x > 0 && u.rigidbody.velocity.z == 0));
        // Run(1) and Run(3.9f) make 64 + 250 frames, about 4.906 s, with both still alive; the
        // next 6 frames reach 5.0 s, by which both must be gone.
        Run(3.9f);
        Assert.True(pair[0] && pair[1]);
        Run(0.1f);
        Assert.False(pair[0] || pair[1]);
    }

    // A camera looking straight down (1/60 unit a pixel, screen centre over the origin), the Plane
    // below and the turret with its PositionBullet one unit ahead.
    static main Turret()
    {
        At("Main Camera", 0, 10, 0).AddComponent<Camera>().transform.rotation = Quaternion.Euler(90, 0, 0);
        At("Plane", 0, -1, 0).AddComponent<Collider>().size = new Vector3(100, 1, 100);
        GameObject turret = At("Turret", 0, 0, 0);
        // It is placed before being parented, so it keeps its world place one unit ahead of the
        // unturned turret.
        At("PositionBullet", 0, 0, 1).transform.parent = turret.transform;
        // 180 pixels right of the 800-pixel centre is 3 units along +x at 1/60 unit a pixel, so
        // the ray meets the Plane's box at x 3.
        Input.mousePosition = new Vector3(400 + 60 * 3, 300, 0);
        return turret.AddComponent<main>();
    }

    [Fact]
    public void TurretAimsWhereTheMouseMeetsThePlane()
    {
        main gun = Turret();
        Engine.Step(Frame);
        // Aiming at x 3 turns forward from +z to +x.
        Near(new Vector3(1, 0, 0), gun.transform.forward);
        At("Box", 0, 0, 3).AddComponent<Collider>();
        // Now the ray starts 3 units along +z, over the Box at (0, 0, 3) that lies between camera
        // and Plane; the test expects the aim to stay on +x rather than follow the Box.
        Input.mousePosition = new Vector3(400, 300 + 60 * 3, 0);
        Engine.Step(Frame);
        Near(new Vector3(1, 0, 0), gun.transform.forward);
    }

    [Fact]
    public void FireSpawnsColouredBulletsUntilTheRoundEnds()
    {
        main gun = Turret();
        gun.bullet = Engine.Prefab("Bullet");
        gun.bullet.AddComponent<Renderer>();
        gun.bullet.AddComponent<Rigidbody>();
        gun.explodeParticle = Engine.Prefab("Flash");
        // The test expects four shots in the order blue, white, red, blue, each fired after
        // waiting one reload and appearing at (1, 0, 0), the muzzle's place once the turret faces
        // +x.
        foreach (Color colour in new[] { new Color(0, 0, 1), new Color(1, 1, 1), new Color(1, 0, 0), new Color(0, 0, 1) })
        {
            Run(gun.reloadSpeed);
            Engine.Press();
            Engine.Step(Frame);
            GameObject shot = Engine.scene.Last(g => g.name == "Bullet");
            Assert.Equal("Bullet", shot.tag);
            Assert.Equal(colour, shot.renderer.material.color);
            Near(new Vector3(1, 0, 0), shot.transform.position);
        }
        GameObject last = Engine.scene.Last(g => g.name == "Bullet"), flash = Engine.scene.Last(g => g.name == "Flash");
        Engine.Press();
        Engine.Step(Frame);
        // A fifth press must make no new bullet, so the last one stays the newest.
        Assert.Same(last, Engine.scene.Last(g => g.name == "Bullet"));
        // Run(0.4f) is 26 frames, about 0.406 s, with the last bullet and its flash still alive; 6
        // more frames, about 0.5 s in all, must remove both.
        Run(0.4f);
        Assert.True(last && flash);
        Run(0.1f);
        Assert.False(last || flash);
        Run(0.1f);
        // With an object named GameOverTimer in the scene, a press must leave no Bullet to be
        // found.
        new GameObject("GameOverTimer");
        Engine.Press();
        Engine.Step(Frame);
        Assert.Null(GameObject.Find("Bullet"));
    }

    [Fact]
    public void SpawnerSendsUfosFromChangingStartsAtTheTarget()
    {
        var spawner = new GameObject().AddComponent<ufo_actions>();
        // At one UFO every 1/16 s, Run(2.5f), which is 160 frames, expects 2.5 × 16 = 40 of them.
        spawner.appearSpeed = 1f / 16;
        spawner.offsetPosition = 0;
        spawner.target = At("target", 0, 0, 0);
        spawner.ufo = Engine.Prefab("U");
        // AddForce divides by mass, so 1e9 keeps each UFO where it appeared, and that lets the
        // test match each one to a start point.
        spawner.ufo.AddComponent<Rigidbody>().mass = 1e9f;
        spawner.appearParticle = Engine.Prefab("Appear");
        Vector3[] starts = { new(5, 0, 0), new(-5, 0, 0), new(0, 0, 5), new(0, 0, -5) };
        for (int i = 0; i < 4; i++) At("start" + (i + 1), starts[i].x, 0, starts[i].z).transform.parent = spawner.transform;
        Run(2.5f);
        GameObject[] ufos = Engine.scene.Where(g => g.name == "U").ToArray();
        Assert.Equal(40, ufos.Length);
        int[] from = ufos.Select(u => Array.FindIndex(starts, s => (s - u.transform.position).magnitude < 1e-3f)).ToArray();
        Assert.DoesNotContain(-1, from);
        // Zipping the list with itself shifted by one compares each UFO's start with the previous
        // one's, and two in a row must never share a start.
        Assert.All(from.Skip(1).Zip(from), next => Assert.NotEqual(next.First, next.Second));
        // From a start 5 units out, -0.2 times the position is the unit vector toward the target
        // at the origin, for example (-1, 0, 0) for start (5, 0, 0).
        Assert.All(ufos, u => Near(u.transform.position * -0.2f, u.transform.forward));
    }

    // A UFO and the ScoreHolder it reports to.
    static ufo_behave Ufo(out Score score)
    {
        var holder = new GameObject("ScoreHolder");
        // The holder carries a GUIText beside Score, and the round-ending test reads that text
        // through score.guiText.
        holder.AddComponent<GUIText>();
        score = holder.AddComponent<Score>();
        var ufo = new GameObject("Ufo") { tag = "Ufo" };
        ufo.AddComponent<Collider>();
        ufo_behave behave = ufo.AddComponent<ufo_behave>();
        behave.explodeParticle = Engine.Prefab("Explosion");
        behave.smallExplodeParticle = Engine.Prefab("SmallExplosion");
        behave.bigSound = behave.smallSound = new AudioClip { name = "boom" };
        behave.gameOverTimer = Engine.Prefab("GameOverTimer");
        return behave;
    }

    static GameObject Touching(string tag)
    {
        // Left at the origin like the UFO, so the two default one-unit boxes overlap.
        var other = new GameObject { tag = tag };
        other.AddComponent<Collider>();
        other.AddComponent<Rigidbody>();
        return other;
    }

    [Theory]
    [InlineData("Bullet", 1)]
    [InlineData("Plane", 0)]
    [InlineData("Ufo", 0)]
    public void UfoHitScoresAndRemovesBoth(string tag, int points)
    {
        ufo_behave ufo = Ufo(out Score score);
        GameObject other = Touching(tag);
        Engine.Step(Frame);
        Assert.Equal(points, score.scoreval);
        // other && ufo.gameObject is false once either is destroyed, so for Bullet at least one of
        // the pair must be gone, while for Plane and Ufo both must remain.
        Assert.Equal(points == 0, other && ufo.gameObject);
    }

    [Theory]
    [InlineData(3, true, true)]
    [InlineData(3, false, false)]
    [InlineData(9, true, false)]
    public void PlayerContactEndsTheRound(int bestBefore, bool signedIn, bool reported)
    {
        // A stored best of 3 is beaten by 5, which is reported when signed in and not when signed
        // out; a best of 9 is kept and nothing is reported.
        Ufo(out Score score);
        score.scoreval = 5;
        PlayerPrefs.SetInt("BestScore", bestBefore);
        PlayerPrefs.SetInt("LastScore", 0);
        Social.localUser.authenticated = signedIn;
        Touching("Player");
        string said = Output(() => Engine.Step(Frame));
        Assert.False(score.guiText.enabled);
        Assert.Equal(5, PlayerPrefs.GetInt("LastScore"));
        Assert.Equal(Math.Max(bestBefore, 5), PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(reported, said.Contains("ReportScore 5"));
        Assert.NotNull(GameObject.Find("GameOverTimer"));
    }

    [Fact]
    public void ScoreTextShowsScoreval()
    {
        var text = new GameObject().AddComponent<GUIText>();
        text.gameObject.AddComponent<Score>().scoreval = 4;
        Engine.Step(Frame);
        Assert.Equal("Score 4", text.text);
    }

    [Fact]
    public void GameOverTimerLoadsGameOverAfterOneAndAHalfSeconds()
    {
        new GameObject().AddComponent<GameOverTimer>();
        Run(1.45f);
        Assert.Equal("Test", Application.loadedLevelName);
        Run(0.1f);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void HintHidesAfterOneAndAHalfSeconds()
    {
        GUIText hint = Text<TouchTimer>();
        Run(1.45f);
        Assert.True(hint.enabled);
        Run(0.1f);
        Assert.False(hint.enabled);
    }

    [Fact]
    public void SmoothFollowApproachesTheTargetInXAndY()
    {
        var follow = new GameObject().AddComponent<SmoothFollow2D>();
        follow.target = At("target", 10, -10, 5).transform;
        // Run(0.3f) is 19 frames, about 0.297 s. By then the follower must be partway in x and y
        // with z left at 0, and after 192 more frames it must be within 0.001 of (10, -10, 0).
        Run(0.3f);
        Vector3 p = follow.transform.position;
        Assert.True(p.x > 1 && p.x < 9 && p.y < -1 && p.y > -9 && p.z == 0, p.ToString());
        Run(3);
        Near(new Vector3(10, -10, 0), follow.transform.position);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FollowTransformTakesForwardOnlyWhenAsked(bool faceForward)
    {
        GameObject target = At("target", 1, 2, 3);
        // Turning 90 degrees about y takes forward from +z to +x, which the follower must copy
        // only when faceForward is set.
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        var follow = new GameObject().AddComponent<FollowTransform>();
        follow.targetTransform = target.transform;
        follow.faceForward = faceForward;
        Engine.Step(Frame);
        Near(new Vector3(1, 2, 3), follow.transform.position);
        Near(faceForward ? new Vector3(1, 0, 0) : Vector3.forward, follow.transform.forward);
    }

    [Fact]
    public void ObliqueNearPutsThePlaneOnTheNearClipPlane()
    {
        Camera eye = new GameObject().AddComponent<Camera>();
        Matrix4x4 projection = Matrix4x4.identity, view = Matrix4x4.identity;
        // With index = row + 4 × column, entries 3, 7, 11 and 15 form the bottom row, giving w =
        // 0.1x + 0.2y − z, while entries 10 and 14 give clip z = −1.02z − 0.2.
        projection[3] = 0.1f;
        projection[7] = 0.2f;
        projection[10] = -1.02f;
        projection[11] = -1;
        projection[14] = -0.2f;
        projection[15] = 0;
        // Entry 13 is row 1, column 3, so the view moves every point one unit down in y, taking
        // the plane at y -2 to y -3.
        view[13] = -1;
        eye.projectionMatrix = projection;
        eye.worldToCameraMatrix = view;
        eye.gameObject.AddComponent<ObliqueNear>().plane = At("plane", 0, -2, 0).transform;
        Engine.Step(Frame);
        foreach (Vector3 onPlane in new[] { new Vector3(3, -2, -5), new Vector3(-1, -2, -9) })
        {
            Vector3 p = view.MultiplyPoint(onPlane);
            Vector4 clip = eye.projectionMatrix * new Vector4(p.x, p.y, p.z, 1);
            // A point lies on the near clip plane when its clip z equals −w, and both test points
            // lie on the plane y = -2.
            Assert.Equal(-clip.w, clip.z, 3);
        }
    }

    [Fact]
    public void TiltPushesTheBallAndRollingTurnsIt()
    {
        var ball = new GameObject();
        Rigidbody body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ball.AddComponent<RollABall>().speed = 64;
        Input.acceleration = new Vector3(0.5f, -1, 0);
        Engine.Step(Frame);
        // Force tilt x speed x deltaTime = (1, 0, 0.5), for one fixed step of 0.02 s.
        Near(new Vector3(0.02f, 0, 0.01f), body.velocity);
        Input.acceleration = Vector3.zero;
        // A quarter of the circumference (PI at radius 0.5) in one frame.
        body.velocity = new Vector3(Mathf.PI / 4 / Frame, 0, 0);
        // Reset so that only this frame's roll is measured.
        ball.transform.rotation = Quaternion.identity;
        Engine.Step(Frame);
        // Rolling PI/4 on radius 0.5 turns PI/2 radians, so the test expects up to be turned onto
        // +x, a right angle about z, with forward left on +z.
        Near(new Vector3(1, 0, 0), ball.transform.rotation * Vector3.up);
        Near(Vector3.forward, ball.transform.forward);
    }
}
