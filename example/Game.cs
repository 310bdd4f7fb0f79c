// The example host: it does the engine's part of the game's start and no more. It builds in code
// the objects each scene holds, sets the scripts' public fields as the scene would, and hands
// the scripts a player's actions, one line of standard input each; then it prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the game's scripts without the engine: Begin loads scene 0 through EngineHost, and each
/// Do call acts on the loaded scene's objects and reports how they differ from the snapshot kept in
/// last.
/// </summary>
public static class Game
{
    /// <summary>
    /// Snapshot from State(), taken after Begin and after each understood line. Do compares against
    /// it, so a change is reported once, on the line that caused it.
    /// </summary>
    static Dictionary<string, string> last;

    public static void Main()
    {
        Begin();
        Console.WriteLine("scene: 0");
        // Echoes each input line after "> " with its report below. An empty report leaves only the
        // echo and a blank line. Reading stops at end of input.
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine("> " + line + "\n" + Do(line));
    }

    /// <summary>The game begins at scene 0, as the built game does.</summary>
    public static void Begin()
    {
        // The hook must be set before the load, since Load calls build to create the scene's
        // objects; without it scene 0 would hold nothing.
        EngineHost.build = Build;
        Application.LoadLevel(0);
        // Baseline for the first Do, so the intro's starting values are not reported as changes.
        last = State();
    }

