using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh process state: no prefs, no keys held, the game's statics back to
/// their start values, a fixed seed, and the console captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter console = new StringWriter();
    readonly TextWriter original = Console.Out;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Engine.Release(key);
        GameController.CRASH_COUNT = 0;
        VehicleSelectMenuController.SELECTED_VEHICLE_INDEX = 0;
        UserInput.throttle = UserInput.brake = UserInput.left = UserInput.right = false;
        SignIn.Succeeds = true;
        ForgetLanguage();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Console.SetOut(console);
    }

    public void Dispose() => Console.SetOut(original);

    // As at a new start of the app: the language is created again on first use.
    protected static void ForgetLanguage() =>
        typeof(UILocalizator).GetField("INSTANCE", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Go(string name) => GameObject.Find(name);

    protected static void Load(Levels level)
    {
        Engine.LoadScene((int)level);
        Engine.Frame();
    }

    /// <summary>
    /// The race after the start tap; without traffic the generator spawns nothing.
    /// </summary>
    protected static GameController Started(int vehicle = 0, bool traffic = false)
    {
        VehicleSelectMenuController.SELECTED_VEHICLE_INDEX = vehicle;
        Load(Levels.GAME);
        if (!traffic) Find<TrafficGenerator>().maxActiveVehicles = 0;
        Scenes.Click("btnTapToStart");
        return Find<GameController>();
    }

    protected static TrafficVehicleController PlaceCar(int lane, float x, float ahead, float speed, bool criminal = false)
    {
        var generator = Find<TrafficGenerator>();
        var car = generator.vehiclesPool.First(v => !v.gameObject.activeSelf);
        car.gameObject.SetActive(true);
        car.transform.position = new Vector3(0, 0, Find<PlayerVehicleController>().transform.position.z + ahead);
        car.setLane(lane, x);
        car.SetSpeed(speed);
        car.state = TrafficVehicleController.State.NORMAL;
        car.GetComponent<CriminalController>().isCriminal = criminal;
        generator.vehicleCount++;
        return car;
    }

    protected static void RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Frame();
    }
}
