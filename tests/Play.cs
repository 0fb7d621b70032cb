using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example, as a player would, from a fresh scene and save.</summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter console = new StringWriter();
    protected readonly string save = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    readonly TextWriter realConsole = Console.Out;

    protected Play() => Console.SetOut(console);

    public void Dispose()
    {
        Console.SetOut(realConsole);
        File.Delete(save);
        Assert.Empty(Engine.errors);
    }

    protected void Start(string scene = "Untitled", string url = null) => Game.Start(save, url, scene);
    protected void Do(params string[] commands) { foreach (string c in commands) Game.Do(c, console); }
    protected void Frames(int n) => Do("frames " + n);
    protected void Click(string button) => Do("click " + button);

    /// <summary>The garage loaded and the car panel shown.</summary>
    protected void CarPanel()
    {
        Start();
        Frames(100);
        Click("Start");
        Frames(1);
    }

    /// <summary>A run started with the shown car.</summary>
    protected void Run()
    {
        Click("Play");
        Frames(1);
    }

    /// <summary>Drives with the finger down in bursts short of the boost, until the car is past z.</summary>
    protected void DriveTo(float z)
    {
        for (int i = 0; i < 100 && Car.transform.position.z < z && !Car.Isdead; i++)
            Do("touch 1", "frames 60", "touch 0", "frames 1");
    }

    protected static loadobj Garage => loadobj.myloadobj;
    protected static informationsave Saved => informationsave.MyinformationSave;
    protected static CarControl Car => Garage.cars[Garage.carindex].GetComponent<CarControl>();
    protected static GameObject Named(string name) => GameObject.Find(name);
    protected static T Widget<T>(string name) where T : Component => Named(name).GetComponent<T>();
    protected static string Text(string label) => Widget<UILabel>(label).text;
    protected static AudioSource[] Sounds => Named("SoundControl(Clone)").GetComponents<AudioSource>();
    protected static GameObject[] Traffic => GameObject.FindGameObjectsWithTag("AI");

    /// <summary>Puts one AI car at this offset from the driven car and the others far ahead.</summary>
    protected static GameObject PlaceTraffic(float x, float z)
    {
        Vector3 car = Car.transform.position;
        foreach (GameObject ai in Traffic) ai.transform.position = new Vector3(ai.transform.position.x, 0, car.z + 5000);
        GameObject first = Traffic[0];
        first.transform.position = new Vector3(car.x + x, 0, car.z + z);
        return first;
    }
}
