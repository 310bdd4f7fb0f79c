/*
 * Plays each job through Game.Do lines as a player would, then checks the resulting objects,
 * engine statics and host reports. The constructor resets the shared statics and loads scene 0
 * before every test. Load switches to the menu or a level with a chosen car and resets the report
 * baseline, and Transforms checks one zone's whole swap. Obj, Shown and Hidden read the current
 * scene's objects by name, and Do joins the non-empty reports of several lines.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of shared/JOBS.md, run through the scenes that the example host builds and the lines
// a player hands it. One class, so no two tests share the engine's statics at once.
public class Jobs
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. The statics outlive
    /// a test and would otherwise carry one test's pause, time scale or prefs into the next.
    /// </summary>
    public Jobs()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        Screen.sleepTimeout = 0;
        PlayerPrefs.DeleteAll();
        start.carno = 0;
        Game.Begin();
        // Clearing here leaves the first report with only the test's own lines.
        EngineHost.log.Clear();
    }

    /// <summary>
    /// Single fails the test when the name is missing or used twice in the loaded scene.
    /// </summary>
    static GameObject Obj(string name) => EngineHost.objects.Single(o => o.name == name);
    static bool Shown(params string[] names) => names.All(n => Obj(n).activeSelf);
    static bool Hidden(params string[] names) => names.All(n => !Obj(n).activeSelf);
    /// <summary>
    /// Empty reports are dropped, so "" means that none of the lines changed anything or logged.
    /// </summary>
    static string Do(params string[] lines) => string.Join("\n", lines.Select(Game.Do).Where(r => r != ""));

    // Loads scene n as a script does, with car chosen, and takes its state as the host's start.
    static void Load(int n, int car = 0)
    {
        // Must come before the load, since the level's build reads start.carno to choose the shown
        // car.
        start.carno = car;
        Application.LoadLevel(n);
        // LoadLevel ran outside Game.Do, so the baseline still held the old scene. "wait 0" runs
        // no frame but takes a fresh snapshot.
        Game.Do("wait 0");
    }

    static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

    // Enters the zone, checks the rigs swapped, then the vehicle's slide at 30 a second, the
    // effect hidden at 1 s and the vehicle standing on the zone's cube at 2 s.
    static void Transforms(string zone, string vehicle, string effect, string[] shown, string[] hidden)
    {
        Do("enter " + zone);
        Assert.True(Shown(shown) && Hidden(hidden));
        var from = Obj(vehicle).transform.position;
        Do("wait 0.5");
        // 0.5 s is 30 frames; at 30 units a second the vehicle moves 15 units, checked to one
        // decimal.
        Assert.Equal(15, Distance(from, Obj(vehicle).transform.position), 1);
        // With this wait the total is 1.1 s, and with the next one 2.1 s.
        Do("wait 0.6");
        Assert.True(Hidden(effect));
        Do("wait 1");
        // Exact equality holds because MoveTowards returns the target itself once it is within one
        // step.
        Assert.Equal(Obj(zone + "Cube").transform.position, Obj(vehicle).transform.position);
    }

    [Fact]
    public void IntroStartsCarAndWheelsThenSwitchesCameraThenLoadsMenu()
    {
        var animator = Obj("greencar").GetComponent<Animator>();
        var wheels = new[] { "wheel1", "wheel2", "wheel3", "wheel4" }.Select(Obj).ToArray();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The waits add up to 2.9, 3.1, 6.9, 7.1, 11.9 and 12.1 s. Each pair brackets one timed
        // step: car and wheels start between 2.9 and 3.1 s, the cameras swap between 6.9 and 7.1
        // s, and the menu loads between 11.9 and 12.1 s.
        Do("wait 2.9");
        Assert.False(animator.enabled || wheels.Any(w => w.GetComponent<Rotation>().enabled));
        Do("wait 0.2");
        Assert.True(animator.enabled && wheels.All(w => w.GetComponent<Rotation>().enabled && w.transform.eulerAngles.x > 0));
        Do("wait 3.8");
        Assert.True(Shown("camera1") && Hidden("camera2"));
        Do("wait 0.2");
        Assert.True(Hidden("camera1") && Shown("camera2"));
        Do("wait 4.8");
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MenuUnpausesAudioAndSwitchesPanels()
    {
        // Set away from the expected values first, so the asserts show the menu's start put them
        // back.
        AudioListener.pause = true;
        Screen.sleepTimeout = 0;
        Load(1);
        Assert.False(AudioListener.pause);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Do("click movetolevelselection");
        Assert.True(Hidden("startpanel") && Shown("levelSelection"));
        Do("click backtostartpanel");
        Assert.True(Shown("startpanel") && Hidden("levelSelection"));
    }

    [Fact]
    public void StoreLinksOpenTheirPages()
    {
        Load(1);
        // The click changes no state, so the whole report is the single log line.
        Assert.Equal("opened https://play.google.com/store/apps/details?id=com.examplestudio.ramp.transform.car.stunts", Do("click rate"));
        Assert.Equal("opened https://play.google.com/store/apps/developer?id=Example%20Studio", Do("click more"));
    }

    [Fact]
    public void ChosenLevelShowsAdAndLoadsOnlyOnceTheBarIsFull()
    {
        Load(1);
        Do("click movetolevelselection");
        Assert.Contains("ad: interstitial 1 asked for", Do("click ChooseLevel 4"));
        Assert.True(Hidden("levelSelection") && Shown("loading"));
        // After 2 s the bar reads 0.96 and the menu is still loaded; the level loads within the
        // next 0.1 s.
        Do("wait 2");
        Assert.Equal(0.96, Obj("bar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1, Application.loadedLevel);
        Do("wait 0.1");
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void BrakeLightOfChosenCarShowsWhilePressed()
    {
        // Car 1 is chosen, so the light at index 1 must show and the one at index 0 stay hidden.
        Load(2, car: 1);
        Do("press");
        Assert.True(Shown("light1") && Hidden("light0"));
        Do("release");
        Assert.True(Hidden("light1"));
    }

    [Fact]
    public void BikeToCar()
    {
        // Set before the load to check that the level's start clears it.
        TransformBiketoCar.bikeOn = true;
        Load(2, car: 1);
        Assert.False(TransformBiketoCar.bikeOn);
        // The bike is reached first through CartoBike, and 2.1 s lets that swap finish before the
        // bike-to-car one.
        Do("enter CartoBike", "wait 2.1");
        TransformBiketoCar.bikeOn = true;
        Transforms("BiketoCar", "car1", "BiketoCarEffect1",
            new[] { "BiketoCarEffect1", "car1", "carCanvas", "carCamera" }, new[] { "car0", "BiketoCarEffect0", "bike", "bikeCanvas", "bikeCamera" });
        Assert.False(TransformBiketoCar.bikeOn);
    }

    [Fact]
    public void BikeToTruck()
    {
        Load(2);
        Do("enter CartoBike", "wait 2.1");
        // Raised only once the bike is in use; the assert after the swap shows the zone cleared
        // it.
        TransformBiketoTruck.bikeOn = true;
        Transforms("BiketoTruck", "truck", "BiketoTruckEffect",
            new[] { "BiketoTruckEffect", "truck", "truckCanvas", "truckCamera" }, new[] { "bike", "bikeCanvas", "bikeCamera" });
        Assert.False(TransformBiketoTruck.bikeOn);
    }

    [Fact]
    public void CarToBikeThenSwitchesItselfOff()
    {
        Load(2, car: 1);
        // Raised first, so the assert after the swap shows the zone cleared it.
        BikeControl.startspeed = true;
        Transforms("CartoBike", "bike", "CartoBikeEffect",
            new[] { "CartoBikeEffect", "bike", "bikeCanvas", "bikeCamera" }, new[] { "car1", "carCanvas", "carCamera" });
        Assert.True(TransformCartoBike.bikeOn);
        Assert.False(BikeControl.startspeed);
        Assert.True(Hidden("CartoBike"));
    }

    [Fact]
    public void CarToTruckThenSwitchesItselfOff()
    {
        Load(2);
        BikeControl.startspeed = true;
        Transforms("CartoTruck", "truck", "CartoTruckEffect",
            new[] { "CartoTruckEffect", "truck", "truckCanvas", "truckCamera" }, new[] { "car0", "carCanvas", "carCamera" });
        Assert.False(BikeControl.startspeed);
        Assert.True(Hidden("CartoTruck"));
    }

    [Fact]
    public void TruckToCar()
    {
        Load(2);
        Do("enter CartoTruck", "wait 2.1");
        Transforms("TrucktoCar", "car0", "TrucktoCarEffect0",
            new[] { "TrucktoCarEffect0", "car0", "carCanvas", "carCamera" }, new[] { "car1", "truck", "truckCanvas", "truckCamera" });
    }

    [Fact]
    public void DestinationCompletesTheLevelOnceAndSavesIt()
    {
        Load(5);
        var park = Obj("park").GetComponent<Image>();
        Assert.False(park.enabled);
        Assert.Equal(0, park.fillAmount);
        Do("enter Destination");
        Assert.True(park.enabled);
        Assert.Equal(1, Time.timeScale);
        // 0.02 s rounds to one frame (Math.Round(1.2) = 1), which is enough for the time scale to
        // halve.
        Do("wait 0.02");
        Assert.Equal(0.5, Time.timeScale);
        Assert.True(Shown("destinationCamera") && Hidden("carCamera") && !park.enabled);
        Do("wait 4.9");
        Assert.True(Shown("carCanvas") && Hidden("completePanel"));
        var report = Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Hidden("carCanvas") && Shown("completePanel") && AudioListener.pause);
        // Exactly one ad line shows that completion ran once; from scene 5 the save is
        // selectedlevel4 = 4.
        Assert.Single(report.Split('\n'), line => line.StartsWith("ad: interstitial 3 asked for"));
        Assert.Equal(4, PlayerPrefs.GetInt("selectedlevel4"));
    }

    // The rules the jobs rest on.

    [Fact]
    public void ZonesIgnoreCollidersNotTaggedPlayer()
    {
        Load(2);
        // Untagged colliders entering and leaving, followed by 2.1 s of frames, must change
        // nothing and log nothing in any zone.
        foreach (var zone in new[] { "BiketoCar", "BiketoTruck", "CartoBike", "CartoTruck", "TrucktoCar", "Destination" })
            Assert.Equal("", Do($"enter {zone} Untagged", $"exit {zone} Untagged", "wait 2.1"));
    }

    [Fact]
    public void LeavingDestinationResetsTheIndicatorAndCompletesNothing()
    {
        Load(5);
        var park = Obj("park").GetComponent<Image>();
        Do("enter Destination");
        park.fillAmount = 0.5f;
        // An untagged exit must leave the indicator as it was set; only the player's exit resets
        // it.
        Do("exit Destination Untagged");
        Assert.True(park.enabled && park.fillAmount == 0.5f);
        Do("exit Destination", "wait 6");
        Assert.False(park.enabled);
        Assert.Equal(0, park.fillAmount);
        Assert.True(Hidden("completePanel"));
    }

    [Fact]
    public void DestinationOutsideScenes2To12SavesNoPref()
    {
        Load(5);
        // Set directly, so the scene 5 objects stay loaded while the level number falls outside 2
        // to 12. The report is searched as text for any save line.
        Application.loadedLevel = 13;
        var report = Do("enter Destination", "wait 5.2");
        Assert.True(Shown("completePanel"));
        Assert.DoesNotContain("saved", report);
    }

    [Fact]
    public void ZoneThatSwitchedItselfOffTakesNoSecondEntry()
    {
        Load(2);
        // Car to bike, then bike to car. The second CartoBike entry gives an empty report because
        // that zone hid itself and messages skip hidden objects.
        Do("enter CartoBike", "wait 2.1", "enter BiketoCar", "wait 2.1");
        Assert.Equal("", Do("enter CartoBike"));
        Assert.True(Shown("car0"));
    }
}
