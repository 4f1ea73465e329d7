// The joined game for one test: the scene the host builds, on its own save folder and seed,
// driven with the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame : IDisposable
{
    public static readonly string DataDir = FindDataDir();
    public readonly string SaveDir;
    private readonly int _seed;

    public TestGame(int seed = 1)
    {
        _seed = seed;
        SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Engine.Output = null;
        GameHost.Build(DataDir, SaveDir, seed);
    }

    /// <summary>Runs the commands in order and returns all they printed.</summary>
    public string Do(params string[] commands) => string.Join("\n", commands.Select(GameHost.Execute));

    /// <summary>A new launch of the game on the same saved data.</summary>
    public void Restart() => GameHost.Build(DataDir, SaveDir, _seed + 1);

    public static GameObject Object(string name) => Engine.Find(name);

    public static T Get<T>(string objectName) => Engine.Find(objectName).GetComponent<T>();

    public static bool Active(string name) => Engine.Find(name) != null;

    public static PlayerData Player => LoadDataPlayer.PlayerData;

    public static GameController Game => GameController.Ins;

    public static CanvasController Canvas => CanvasController.Ins;

    /// <summary>Every line the game and the stand-ins printed since the launch.</summary>
    public static string Logged => string.Join("\n", Engine.Log);

    public void Dispose()
    {
        var errors = Engine.Errors.ToList();
        try
        {
            Directory.Delete(SaveDir, true);
        }
        catch (IOException)
        {
        }
        Assert.Empty(errors);
    }

    private static string FindDataDir()
    {
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            var data = Path.Combine(d.FullName, "data");
            if (File.Exists(Path.Combine(data, "shop.json"))) return data;
        }
        throw new DirectoryNotFoundException("data/");
    }
}
