/*
 * Drives the game's scripts from xUnit. Each test launches the program on its own temporary prefs
 * file and feeds Program.Play a script of text commands. It then checks captured console text,
 * live objects, saved state, player prefs, and the achievements and scores held by
 * PlayGamesPlatform.Instance. The static constructor records every writable static field of Ball's
 * assembly once, and Reset writes those values back, so no test sees state that another left.
 * Launch must come before Play, which clears and reads the writer that Launch installs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// the scripts keep static state: one test at a time, each from a new start
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own file name and Dispose
    /// deletes it; File.Delete does nothing if no file was written.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    StringWriter output;

    // the statics as the game has them at load, put back at each start; collections start empty again
    static readonly List<(FieldInfo field, object value)> initial = new List<(FieldInfo, object)>();

    /// <summary>
    /// Runs once before the first test, so the captured values are those the game starts with. Open
    /// generic types are skipped because their statics can't be read without type arguments, and
    /// constants and readonly fields are skipped because they cannot change.
    /// </summary>
    static GameTests()
    {
        foreach (Type type in typeof(Ball).Assembly.GetTypes())
            if (!type.ContainsGenericParameters)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initial.Add((f, f.GetValue(null)));
    }

    /// <summary>
    /// Null is not an ICollection, so a field that was null goes back to null. Any other captured
    /// object is put back as the same instance, so changes made inside it by an earlier test stay.
    /// </summary>
    static void Reset()
    {
        foreach (var (field, value) in initial)
            field.SetValue(null, value is ICollection ? Activator.CreateInstance(value.GetType()) : value);
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>
    /// Pass false only after setting statics by hand, as TheShopsBallIsShot and
    /// SignedOutTheButtonsSignIn do, or Reset would undo them.
    /// </summary>
    string Launch(bool reset = true)
    {
        if (reset) Reset();
        Console.SetOut(output = new StringWriter());
        Program.Launch(prefs);
        return output.ToString();
    }

    /// <summary>
    /// Returns only what this call prints; the semicolons become line breaks, so each command in
    /// the script is read as its own line.
    /// </summary>
    string Play(string events)
    {
        output.GetStringBuilder().Clear();
        Program.Play(new StringReader(events.Replace(';', '\n')));
        return output.ToString();
    }

    string StartGame(float seconds) => Launch() + Play("press Buttons LoadLevel Game;wait " + seconds);

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Matches exact names, so "Ball" would not count "Ball(Clone)".
    /// </summary>
    static int Count(string name) => Engine.live.FindAll(g => g.name == name).Count;
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    static Vector3 At(string name) => Find(name).transform.position;
    static SaveState Saved => SaveManager.Instance.state;
    static Dictionary<string, double> Achievements => PlayGamesPlatform.Instance.achievements;

    // the shooter's forward: up and to the right
    static void Forward(Vector2 v) => Assert.Equal(0.7071f, v.normalized.x, 0.05f);

    [Fact]
    public void CountdownThenTheBallFliesForward()
    {
        // The countdown prints 3, 2, 1 and GO! within 2.62 s of the press; no ball exists then,
        // and 0.04 s later it stands at (0, -3, 0).
        Assert.Contains("CountdownText: 3\nCountdownText: 2\nCountdownText: 1\nCountdownText: GO!\n",
            StartGame(0.02f) + Play("wait 0.66") + Play("wait 0.66") + Play("wait 0.66;wait 0.62"));
        Assert.Null(Find("Ball(Clone)"));
        Play("wait 0.04");
        Assert.Equal(new Vector3(0f, -3f, 0f), At("Ball(Clone)"));
        Play("wait 0.5");
        // Forward checks only the x of the unit displacement against 0.7071 ± 0.05, which is cos
        // 45°, so headings from about 41° to 49° off the x axis pass.
        Forward(At("Ball(Clone)") - new Vector3(0f, -3f, 0f));
    }

    [Fact]
    public void TheShopsBallIsShot()
    {
        Reset();
        SetShop.currentParticle = new GameObject("ShopBall", false);
        SetShop.currentParticle.AddComponent<Rigidbody2D>();
        // Launch without reset, or the ShopBall set just above would be replaced by its captured
        // initial value.
        Launch(false);
        Play("press Buttons LoadLevel Game;wait 2.7");
        Assert.Equal(1, Count("ShopBall(Clone)") - Count("Ball(Clone)"));
    }

    [Fact]
    public void TheBallSpeedsUpInItsDirection()
    {
        StartGame(2.7f);
        float start = Ball.velocity;
        Play("wait 1");
        // The speed is up 1 after 1 s and up 2.1 after 3 s, so the later two seconds add only 1.1
        // and the test pins the rate, not just growth.
        Assert.Equal(start + 1f, Ball.velocity, 0.03f);
        Play("wait 2");
        Assert.Equal(start + 2.1f, Ball.velocity, 0.03f);
        Forward(Find("Ball(Clone)").GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void ABallAtRestIsNudgedOn()
    {
        StartGame(3f);
        Find("Ball(Clone)").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Vector3 rest = At("Ball(Clone)");
        Play("wait 0.4");
        Assert.Equal(rest, At("Ball(Clone)"));
        Play("wait 0.3");
        Forward(At("Ball(Clone)") - rest);
    }

    [Fact]
    public void TheScoreShowsTheSpeedAndRaisesTheBestAndTheAchievements()
    {
        StartGame(2.58f);
        Assert.Null(TextOf("ScoreText"));
        Play("wait 0.1");
        // The text shows four decimals, which the 0.0001 tolerance against the saved best matches.
        Assert.Equal(Ball.velocity.ToString("F4"), TextOf("ScoreText"));
        Play("wait 15");
        Assert.Equal(float.Parse(TextOf("ScoreText")), Saved.highscoreB, 0.0001f);
        Assert.Equal(100, Achievements["ACHIEVEMENT_ID_SPEED_3"]);
        Assert.False(Achievements.ContainsKey("ACHIEVEMENT_ID_SPEED_5"));
    }

    [Fact]
    public void ATouchPlacesASphereWhereItTouches()
    {
        StartGame(2.7f);
        Play("touch 810 1440;wait 0.02");
        // The expected point lies halfway from the centre to the right wall at 2.81 and to the top
        // edge at 5.
        Assert.Equal(new Vector3(1.40625f, 2.5f, 0f), At("Sphere(Clone)"));
    }

    [Fact]
    public void NoSphereTooEarlyOnASphereOrOnceLost()
    {
        StartGame(0.1f);
        // Touches come at 0.1 s, which is too early, then at 2.7 s, which makes the sphere, then
        // at 2.72 s on that sphere; after the loss, a touch elsewhere adds none.
        Play("touch 810 1440;wait 2.6;touch 810 1440;wait 0.02;touch 810 1440;wait 0.02");
        Assert.Equal(1, Count("Sphere(Clone)"));
        Play("hit spikesLeft(Clone);wait 0.02;touch 100 100;wait 0.02");
        Assert.Equal(1, Count("Sphere(Clone)"));
    }

    [Fact]
    public void ASphereGrowsAndFadesWhenTheBallBounces()
    {
        StartGame(2.7f);
        Play("touch 810 1440;wait 0.04");
        // 0.1 + 0.1 × 9 × 0.02 = 0.118 after 0.04 s.
        Assert.Equal(0.1f + 0.1f * 9f * 0.02f, Find("Sphere(Clone)").transform.localScale.x, 0.0001f);
        Play("wait 1.1");
        Assert.InRange(Find("Sphere(Clone)").transform.localScale.x, 1f, 1.05f);
        Assert.Contains("sound bounce at (1.41, 2.50, 0.00)", Play("hit Sphere(Clone);wait 0.02"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bounce"));
        for (int i = 1; i <= 4; i++) Assert.Equal(1, Achievements["ACHIEVEMENT_ID_BOUNCE_" + i]);
        Assert.False(Find("Sphere(Clone)").GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(0f, Find("Glow").GetComponent<ParticleSystem>().rateOverTime);
        Play("wait 0.96");
        // The hit sphere is still there 0.98 s after the hit and gone by 1.04 s.
        Assert.Equal(1, Count("Sphere(Clone)"));
        Play("wait 0.06");
        Assert.Equal(0, Count("Sphere(Clone)"));
    }

    [Fact]
    public void TwoMoreTouchesElsewhereEndASphere()
    {
        StartGame(2.7f);
        Play("touch 810 1440;wait 0.02;touch 100 100;wait 0.02");
        GameObject first = Find("Sphere(Clone)");
        Assert.True(first.GetComponent<CircleCollider2D>().enabled);
        Play("touch 100 1800;wait 1.1");
        // Assert.False uses the GameObject's conversion to bool, which is expected to be false
        // once the first sphere has been removed.
        Assert.False(first);
    }

    [Fact]
    public void WallsStandAtTheEdgesAndBouncersInTheCorners()
    {
        StartGame(0.02f);
        string placed = string.Join("", Engine.live.FindAll(g => g.name == "Wall(Clone)" || g.name == "Bouncer(Clone)").ConvertAll(g => g.transform.position.ToString()));
        // The joined string checks the positions and also the order in Engine.live: left, right,
        // top and bottom walls, then the corner bouncers.
        Assert.Equal("(-2.81, 0.00, -9.70)(2.81, 0.00, -9.70)(0.00, 5.00, -9.70)(0.00, -5.00, -9.70)"
            + "(-2.81, -5.00, -9.70)(-2.81, 5.00, -9.70)(2.81, 5.00, -9.70)(2.81, -5.00, -9.70)", placed);
    }

    [Fact]
    public void SpikesRunRoundTheEdgesFasterAndFaster()
    {
        StartGame(0.02f);
        Assert.Equal(8, Engine.live.FindAll(g => g.GetComponent<LoseCollider>() != null).Count);
        Vector3 left = At("spikesLeft(Clone)"), right = At("spikesRight2(Clone)");
        Play("wait 1");
        float first = At("spikesLeft(Clone)").y - left.y;
        // In the first second both spikes move the same distance in opposite y directions; in the
        // next, spikesLeft moves over 5% further.
        Assert.Equal(-first, At("spikesRight2(Clone)").y - right.y, 0.001f);
        Play("wait 1");
        Assert.True(At("spikesLeft(Clone)").y - left.y - first > 1.05f * first);
        Play("wait 3");
        Assert.True(At("spikesTop(Clone)").x > left.x);
    }

    [Fact]
    public void AStarComesFliesToTheBallAndCounts()
    {
        StartGame(4.9f);
        Assert.Null(Find("Star(Clone)"));
        Play("wait 0.2");
        Vector3 star = At("Star(Clone)");
        Assert.InRange(Math.Abs(star.x), 0f, 2.5f);
        Assert.InRange(Math.Abs(star.y), 0f, 4.69f);
        Quaternion turn = Find("Star(Clone)").transform.rotation;
        Play("wait 0.5");
        Assert.Equal(star, At("Star(Clone)"));
        Assert.NotEqual(turn, Find("Star(Clone)").transform.rotation);
        Play("hit StarArea;wait 0.5");
        // Converting to Vector2 drops z, so the check asks that the squared planar distance to the
        // ball fall by more than 1 in 0.5 s.
        Vector2 before = star - At("Ball(Clone)"), after = At("Star(Clone)") - At("Ball(Clone)");
        Assert.True(after.x * after.x + after.y * after.y < before.x * before.x + before.y * before.y - 1f);
        Play("hit Star(Clone);wait 4.9");
        Assert.Equal(1, Saved.stars);
        Assert.Null(Find("Star(Clone)"));
        Play("wait 0.2");
        Assert.NotNull(Find("Star(Clone)"));
    }

    [Fact]
    public void LosingReportsSavesAndStopsTheGame()
    {
        StartGame(3f);
        float best = Saved.highscoreB;
        Play("hit spikesLeft(Clone);wait 0.02");
        // The long cast truncates, so a best of 2.34567 is expected as 23456.
        Assert.Equal((long)(best * 10000), PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_SPEED"]);
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
        Assert.Contains("<highscoreB>", PlayerPrefs.GetString("save"));
        Assert.Equal(0, PointsSpawner.maxPoints);
        string score = TextOf("ScoreText");
        Vector3 ball = At("Ball(Clone)"), spikes = At("spikesLeft(Clone)");
        // A second hit one second later must change nothing: the Ads count, score, ball and spikes
        // all stay as they were.
        Play("wait 1;hit spikesLeft(Clone);wait 0.02");
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
        Assert.Equal(score, TextOf("ScoreText"));
        Assert.Equal(ball, At("Ball(Clone)"));
        Assert.Equal(spikes, At("spikesLeft(Clone)"));
        Play("press Buttons LoadLevel Menu");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheAdShowsAtTheGoalAndSetsANewOne()
    {
        StartGame(2.7f);
        int goal = PlayerPrefs.GetInt("Goal");
        Assert.InRange(goal, 6, 7);
        string Lose() => Play("hit spikesLeft(Clone);wait 0.02;press Buttons LoadLevel Game;wait 2.7");
        for (int loss = 1; loss <= goal; loss++)
            Assert.Equal(loss == goal, Lose().Contains("[Ads] showing video"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
        goal = PlayerPrefs.GetInt("Goal");
        Assert.InRange(goal, 6, 7);
        // no ad loaded at the goal: the next loss with one loaded shows it
        Advertisement.loaded = false;
        for (int loss = 1; loss <= goal; loss++)
            Assert.DoesNotContain("[Ads]", Lose());
        Advertisement.loaded = true;
        Assert.Contains("[Ads] showing video", Lose());
    }

    [Fact]
    public void TheSavedGameOutlastsTheProgramButNotTheSignIn()
    {
        StartGame(5.1f);
        float best = Saved.highscoreB;
        Play("hit StarArea;hit Star(Clone);hit spikesLeft(Clone);wait 0.02");
        // Launch resets every static, so stars, best speed and volume reach the new run only
        // through the prefs file, and the sign-in runs again because loggedIn is not saved.
        Assert.Contains("signed in", Launch());
        Assert.Equal(1, Saved.stars);
        Assert.Equal(best, Saved.highscoreB);
        Assert.True(Saved.volume);
    }

    [Fact]
    public void TheMenuShowsTheBestSpeedAndTheStars()
    {
        Launch();
        Saved.stars = 3;
        Saved.highscoreB = 2.5f;
        SaveManager.Instance.Save();
        Assert.Contains("HighscoreText: HIGHEST SPEED: 2.5\nStarsText: 3\n", Launch() + Play("wait 0.02"));
    }

    [Fact]
    public void AButtonLoadsTheNamedScene()
    {
        Launch();
        Play("press Buttons LoadLevel Game");
        Assert.Null(Find("PlayButton"));
        Assert.NotNull(Find("Main Camera"));
    }

    [Fact]
    public void OneMusicLivesOnAcrossScenesAndNoneWithTheVolumeOff()
    {
        Launch();
        Play("wait 0.02;press Buttons LoadLevel Game;wait 0.02;press Buttons LoadLevel Menu;wait 0.02");
        Assert.Equal(1, Count("Music"));
        Saved.volume = false;
        SaveManager.Instance.Save();
        Launch();
        Play("wait 0.02");
        Assert.Equal(0, Count("Music"));
    }

    [Fact]
    public void TheFirstStartSignsInAndTheButtonsShowTheScreens()
    {
        Assert.Contains("RYou've successfully logged in", Launch());
        Assert.Contains("[Achievements]", Play("press Buttons ShowAchivements"));
        Assert.Contains("[Leaderboards]", Play("press Buttons ShowLeaderboards"));
    }

    [Fact]
    public void SignedOutTheButtonsSignIn()
    {
        Reset();
        Saved.loggedIn = true;
        Launch(false);
        string pressed = Play("press Buttons ShowAchivements");
        Assert.Contains("Login failed", pressed);
        Assert.DoesNotContain("[Achievements]", pressed);
    }

    [Fact]
    public void AMenuButtonTurnsAtItsAngle()
    {
        Launch();
        Play("wait 1");
        Quaternion turn = Find("PlayButton").transform.rotation;
        // A turn of θ about z has z = ±sin(θ/2) and w = cos(θ/2), so these checks ask for a 30°
        // turn either way, to three decimals.
        Assert.Equal(Math.Sin(15 * Math.PI / 180), Math.Abs(turn.z), 3);
        Assert.Equal(Math.Cos(15 * Math.PI / 180), turn.w, 3);
    }
}
