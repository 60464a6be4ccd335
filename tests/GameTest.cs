using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh from the example's start, in the example's layouts, with its own
/// persistentDataPath, and drives it with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Input.TurnOnUserInteraction();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Console.SetOut(log);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Saved progress, written before the start as the game writes it.</summary>
    protected static void Save(int[] passed, int[] gathered)
    {
        Write(new GameProgress { Passed = passed.ToList() }, "GameProgress");
        Write(new TeddyProgress { Gathered = gathered.ToList() }, "TeddyProgress");
    }

    static void Write<T>(T data, string file)
    {
        using FileStream fs = File.Create(Path.Combine(Application.persistentDataPath, file + ".xml"));
        new XmlSerializer(typeof(T)).Serialize(fs, data);
    }

    protected static void Boot(bool menuBeh = false)
    {
        Scenes.Boot(menuBeh);
        Do("wait 0.1");
    }

    /// <summary>From the main menu into level n, with the levels before it cleared with gold.</summary>
    protected static void PlayLevel(int n, int[] passed = null, int[] gathered = null)
    {
        Save(passed ?? Enumerable.Repeat(3, n - 1).ToArray(), gathered ?? new int[0]);
        Boot();
        Do("tap Play", "tap " + n, "wait 0.1");
    }

    /// <summary>Runs into the boy with medal thresholds that give medal (0 none, 1 bronze … 3 gold).</summary>
    protected static void Finish(int medal, int teddies = 0)
    {
        GameManager gm = GameManager.instance;
        gm.goldMedalScore = medal >= 3 ? int.MinValue : int.MaxValue;
        gm.silverMedalScore = medal >= 2 ? int.MinValue : int.MaxValue;
        gm.bronzeMedalScore = medal >= 1 ? int.MinValue : int.MaxValue;
        gm.teddies = teddies;
        Do("touch Boy", "wait 2.2");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Host.Run(c);
        }
    }

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string SpriteOf(string name) => Get<Image>(name).sprite?.name;
    protected static bool Active(string name) => GameObject.Find(name) != null;
    protected static bool Interactable(string name) => Get<Button>(name).interactable;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GirlController Girl => Get<GirlController>("Girl");
    protected static bool Playing(string sound) => AudioManager.inst.sounds.First(s => s.name == sound).source.isPlaying;
    protected static int[] Passed => XMLManager.ins.le.Passed.ToArray();
    protected static int[] Gathered => XMLManager.ins.tp.Gathered.ToArray();
}
