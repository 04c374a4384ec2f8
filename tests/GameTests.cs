/*
 * Drives the game end to end through Host's text commands (click, hold, wait, back, aim) and
 * asserts on three things: the screen text each command returns, the console output, and engine
 * objects looked up by name. Boot starts from the prefs file, and Do keeps the latest screen in a
 * field. Play, NextBase, Cross and Miss build on that field, so a test can step through whole
 * rounds. Cross and Miss only work during play, after Play has run.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine's state is static: every test is in this one class, so they run one at a time, each on a fresh boot.
public class GameTests
{
    /// <summary>
    /// The constructor redirects Console into this writer, so tests can check messages printed by
    /// the ad, sign-in and leaderboard code; xUnit builds a new instance for each test, so the
    /// output never mixes between tests.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Each instance gets its own temp file as the preferences store, so a test reboots with the
    /// settings it saved itself and sees no other test's settings.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    /// <summary>
    /// Holds the text from the latest Boot or command; NextBase and many assertions read it instead
    /// of calling Host again.
    /// </summary>
    string screen;

    public GameTests() => Console.SetOut(output);

    string Boot() => screen = Host.Boot(prefs);

    string Do(params string[] commands)
    {
        foreach (var command in commands) screen = Host.Command(command);
        return screen;
    }

    string Play()
    {
        Boot();
        // Half a second covers the switch from Splash to Game, which the first test shows lands
        // between 0.2 and 0.3 seconds after the click.
        return Do("click ButtonPlay", "wait 0.5");
    }

    (float near, float far) NextBase()
    {
        // The screen must name the next base's near and far edges; without a match both groups are
        // empty and float.Parse throws.
        var m = Regex.Match(screen, @"next base ([\d.]+) to ([\d.]+)");
        return (float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
    }

    // Lays the stick to end at the next base's middle, on its star.
    string Cross()
    {
        var (near, far) = NextBase();
        // For a base from 3.0 to 3.6, the hold is (3.0 + 3.6) / 2 - 0.1 = 3.2, and 2.1 seconds
        // lets the walk across finish.
        return Do($"hold {(near + far) / 2 - 0.1f}", "wait 2.1");
    }

    /// <summary>
    /// Relies on a 0.3-second hold falling short of any base; 4.2 seconds covers the fall, the
    /// game-over screen and the interstitial, which the game-over test times at 3.5 plus 0.7.
    /// </summary>
    string Miss() => Do("hold 0.3", "wait 4.2");

    /// <summary>
    /// Throws if no active object has this name or it has no Renderer.
    /// </summary>
    static float Offset(string name) => GameObject.Find(name).GetComponent<Renderer>().material.mainTextureOffset.x;

    [Fact]
    public void PlayShrinksItsButtonAndLoadsGameOnce()
    {
        Assert.Contains("<ButtonPlay>", Boot());
        var play = GameObject.Find("ButtonPlay");
        // The second click must be ignored: the button is already marked off, and only one load of
        // Game follows.
        Assert.Contains("<ButtonPlay off>", Do("click ButtonPlay", "click ButtonPlay", "wait 0.2"));
        Assert.StartsWith("Splash", screen);
        // This range catches the button partway through shrinking, before the scene change.
        Assert.InRange(play.transform.localScale.x, 0.3f, 0.99f);
        Assert.StartsWith("Game", Do("wait 0.1"));
        var manager = GameObject.Find("GameManager");
        Do("wait 1");
        // The overloaded != treats a destroyed object as null, so this fails if the GameManager
        // found earlier was destroyed during the extra second.
        Assert.True(manager != null);
    }

    [Fact]
    public void SoundButtonFlipsTheKeptSettingAndEveryVolume()
    {
        Boot();
        var music = GameObject.Find("Menu").GetComponent<AudioSource>();
        Assert.Equal(1, music.volume);
        Assert.Contains("ButtonVolume [soundOff]", Do("click ButtonVolume"));
        Assert.Equal(0, music.volume);
        Do("click ButtonPlay", "wait 0.5");
        Assert.Equal(0, GameObject.Find("Player").GetComponent<AudioSource>().volume);
        Assert.Equal(0, GameObject.Find("Sounds").GetComponent<AudioSource>().volume);
        // Booting again with the same prefs file shows that the sound-off choice was saved and
        // reloaded.
        Assert.Contains("ButtonVolume [soundOff]", Boot());
        Assert.Contains("ButtonVolume [soundOn]", Do("click ButtonVolume"));
        Assert.Equal(1, GameObject.Find("Menu").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void AStickReachingTheNextBaseCarriesThePlayerOnAndScores()
    {
        Play();
        Assert.Contains("stick 2.30", Do("hold 2.2"));
        var end = GameObject.Find("LineEndPoint").transform;
        Do("wait 0.5");
        // The stick's end lies one stick length, 2.3, right of x = -2, so at 0.3.
        Assert.Equal(-2 + 2.3f, end.position.x, 2);
        Assert.Equal(1.1f, end.position.y, 2);
        Assert.Contains("ScoreValueText \"1\"", Do("wait 1.6"));
        Assert.Equal(-3, GameObject.Find("Platform").transform.position.x, 3);
        Transform here = GameObject.Find("Base2").transform, next = GameObject.Find("Base1").transform;
        Assert.InRange(next.localPosition.x - here.localPosition.x, 2, 5);
        Assert.InRange(next.localScale.x, 0.4f, 1);
        // The star sits at the next base's centre, which is the point Cross aims for.
        Assert.Equal(next.position.x, GameObject.Find("Star").transform.position.x, 3);
        Assert.Contains("stick 0.60", Do("hold 0.5"));
    }

    [Fact]
    public void HoldingPastTheLongestStickShrinksItBack()
    {
        Play();
        // A seven-second hold ends at 5.90, not longer, so the stick length turns back after its
        // maximum.
        Assert.Contains("stick 5.90", Do("hold 7"));
    }

    [Fact]
    public void AMissDropsThePlayerAndTheBestScoreOnlyRises()
    {
        Play();
        Cross();
        var (_, far) = NextBase();
        var model = GameObject.Find("Model").GetComponent<Animator>();
        // Holding 0.5 past the far edge overshoots the base; with one point scored, this is the
        // miss that sets the best score to 1.
        Do($"hold {far + 0.5f}", "wait 4.2");
        Assert.Contains("PlayerScore \"1\" | PlayerHighScore \"1\"", screen);
        Assert.True(model.GetBool("Die"));
        // The Animator is fetched again after the restart instead of keeping the reference from
        // the last round.
        Do("click ButtonPlayAgain");
        model = GameObject.Find("Model").GetComponent<Animator>();
        Miss();
        Assert.False(GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.True(model.GetBool("TriggerLayOnGround"));
        Assert.Contains("PlayerScore \"0\" | PlayerHighScore \"1\"", screen);
    }

    [Fact]
    public void AStickEndingOnTheStarAddsAKeptCoin()
    {
        Play();
        Assert.Contains("CoinValueText \"1\"", Cross());
        Miss();
        Assert.Contains("CoinValueText \"1\"", Do("click ButtonPlayAgain"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_COINS));
    }

    [Fact]
    public void TheFifthPointBringsAnEnemyThatAHitDestroys()
    {
        Play();
        for (int i = 0; i < 5; i++) Cross();
        Assert.Contains("<btnShoot>", screen);
        Assert.Contains("Heart3 [redHeart]", screen);
        // Aiming at 40 degrees misses; one missed shot turns the first heart black and leaves
        // PlayerLife at 2.
        Assert.Contains("Heart1 [blackHeart]", Do("aim 40", "click btnShoot", "wait 2.8"));
        Assert.Equal(2, GameManager.PlayerLife);
        Do("aim 0", "click btnShoot", "wait 2");
        Assert.True(GameObject.Find("Enemy") == null);
        Assert.DoesNotContain("btnShoot", screen);
        // Destroying the enemy must allow scoring again, which the next crossing proves by
        // reaching 6.
        Assert.True(GameManager.Instance.isValidToIncrease);
        Assert.Contains("ScoreValueText \"6\"", Cross());
    }

    [Fact]
    public void ThreeMissedShotsEndTheGame()
    {
        Play();
        for (int i = 0; i < 5; i++) Cross();
        Do("aim -30");
        // Each missed shot costs one heart, and 2.8 seconds lets every shot resolve before the
        // next click.
        for (int i = 0; i < 3; i++) Do("click btnShoot", "wait 2.8");
        Do("wait 2");
        Assert.Contains("Heart3 [blackHeart]", screen);
        Assert.Contains("PlayerScore \"5\"", screen);
        Assert.Contains("Interstitial ad shown", output.ToString());
    }

    [Fact]
    public void GameOverShowsTheAdPausesAndOffersPlayAgainHomeAndStatus()
    {
        Play();
        Cross();
        Do("hold 0.3", "wait 3.5");
        Assert.Contains("<ButtonPlayAgain>", screen);
        Assert.DoesNotContain("Interstitial", output.ToString());
        Do("wait 0.7");
        Assert.Contains("Interstitial ad shown", output.ToString());
        Assert.Equal(0, Time.timeScale);
        Do("click ButtonStatus");
        // Best is 1 because the single Cross scored one point before the miss.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: best 1", output.ToString());
        Assert.Contains("ScoreValueText \"0\"", Do("click ButtonPlayAgain"));
        Assert.Equal(1, Time.timeScale);
        Miss();
        Assert.StartsWith("Splash", Do("click ButtonHome"));
    }

    [Fact]
    public void OnlyASignedInPlayerReportsAndSeesTheLeaderboard()
    {
        Play();
        Assert.Contains("Signed in!", output.ToString());
        Miss();
        Assert.Contains("Leaderboard update success: True", output.ToString());
        // The next sign-in fails; FindObjectsOfType picks the first GpgManager found among active
        // objects.
        PlayGamesPlatform.SignInFails = true;
        UnityEngine.Object.FindObjectsOfType<GpgManager>()[0].SignIn();
        Do("click ButtonStatus");
        Assert.Contains("Sign-in failed", output.ToString());
        Assert.Contains("Cannot show leaderboard: not authenticated", output.ToString());
        Assert.DoesNotContain("Leaderboard YOUR_LEADERBOARD_ID", output.ToString());
    }

    [Fact]
    public void TheBackKeyPausesUntilNoAndYesQuits()
    {
        Play();
        Assert.Contains("<ButtonNo> | <ButtonYes>", Do("back"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("ButtonNo", Do("click ButtonNo"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("stick 0.10", Do("hold 0.3"));
        Assert.Contains("stick 0.60", Do("wait 0.2", "hold 0.5"));
        // After a game over, answering No leaves the game paused, while on the home screen it
        // restores timeScale to 1.
        Do("wait 4.2", "back", "click ButtonNo");
        Assert.Equal(0, Time.timeScale);
        Do("click ButtonHome", "back", "click ButtonNo");
        Assert.Equal(1, Time.timeScale);
        Do("click ButtonYes");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void BackgroundsAndFloorScrollWithTime()
    {
        Boot();
        float splash = Offset("Background");
        Do("wait 1");
        Assert.True(Offset("Background") > splash);
        Do("click ButtonPlay", "wait 0.5");
        float floor = Offset("Floor");
        Do("hold 1", "wait 0.5");
        Assert.True(Offset("Floor") > floor);
        // Holding resets the background offset to 0; it then scrolls only while the player walks
        // and stays fixed once the walk ends.
        Assert.Equal(0, Offset("Background"));
        Do("wait 0.5");
        float running = Offset("Background");
        Assert.True(running > 0);
        Do("wait 1");
        float after = Offset("Background");
        Assert.True(after > running);
        Assert.Equal(after, Offset("Background"));
        Do("wait 1");
        Assert.Equal(after, Offset("Background"));
    }

    [Fact]
    public void UnknownCommandsAndButtonsListTheCommands()
    {
        Boot();
        // The exact message is checked, so changing the command list means updating this string.
        Assert.Equal("Unknown command: jump. Commands: hold S, wait S, click NAME, back, aim DEG", Host.Command("jump"));
        Assert.StartsWith("No active button btnShoot.", Host.Command("click btnShoot"));
        Assert.StartsWith("Unknown command: wait x.", Host.Command("wait x"));
    }
}