    /// <summary>Hands one player's line to the scripts and tells what changed.</summary>
    public static string Do(string line)
    {
        // Empty entries are dropped, so repeated spaces don't shift the arguments. An empty line
        // gives no first word and falls to default.
        var p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var menu = Find<MainMenu>();
        // Only public instance methods declared on MainMenu itself can be clicked, and the name is
        // case-sensitive. A name that is not found leaves method null, so the click case fails.
        var method = p.Length > 1 ? typeof(MainMenu).GetMethod(p[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
        // The zone is looked up before any collider is made, and it must carry a script. If two
        // objects share the name, the first in load order is used.
        var zone = EngineHost.objects.FirstOrDefault(o => p.Length > 1 && o.name == p[1] && o.GetComponent<MonoBehaviour>() != null);
        switch (p.FirstOrDefault())
        {
            // Steps whole frames of 1/60 s real time. "wait 2.9" gives Math.Round(174) = 174
            // frames. "wait 0" and negative seconds run no frame, but still refresh the baseline
            // below.
            case "wait" when p.Length == 2 && double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                for (int i = 0; i < Math.Round(seconds * 60); i++) EngineHost.Frame(1f / 60);
                break;
            // Every argument must parse as an int and their count must match the method's
            // parameters, so "click ChooseLevel 4" calls ChooseLevel(4). No frame runs, so a
            // coroutine started here gets only as far as its first yield.
            case "click" when menu != null && method != null && method.GetParameters().Length == p.Length - 2 && p.Skip(2).All(a => int.TryParse(a, out _)):
                method.Invoke(menu, p.Skip(2).Select(a => (object)int.Parse(a)).ToArray());
                break;
            // Changes nothing in the loaded level; Build reads start.carno only when a level is
            // next loaded.
            case "car" when p.Length == 2 && int.TryParse(p[1], out var car):
                start.carno = car;
                break;
            // The when guard covers both words. The tag defaults to "Player"; a third word such as
            // "Untagged" gives a collider the zones should ignore.
            case "enter" or "exit" when zone != null && p.Length <= 3:
                var collider = new GameObject("collider") { tag = p.Length == 3 ? p[2] : "Player" }.AddComponent<Collider>();
                // The GameObject constructor put the collider's object in the scene list. Taking
                // it out keeps it out of State and out of the frame loop.
                EngineHost.objects.Remove(collider.gameObject);
                // SendMessage skips hidden objects, so a zone that has switched itself off gets
                // nothing.
                zone.SendMessage(p[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
                break;
            // Uses the first BrakeLiught in the scene; without one, press and release fall to
            // default.
            case "press" or "release" when Find<BrakeLiught>() is BrakeLiught brake:
                brake.gameObject.SendMessage(p[0] == "press" ? "OnPointerDown" : "OnPointerUp", new PointerEventData());
                break;
            default:
                // Returns before the snapshot, so last stays as it was.
                return "not understood: " + line;
        }
        var now = State();
        // Lists only keys present in both snapshots whose value changed, in the new snapshot's
        // order, then the host log. Keys of objects that appear or vanish with a scene load are
        // not listed, but "scene" always is.
        var lines = now.Where(kv => last.TryGetValue(kv.Key, out var was) && was != kv.Value).Select(kv => $"{kv.Key}: {kv.Value}").Concat(EngineHost.log).ToList();
        last = now;
        EngineHost.log.Clear();
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Searches hidden objects too, in creation order; null when no object has a T.
    /// </summary>
    static T Find<T>() where T : Component => EngineHost.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// At most three decimals in invariant culture: 0.96f prints "0.96" and 1/3 prints "0.333".
    /// </summary>
    static string F(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);

    /// <summary>
    /// Flat map of display strings. Two objects with the same name share keys, and the one created
    /// later wins.
    /// </summary>
    static Dictionary<string, string> State()
    {
        var state = new Dictionary<string, string>
        {
            ["scene"] = Application.loadedLevel.ToString(), ["time scale"] = F(Time.timeScale), ["audio paused"] = AudioListener.pause.ToString(),
        };
        foreach (var o in EngineHost.objects)
        {
            state[o.name] = o.activeSelf ? "shown" : "hidden";
            state[o.name + " at"] = o.transform.position.ToString();
            state[o.name + " turned to"] = o.transform.eulerAngles.ToString();
            // One key per behaviour type, such as "wheel1 Rotation" or "park Image"; two
            // behaviours of one type on one object share a key.
            foreach (var b in o.GetComponents<Behaviour>()) state[o.name + " " + b.GetType().Name] = b.enabled ? "on" : "off";
            if (o.GetComponent<Image>() is Image image) state[o.name + " fill"] = F(image.fillAmount);
        }
        return state;
    }

    static GameObject Go(string name, bool active = true)
    {
        var o = new GameObject(name);
        // Hiding right after creation gives an object that begins the scene inactive.
        o.SetActive(active);
        return o;
    }

    static GameObject Wheel(int n)
    {
        var wheel = Go("wheel" + n);
        // Wheels begin with Rotation disabled, so they do not turn until a script enables them.
        wheel.AddComponent<Rotation>().enabled = false;
        return wheel;
    }

    static Transform Cube(string zone, int k)
    {
        var cube = Go(zone + "Cube").transform;
        // Zone k's cube sits at (5k, 0, 30); CartoBike, with k = 3, is at (15, 0, 30), so each
        // zone has its own target.
        cube.position = new Vector3(5 * k, 0, 30);
        return cube;
    }

    /// <summary>
    /// Two hidden effects, one for each entry of cars.
    /// </summary>
    static GameObject[] Effects(string zone) => new[] { Go(zone + "Effect0", false), Go(zone + "Effect1", false) };

    /// <summary>Scene n by build index: 0 the intro, 1 the menu, 2 to 12 the levels.</summary>
    static void Build(int n)
    {
        // Scenes 0 and 1 return early; every other index, even one outside 2 to 12, gets the same
        // level.
        if (n == 0)
        {
            var trailer = Go("trailer").AddComponent<Trailer>();
            trailer.camera1 = Go("camera1");
            trailer.camera2 = Go("camera2", false);
            trailer.greencar = Go("greencar");
            trailer.greencar.AddComponent<Animator>().enabled = false;
            trailer.wheel1 = Wheel(1);
            trailer.wheel2 = Wheel(2);
            trailer.wheel3 = Wheel(3);
            trailer.wheel4 = Wheel(4);
            return;
        }
        if (n == 1)
        {
            var menu = Go("menu").AddComponent<MainMenu>();
            menu.startpanel = Go("startpanel");
            menu.levelSelection = Go("levelSelection", false);
            menu.loading = Go("loading", false);
            menu.bar = Go("bar").AddComponent<Image>();
            menu.bar.fillAmount = 0;
            return;
        }
        // A level begins with the player in car start.carno.
        var cars = new[] { Go("car0", start.carno == 0), Go("car1", start.carno == 1) };
        // The car rig starts shown and the bike and truck rigs hidden, so the player begins in a
        // car.
        GameObject carCanvas = Go("carCanvas"), carCamera = Go("carCamera");
        GameObject bike = Go("bike", false), bikeCanvas = Go("bikeCanvas", false), bikeCamera = Go("bikeCamera", false);
        GameObject truck = Go("truck", false), truckCanvas = Go("truckCanvas", false), truckCamera = Go("truckCamera", false);

        // Every zone is wired to the same shared rig objects, so the swap one zone makes is what
        // the next zone finds.
        var biketoCar = Go("BiketoCar").AddComponent<TransformBiketoCar>();
        (biketoCar.carCanvas, biketoCar.carCamera, biketoCar.bike, biketoCar.bikeCanvas, biketoCar.bikeCamera) = (carCanvas, carCamera, bike, bikeCanvas, bikeCamera);
        (biketoCar.cars, biketoCar.transformanim, biketoCar.cube) = (cars, Effects("BiketoCar"), Cube("BiketoCar", 1));

        // This script's car-named fields get the truck's canvas and camera, so the rig it shows is
        // the truck.
        var biketoTruck = Go("BiketoTruck").AddComponent<TransformBiketoTruck>();
        (biketoTruck.carCanvas, biketoTruck.carCamera, biketoTruck.bike, biketoTruck.bikeCanvas, biketoTruck.bikeCamera) = (truckCanvas, truckCamera, bike, bikeCanvas, bikeCamera);
        (biketoTruck.truck, biketoTruck.transformanim, biketoTruck.cube) = (truck, Go("BiketoTruckEffect", false), Cube("BiketoTruck", 2));

        var cartoBike = Go("CartoBike").AddComponent<TransformCartoBike>();
        (cartoBike.carCanvas, cartoBike.carCamera, cartoBike.bike, cartoBike.bikeCanvas, cartoBike.bikeCamera) = (carCanvas, carCamera, bike, bikeCanvas, bikeCamera);
        (cartoBike.cars, cartoBike.transformanim, cartoBike.cube) = (cars, Go("CartoBikeEffect", false), Cube("CartoBike", 3));

        // Its bikeCanvas field gets the truck canvas and TuckCamera gets the truck camera, with
        // the fields named as the script declares them.
        var cartoTruck = Go("CartoTruck").AddComponent<TransformCartoTruck>();
        (cartoTruck.carCanvas, cartoTruck.carCamera, cartoTruck.truck, cartoTruck.bikeCanvas, cartoTruck.TuckCamera) = (carCanvas, carCamera, truck, truckCanvas, truckCamera);
        (cartoTruck.cars, cartoTruck.transformanim, cartoTruck.cube) = (cars, Go("CartoTruckEffect", false), Cube("CartoTruck", 4));

        var trucktoCar = Go("TrucktoCar").AddComponent<TransformTrucktoCar>();
        (trucktoCar.carCanvas, trucktoCar.carCamera, trucktoCar.truck, trucktoCar.truckCanvas, trucktoCar.truckCamera) = (carCanvas, carCamera, truck, truckCanvas, truckCamera);
        (trucktoCar.cars, trucktoCar.transformanim, trucktoCar.cube) = (cars, Effects("TrucktoCar"), Cube("TrucktoCar", 5));

        // Destination shares the car canvas and camera with the zones; its own camera and complete
        // panel start hidden.
        var destination = Go("Destination").AddComponent<Destination>();
        (destination.Park, destination.CameraCar, destination.DestinationCamera) = (Go("park").AddComponent<Image>(), carCamera, Go("destinationCamera", false));
        (destination.carcanvas, destination.CompletePanel) = (carCanvas, Go("completePanel", false));

        // One light for each car, both hidden at the start.
        Go("brake").AddComponent<BrakeLiught>().light = new[] { Go("light0", false), Go("light1", false) };
    }
}
