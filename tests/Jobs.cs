/*
 * Drives the game as a player would, through pipe-separated text commands sent to Host, then
 * checks scenes, active objects, components, texts and saved data. Play turns a command string
 * into Host.Execute calls in order and looks up objects, texts and sounds by name. xUnit builds a
 * new GameJobs for each test, so Host.Start runs before every test that covers menus, movement and
 * the minigames. PortalJobs first starts a local web portal and puts its address in PORTAL_URL,
 * then checks logins and whether coins and purchases come back from the portal.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

// The engine stand-in is one world per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's own commands, scenes and scripts, as a user plays them.
static class Play
{
    /// <summary>
    /// Splitting on '|' keeps the commands in order, so "scene Hub|frames 1" runs "scene Hub" and
    /// then "frames 1".
    /// </summary>
    public static void Run(string commands) => commands.Split('|').ToList().ForEach(Host.Execute);
    public static GameObject Get(string name) => Host.Find(name);
    public static string ActiveScene => SceneManager.GetActiveScene().name;
    public static string Text(string name) => Get(name).GetComponent<TMP_Text>().text;
    /// <summary>
    /// First throws if the object's Audio_Manager has no sound of that name, so a misspelled name
    /// fails the test instead of giving null.
    /// </summary>
    public static AudioSource Sound(string name, string sound) => Get(name).GetComponent<Audio_Manager>().sounds.First(s => s.name == sound).source;
}

public class GameJobs
{
    public GameJobs() => Host.Start();

    /// <summary>
    /// Both strings start with a scene name so that "scene {from}" turns them into full chains.
    /// Lost presses Space in Game_2 and runs 62 frames. Won presses Space, runs one frame, then
    /// makes Rat1 hit Floor.
    /// </summary>
    const string Lost = "Game_2|down Space|frames 62", Won = "Game_2|down Space|frames 1|hit Rat1 Floor|frames 1";

    [Theory]
    [InlineData("Hub", "Level 1", "Game_1")]
    [InlineData("Hub", "Level 2", "Game_2")]
    [InlineData("Hub", "Level 3", "Game_3")]
    [InlineData("Game_1", "Play Again", "Game_1")]
    [InlineData("Game_1", "Hub", "Hub")]
    [InlineData("Game_1", "Main Menu", "Main_Menu")]
    [InlineData(Lost, "Play Again", "Game_2")]
    [InlineData("Game_3", "Hub", "Hub")]
    [InlineData("Game_3", "Main Menu", "Main_Menu")]
    [InlineData(Won, "Play Again", "Game_2")]
    [InlineData(Won, "Hub", "Hub")]
    [InlineData(Won, "Main Menu", "Main_Menu")]
    public void ButtonsOpenTheirScenes(string from, string button, string scene)
    {
        Run($"scene {from}|click {button}");
        // The object listed last before the frame belongs to the old scene. After one frame it
        // must compare equal to null, and only then is the new scene active.
        var before = Engine.Objects.Last();
        Run("frames 1");
        Assert.Equal(scene, ActiveScene);
        Assert.True(before == null);
    }

    [Fact]
    public void PlayerWalksTurnsAndJumpsFromTheGroundOnly()
    {
        // The expected angles mean two degrees per unit of mouse: X 10 gives a yaw of 20, and Y 5
        // gives a camera pitch of -10, which eulerAngles reports as 350.
        Run("scene Hub|down W|frames 60|up W|mouse 10 5|frames 1");
        var player = Get("Player").transform;
        Assert.InRange(player.position.z, 14.7f, 15.01f);
        Assert.Equal(20f, player.eulerAngles.y, 0.01f);
        Assert.Equal(350f, Get("Camera").transform.eulerAngles.x, 0.01f);

        Run("down Space|frames 1|up Space|frames 5");
        var body = player.GetComponent<Rigidbody>();
        float rising = body.linearVelocity.y;
        // Five frames after the jump, the player must still be moving up and must be above y = 1,
        // which is the half height of a default capsule resting on the ground.
        Assert.True(rising > 0 && player.position.y > 1);
        // This second press comes while the player is in the air. After one more frame the
        // vertical velocity must be below rising, so gravity acted and no new jump was added.
        Run("down Space|frames 1|up Space");
        Assert.True(body.linearVelocity.y < rising);
    }

    [Theory]
    [InlineData("click Open Shop", "click Close Shop")]
    [InlineData("down Escape|frames 1|up Escape", "down Escape|frames 1|up Escape")]
    public void NoTurningWhileTheShopIsOpenOrTheGamePaused(string stop, string resume)
    {
        Run($"scene Hub|frames 1|{stop}|mouse 10 0|frames 1");
        Assert.Equal(0f, Get("Player").transform.eulerAngles.y);
        // Opening the shop leaves the game running, while Escape pauses it. Either way, IsPaused
        // must match a timeScale of 0.
        Assert.Equal(Master_Script.IsPaused, Time.timeScale == 0);
        Run($"{resume}|mouse 10 0|frames 1");
        // After resuming, the same mouse 10 must turn the player by 20 degrees again, and
        // timeScale must be 1.
        Assert.Equal(20f, Get("Player").transform.eulerAngles.y, 0.01f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CageMovesDropsAndCatchesARat()
    {
        // Holding D for 11 frames must carry the cage to x = 1. The floor stays inactive until the
        // cage drops.
        Run("scene Game_2|down D|frames 11|up D");
        var cage = Get("Cage").transform;
        Assert.Equal(1f, cage.position.x, 0.01f);
        Assert.False(Get("Floor").activeSelf);
        Run("down Space|frames 2");
        Assert.True(Get("Floor").activeSelf);
        Assert.False(Get("Lose").activeSelf);
        Assert.Equal(4f, cage.position.y);
        Assert.True(Sound("Cage", "Fence").isPlaying);
        // The win needs both rats on the floor within one frame, and it pays 5 coins into
        // GameDataManager.
        Run("hit Rat1 Floor|hit Rat2 Floor|frames 1");
        Assert.True(Get("Win").activeSelf);
        Assert.Equal("+5 Coins", Text("Coins"));
        Assert.Equal(5, GameDataManager.Instance.CoinBalance);
    }

    [Fact]
    public void CageDropsWhenTimeRunsOutAndNoRatLoses()
    {
        // With no input, the cage must drop on its own within 670 frames. No rat is caught, so
        // Lose shows and the game freezes at timeScale 0.
        Run("scene Game_2|frames 670");
        Assert.True(Get("Lose").activeSelf);
        Assert.False(Get("Win").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Theory]
    [InlineData("Game_1|hit Arrow Hit1", 3, 5)]
    [InlineData("Game_1|hit Arrow Hit2", 2, 3)]
    [InlineData("Game_1|hit Arrow Hit3", 1, 1)]
    [InlineData("Game_1|hit Arrow Hit4", 0, 0)]
    [InlineData("Game_3|hit Tomahawk Hit1", -1, 1)]
    [InlineData("Game_3|hit Tomahawk Hit2", -1, 3)]
    [InlineData("Game_3|hit Tomahawk Hit3", -1, 5)]
    [InlineData("Game_3|hit Tomahawk Hit4", -1, 0)]
    public void RingsGiveTheirPointsAndCoins(string play, int points, int coins)
    {
        Run($"scene {play}|frames 1");
        // A points value of -1 marks a Game_3 play, which has no Points check. In Game_1 the rings
        // Hit1 to Hit4 give 3 to 0 points.
        if (points >= 0) Assert.Equal(points, Get("Arrow").GetComponent<Points>().points);
        Assert.Equal(coins, GameDataManager.Instance.CoinBalance);
        Assert.Equal(coins > 0, Get("Win").activeSelf);
        Assert.Equal(coins == 0, Get("Lose").activeSelf);
        if (coins > 0) Assert.Equal($"+{coins} Coins", Text("Coins"));
    }

    [Theory]
    [InlineData(8, "point0")]
    [InlineData(23, "point1")]
    [InlineData(38, "point2")]
    [InlineData(60, "point3")]
    public void SliderClickShowsItsBandsPoint(int frames, string point)
    {
        Run("scene Game_3");
        // The slider X must be 800 + 0.7 per frame of 1/30 s. For example, 8 frames give 805.6 and
        // 60 give 842, and each of these lands in the band of a different point.
        for (int i = 0; i < frames; i++) Engine.Frame(1f / 30);
        Assert.Equal(800 + 0.7f * frames, Get("Slider").GetComponent<Slider>().X, 0.1f);
        Run("down Mouse0|frames 1");
        Assert.Equal(new[] { point }, new[] { "point0", "point1", "point2", "point3" }.Where(p => Get(p).activeSelf));
        Assert.False(Get("Empty").activeSelf);
    }

    [Fact]
    public void WheelTurnsToItsButtonsAngleThenShowsThePointer()
    {
        Run("scene Wheel|frames 1");
        var spin = Get("Wheel").GetComponent<Spin>();
        // The visible button is read from WinOrLose, where 1 means Win, so the test holds for
        // either outcome.
        string shown = spin.WinOrLose == 1 ? "Win" : "Lose";
        Assert.Equal(new[] { shown }, new[] { "Win", "Lose" }.Where(b => Get(b).activeSelf));
        Run($"click {shown}|frames 30");
        Assert.False(Get("Win").activeSelf || Get("Lose").activeSelf);
        Assert.True(Sound("Wheel", "Wheel_Spin").isPlaying);
        Assert.False(Get("Pointer").activeSelf);
        // After 61 frames in all the pointer shows, and the wheel's z angle must be within half a
        // degree of target.
        Run("frames 31");
        Assert.True(Get("Pointer").activeSelf);
        Assert.Equal(spin.target, Get("Wheel").transform.eulerAngles.z, 0.5f);
    }

    [Fact]
    public void KeptObjectLivesOnAndGameDataManagerStaysOne()
    {
        Run("frames 1");
        var kept = Get("DontDestroy");
        var data = GameDataManager.Instance;
        // Two scene loads must keep the DontDestroy object and the same GameDataManager, and only
        // one object may carry that manager.
        Run("scene Hub|scene Main_Menu|frames 1");
        Assert.True(kept != null);
        Assert.Same(data, GameDataManager.Instance);
        Assert.Single(Engine.Objects, g => g.GetComponent<GameDataManager>() != null);
    }

    [Fact]
    public void ShotStopsTheMusicByNameAndAnUnknownNameWarns()
    {
        Run("scene Game_1|frames 1");
        Assert.True(Sound("Target", "Music").isPlaying);
        // Thirty frames after the shot, the music must be stopped, the aim hidden, and the arrow
        // past z = 5.
        Run("down Mouse0|frames 30");
        Assert.False(Sound("Target", "Music").isPlaying);
        Assert.False(Get("Aim").activeSelf);
        Assert.True(Get("Arrow").transform.position.z > 5);
        var console = Console.Out;
        var output = new StringWriter();
        // Console output is captured only around the Play call, so the warning about the unknown
        // name can be checked.
        Console.SetOut(output);
        Get("Target").GetComponent<Audio_Manager>().Play("Drums");
        Console.SetOut(console);
        Assert.Contains("Sound with name 'Drums' not found", output.ToString());
    }
}

public class PortalJobs : IDisposable
{
    const string Alice = "type Email alice@example.com|type Password wonderland|click Login|frames 1";
    /// <summary>
    /// Port 0 lets the system choose a free port, and the user data is read from users.json beside
    /// the test binaries.
    /// </summary>
    readonly WebApplication portal = PortalServer.Create("http://127.0.0.1:0", Path.Combine(AppContext.BaseDirectory, "users.json"));

    public PortalJobs()
    {
        portal.StartAsync().Wait();
        // The bound address is known only after the portal has started, because of port 0. It is
        // published before Host.Start runs.
        Environment.SetEnvironmentVariable("PORTAL_URL", portal.Urls.First());
        Host.Start();
    }

    public void Dispose() => portal.StopAsync().Wait();

    [Fact]
    public void LoginWithTabAndReturnLoadsTheHubWithTheUsersData()
    {
        var status = Get("Status").GetComponent<TMP_Text>();
        // Tab must move the selection from Email to Password, and Return must submit the form like
        // the Login button does.
        Run("type Email bob@example.com|down Tab|frames 1|up Tab");
        Assert.Equal("Password", EventSystem.current.currentSelectedGameObject.name);
        Run("type Password builder|down Return|frames 2");
        Assert.Equal("Welcome, Bob!", status.text);
        Assert.Equal("Hub", ActiveScene);
        var data = GameDataManager.Instance;
        // These values are Bob's data as the portal returns it: 120 coins, 22 item slots, and item
        // 1 owned.
        Assert.Equal((120, "bob@example.com", 22, true), (data.CoinBalance, data.UserEmail, data.PurchasedItems.Length, data.PurchasedItems[1]));
    }

    [Theory]
    [InlineData("alice@example.com", "rabbit", false, "Login Failed: Incorrect password.")]
    [InlineData("alice@example.com", "wonderland", true, "Network Error: ")]
    public void FailedLoginSaysWhyAndTheButtonWorksAgain(string email, string password, bool portalDown, string status)
    {
        // Stopping the portal first turns the login into a network error. StartsWith is used
        // because the text after the prefix can vary.
        if (portalDown) portal.StopAsync().Wait();
        Run($"type Email {email}|type Password {password}|click Login|frames 1");
        Assert.StartsWith(status, Text("Status"));
        Assert.True(Get("Login").GetComponent<Button>().interactable);
        Assert.Equal("Main_Menu", ActiveScene);
    }

    // A new login shows what the portal holds.
    [Theory]
    [InlineData("click Level 1|frames 1|hit Arrow Hit1", 55, false)]
    [InlineData("click Open Shop|click Item 1|click Item 1|click Item 3", 30, true)]
    public void CoinsAndPurchasesReachThePortalOnlyWhenAffordable(string play, int coins, bool item1Owned)
    {
        // The second login reloads the data from the portal. Case one expects 55 after a Hit1
        // worth 5 coins. Case two expects 30 coins, item 1 owned and item 3 not owned.
        Run($"{Alice}|{play}|frames 1|scene Main_Menu|{Alice}");
        var data = GameDataManager.Instance;
        Assert.Equal((coins, item1Owned, false), (data.CoinBalance, data.PurchasedItems[1], data.PurchasedItems[3]));
    }
}
