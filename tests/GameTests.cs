/*
 * Drives the game through Host.Execute, using the same text commands the example host reads, and
 * then checks scene objects, PlayerPrefs and the printed output. The constructor sends Console
 * output to a StringWriter, resets the statics that scripts keep between scenes, and restarts the
 * game at the main menu, so each test begins at scene 0 with empty PlayerPrefs. Drive skips the
 * menus by saving a level number and loading scene 2 directly. Until runs frames up to a limit and
 * fails if its condition never holds. Count counts printed lines that equal a given line.
 */
using System;
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Captures everything printed, so the [ad], [open] and [sound] checks can read it through
    /// Count.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        // These statics outlive Host.Start, which clears only PlayerPrefs, objects and coroutines,
        // so a flag left by an earlier test would leak in.
        Constants.starttime = false;
        Constants.tiltcontrol = false;
        checkparking.passengerloadcount = 0;
        Host.Start();
    }

    static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Host.Execute(line);
    }

    static GameObject Find(string name) => Host.Find(name);

    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    static void Until(Func<bool> condition)
    {
        // At most 1000 frames, which is 20 s of game time at timeScale 1; the assert after the
        // loop fails the test if the condition never held.
        for (int i = 0; i < 1000 && !condition(); i++)
            Engine.Frame();
        Assert.True(condition());
    }

    // The engine loads the driving scene as level selection leaves it.
    static void Drive(int level)
    {
        // The driving scene sets up the level saved under levelno; the one frame runs its Start
        // methods before the test looks.
        PlayerPrefs.SetInt("levelno", level);
        Engine.LoadLevel(2);
        Engine.Frame();
    }

    /// <summary>
    /// TrimEnd drops the '\r' that Windows line ends leave after splitting on '\n'. Lines must
    /// match whole, so "gameover" and "gameover not" are counted apart.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    [Fact]
    public void MainMenuShowsTheBannerOpensTheLinksAndPlayGoesToLevelSelection()
    {
        // A pressed button shrinks to 0.8 until buttonUnPress puts it back to 1.
        Do("MoreApps MoreApps", "feedBack Feedback");
        Assert.Equal(1, Count("[ad] banner SMART_BANNER loaded at BOTTOM"));
        Assert.Equal(1, Count("[ad] banner shown"));
        Assert.Equal(2, output.ToString().Split('\n').Count(l => l.StartsWith("[open] ")));
        Assert.Equal(0.8f, Find("Feedback").transform.localScale.x);
        Do("buttonUnPress Feedback");
        Assert.Equal(1f, Find("Feedback").transform.localScale.x);
        // The frame after the handler loads the requested level, so level 1 is already loaded when
        // the assert runs.
        Do("PlayClicked Play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TheStartPathLoadsTheDrivingSceneWithTheSelectedTaxiAtAStand()
    {
        Do("PlayClicked Play", "LevelSelect 1");
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.True(Find("Loading").activeSelf);
        Assert.Equal(1, Count("[ad] banner removed"));
        Image bar = Get<Image>("LoadingBar");
        float fill = 0;
        // Capped at 200 frames (4 s). fill keeps the bar's value from the last frame in which
        // level 1 was still loaded.
        for (int i = 0; i < 200 && Application.loadedLevel == 1; i++)
        {
            fill = bar.fillAmount;
            Engine.Frame();
        }
        // The bar ends at exactly 1, and only then is the driving scene loaded.
        Assert.Equal(1f, fill);
        Assert.Equal(2, Application.loadedLevel);
        // Loading only builds scene 2; this frame runs its Start methods before the taxi is
        // checked.
        Engine.Frame();
        GameObject taxi = Find("Taxi");
        Assert.Equal("Player", taxi.tag);
        Assert.Contains(taxi.transform.position, new[] { Find("Stand1").transform.position, Find("Stand2").transform.position });
    }

    [Fact]
    public void LevelSelectionLocksFromTheUnlockedLevelAndGoesBack()
    {
        // PlayClicked's frame ends by loading level 1; "wait 0.02" is one more frame, in which the
        // new scene starts.
        Do("PlayClicked Play", "wait 0.02");
        // A missing key is seeded with 1: only level 1 is open.
        Assert.Equal(1, PlayerPrefs.GetInt("unlocklevelno"));
        Assert.False(Find("Lock1").activeSelf);
        Assert.True(Find("Lock2").activeSelf);
        Assert.True(Find("Lock15").activeSelf);
        Assert.Equal(1, Count("[ad] interstitial shown"));
        // LockClicked takes no argument. "on LockDialog" forces the dialog on so that OK can be
        // seen to close it.
        Do("LockClicked", "on LockDialog", "LockDialogeOkBtn OK");
        Assert.False(Find("LockDialog").activeSelf);
        Do("BackClicked Back");
        Assert.Equal(0, Application.loadedLevel);

        PlayerPrefs.SetInt("unlocklevelno", 5);
        Do("PlayClicked Play", "wait 0.02");
        Assert.False(Find("Lock5").activeSelf);
        Assert.True(Find("Lock6").activeSelf);
    }

    [Fact]
    public void TheSavedVehicleIsFollowedAndDrivenAndNextVehicleWraps()
    {
        // Index 1 is Taxi2, the second taxi built. The loop covers Taxi2 and then Taxi, and
        // NextVehicle from Taxi wraps back to Taxi2.
        PlayerPrefs.SetInt("vehicle", 1);
        Drive(1);
        foreach (string name in new[] { "Taxi2", "Taxi" })
        {
            GameObject vehicle = Find(name);
            Assert.True(vehicle.activeSelf);
            Assert.Equal("Player", vehicle.tag);
            Assert.Same(vehicle.transform, Get<SmoothFollow1>("Camera").target);
            // The handbrake reaches the vehicle now shown, so control follows each swap.
            Do("BreakButtonPressed");
            Assert.Equal(1f, vehicle.GetComponent<VehicleStandardInput>().handbrakeInput);
            Do("NextVehicle");
            Assert.False(vehicle.activeSelf);
        }
        Assert.Same(Find("Taxi2").transform, Get<SmoothFollow1>("Camera").target);
    }

    [Fact]
    public void ALevelShowsCashAndObjectiveAndSetsTwoSpotsTheLastTheHiddenDropOff()
    {
        PlayerPrefs.SetInt("cash", 2500);
        // Level 15 takes two of the four spots out of Parking (their parent becomes null) and
        // hides the last of them, whose dot is red.
        Drive(15);
        Assert.Equal("2500", Get<Text>("Cash").text);
        Assert.True(Find("Objective").activeSelf);
        var picked = Enumerable.Range(1, 4).Select(i => Find("Spot" + i)).Where(s => s.transform.parent == null).ToList();
        Assert.Equal(2, picked.Count);
        Assert.Equal(2, Find("Parking").transform.childCount);
        Assert.Contains(LevelManager.lastparking, picked);
        Assert.False(LevelManager.lastparking.activeSelf);
        Assert.True(picked.Single(s => s != LevelManager.lastparking).activeSelf);
        Assert.Equal("red-dot", LevelManager.lastparking.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);

        // Level 16 leaves all four spots in place and sets no last spot. lastparking is static, so
        // the new scene has overwritten the value that level 15 left.
        Drive(16);
        Assert.Null(LevelManager.lastparking);
        Assert.Equal(4, Find("Parking").transform.childCount);
        Assert.False(Find("Objective").activeSelf);
    }

    [Fact]
    public void TheControlsDriveTheTaxi()
    {
        Drive(1);
        VehicleStandardInput input = Get<VehicleStandardInput>("Taxi");
        Do("objectiveok");
        Assert.False(Find("Objective").activeSelf);
        Assert.True(Find("Controls").activeSelf);
        Do("ButtonControl");
        Assert.False(Find("ControlDialog").activeSelf);
        Assert.True(Find("Steer").activeSelf);
        Do("ReverseButtonPressed");
        Assert.Equal((0f, 1f), (input.forwardInput, input.reverseInput));
        Do("ReverseButtonReleased", "BreakButtonPressed");
        Assert.Equal((0f, 1f), (input.reverseInput, input.handbrakeInput));
        Assert.True(Find("backlights").activeSelf);
        Do("BreakButtonReleased", "LeftButtonPressed Left");
        Assert.False(Find("backlights").activeSelf);
        Assert.Equal((-1f, 0.8f), (input.steerInput, Find("Left").transform.localScale.x));
        Do("LeftButtonReleased Left", "RightButtonPressed Right");
        Assert.Equal(1f, input.steerInput);
        Do("RightButtonReleased Right", "HornBtnClick Horn", "HornBtnOff Horn", "CameraSwitchPressed CamSwitch");
        Assert.Equal((0f, 1f), (input.steerInput, Find("Right").transform.localScale.x));
        Assert.Equal((1, 1), (Count("[sound] horn plays"), Count("[sound] horn stops")));
        Assert.Equal(0.8f, Find("CamSwitch").transform.localScale.x);

        // Tilt mode hides the steering buttons and steers from the device's tilt.
        Do("TiltControl", "tilt 0.4", "wait 0.02");
        Assert.False(Find("Steer").activeSelf);
        Assert.Equal(0.4f, input.steerInput);
        // Back in button mode, tilt no longer steers, and steerInput keeps its last tilt value of
        // 0.4.
        Do("ButtonControl", "tilt -0.7", "wait 0.02");
        Assert.Equal(0.4f, input.steerInput);
    }

    [Fact]
    public void GearsCycleAndDecideWhichWayTheRaceButtonDrives()
    {
        Drive(1);
        VehicleStandardInput input = Get<VehicleStandardInput>("Taxi");
        // From GearN, four presses go D, N, R, N. In D the race button drives forward, in R it
        // drives backward, and in N it does not drive at all.
        foreach (var (gear, forward, reverse) in new[] { ("GearD", 1f, 0f), ("GearN", 0f, 0f), ("GearR", 0f, 1f), ("GearN", 0f, 0f) })
        {
            Do("GearPress");
            Assert.Equal(new[] { gear }, new[] { "GearN", "GearD", "GearR" }.Where(g => Find(g).activeSelf));
            Do("RaceButtonPressed");
            Assert.Equal((forward, reverse), (input.forwardInput, input.reverseInput));
            Do("RaceButtonReleased");
            Assert.Equal((0f, 0f), (input.forwardInput, input.reverseInput));
        }
        // Without gears the race button drives forward, whatever gear shows.
        Get<GameControl>("GameControl").isGear = false;
        // Three presses from GearN show GearR, yet the race button still drives forward.
        Do("GearPress", "GearPress", "GearPress", "RaceButtonPressed");
        Assert.True(Find("GearR").activeSelf);
        Assert.Equal((1f, 0f), (input.forwardInput, input.reverseInput));
    }

    [Fact]
    public void PauseStandsTimeStillUntilResumeAndRestartMenuAndNextLevelRunAgain()
    {
        Drive(1);
        TimeerScript timer = Get<TimeerScript>("Timer");
        Do("ButtonControl", "StartTyping hi", "PauseButtonClicked Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("PauseDialog").activeSelf);
        Assert.False(Find("Controls").activeSelf);
        Assert.Equal(1, Count("[ad] interstitial shown"));
        float sec = timer.sec;
        // 100 frames with a deltaTime of 0: the countdown holds and the typing text stays empty.
        Do("wait 2");
        Assert.Equal((sec, ""), (timer.sec, Get<Text>("Typing").text));
        Do("ResumeButtonClicked Resume", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PauseDialog").activeSelf);
        Assert.True(Find("Controls").activeSelf);
        Assert.True(timer.sec < sec);
        Assert.Equal("hi", Get<Text>("Typing").text);

        foreach (var (button, level) in new[] { ("RestartButtonClicked", 2), ("NextLevelButtonClicked", 2), ("MainMenuClicked", 0) })
        {
            GameObject taxi = Find("Taxi");
            // The Resume object only fills the GameObject argument these handlers take. Each
            // handler reloads a scene, so Find returns a new Taxi, and each puts timeScale back to
            // 1.
            Do("PauseButtonClicked Pause", button + " Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(level, Application.loadedLevel);
            Assert.NotSame(taxi, Find("Taxi"));
        }
    }

    [Fact]
    public void TheCountdownStepsMinutesAndFailsOnceAtZero()
    {
        Drive(1);
        TimeerScript timer = Get<TimeerScript>("Timer");
        Text time = Get<Text>("Time");
        // Before a control mode is chosen, the countdown stands at 9 min 59 s.
        Do("wait 1");
        Assert.Equal((9, 59f), (timer.min, timer.sec));
        Do("ButtonControl");
        Assert.Equal("09 : 58", time.text);
        timer.min = 3;
        timer.sec = 0.92f;
        // 0.92 minus one frame's 0.02 is 0.90, and the display already reads 02 : 59, so the
        // minute steps down within that frame.
        Do("wait 0.02");
        Assert.Equal("02 : 59", time.text);

        timer.min = 0;
        timer.sec = 1.01f;
        // At minute 0, 1.01 - 0.02 = 0.99 reads 00 : 00; the same frame hides the controls and
        // clears starttime.
        Do("wait 0.02");
        Assert.Equal("00 : 00", time.text);
        Assert.False(Find("Controls").activeSelf);
        Assert.False(Constants.starttime);
        float sec = timer.sec;
        // gameFail waits one second, so the dialog is still hidden after 0.5 s and shows after 1.5
        // s. sec never moves because counting has stopped.
        Do("wait 0.5");
        Assert.False(Find("FailDialog").activeSelf);
        Do("wait 1");
        Assert.True(Find("FailDialog").activeSelf);
        Assert.Equal(sec, timer.sec);
    }

    [Fact]
    public void PassengersWalkToTheDoorGetInAndPayOnce()
    {
        PlayerPrefs.SetInt("cash", 100);
        Drive(1);
        // Each passenger disappears near the door and pays 1000, so the cash goes from 100 to
        // 1100, then to 2100.
        Until(() => !Find("Passenger1").activeSelf);
        Assert.True((Find("Passenger1").transform.position - Find("TaxiDoor").transform.position).magnitude < 3);
        Assert.Equal(1, checkparking.passengerloadcount);
        Assert.Equal("1100", Get<Text>("Cash").text);
        Assert.True(Get<Animation>("Dollar").isPlaying);
        Assert.True(Find("Passenger2").activeSelf);
        Until(() => !Find("Passenger2").activeSelf);
        Do("wait 1");
        Assert.Equal(2, checkparking.passengerloadcount);
        Assert.Equal(2100, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void ADroppedPassengerWalksToTheDropOffPoint()
    {
        Drive(1);
        Do("on DroppedPassenger");
        // GetChild(2) is DropPoint. MoveTowards returns the target itself once it is in reach, so
        // the exact Equals can succeed.
        Vector3 point = LevelManager.lastparking.transform.GetChild(2).position;
        Until(() => Find("DroppedPassenger").transform.position.Equals(point));
    }

    [Fact]
    public void TheCameraFollowsWithDampingAndItsViewsWrap()
    {
        Drive(1);
        Transform camera = Find("Camera").transform, taxi = Find("Taxi").transform;
        // One frame after loading, the camera, made at y 0, has risen only part of the way. Over 5
        // s the damping brings it to within 0.01 of a point 15 behind and 5 above the taxi.
        Assert.InRange(camera.position.y, 0.1f, 1f);
        Do("wait 5");
        Assert.InRange((camera.position - (taxi.position - Vector3.forward * 15 + Vector3.up * 5)).magnitude, 0, 0.01f);
        foreach (string view in new[] { "View1", "View2", "View0" })
        {
            // The target starts at the taxi; CamBtn steps to View1, then View2, then wraps to
            // View0.
            Do("CamBtn");
            Assert.Same(Find(view).transform, camera.GetComponent<SmoothFollow1>().target);
        }
    }

    [Fact]
    public void ArrowsBlinkCoinsSpinUnlessPausedAndTextTypesOut()
    {
        Drive(1);
        Do("wait 0.02");
        // Single fails unless exactly one Arrows group is active in the hierarchy, the one under
        // the single spot shown.
        Transform arrows = Enumerable.Range(1, 4).Select(i => Find("Arrows" + i).transform).Single(a => a.gameObject.activeInHierarchy);
        // Every half second a different arrow is off: a, b, c, then back through b and a.
        foreach (string shown in new[] { "011", "101", "110", "101", "011" })
        {
            Assert.Equal(shown, string.Concat(Enumerable.Range(0, 3).Select(i => arrows.GetChild(i).gameObject.activeSelf ? "1" : "0")));
            Do("wait 0.5");
        }

        Transform coin = Find("Coin").transform;
        float angle = coin.eulerAngles.z;
        Do("wait 0.02");
        // The coin turns 5 degrees per frame on z, checked to 3 decimals; while timeScale is 0 it
        // does not turn over 50 frames.
        Assert.Equal(angle + 5, coin.eulerAngles.z, 3);
        Do("PauseButtonClicked Pause", "wait 1");
        Assert.Equal(angle + 5, coin.eulerAngles.z, 3);
        Do("ResumeButtonClicked Resume");

        // Two frames show one letter, and 0.2 s more completes "abc".
        Do("StartTyping abc", "wait 0.04");
        Assert.Equal("a", Get<Text>("Typing").text);
        Do("wait 0.2");
        Assert.Equal("abc", Get<Text>("Typing").text);
        // The typing goes on from where the last line ended.
        Do("StartTyping abcde", "wait 0.2");
        Assert.Equal("abcde", Get<Text>("Typing").text);
    }

    [Fact]
    public void TheSignalStopsTrafficOnRedAndTheTaxiLogsWhatItSeesOnce()
    {
        Drive(1);
        // Within the first second, each of these lines appears only once, though Update runs every
        // frame.
        Do("wait 1");
        Assert.Equal((1, 1, 1), (Count("stop now"), Count("gooooooooo"), Count("gameover not")));
        // With red on and green off, CheckSig on the signal sets the static StopAtSignal; turning
        // red off clears it within half a second.
        Do("on Red", "off Green", "CheckSig Signal", "wait 1");
        Assert.True(checkSignals.StopAtSignal);
        Do("off Red", "wait 0.5");
        Assert.False(checkSignals.StopAtSignal);

        // While Stop is hidden, Raycast skips it, so showing it again logs "stop now" a second
        // time; "ruk jao" and "gameover" each appear once.
        Do("on Red", "off Stop", "wait 0.02", "on Stop", "wait 1");
        Assert.Equal((2, 1, 1), (Count("stop now"), Count("ruk jao"), Count("gameover")));
    }
}
