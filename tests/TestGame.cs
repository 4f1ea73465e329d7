// The joined game for one test: the scene the host builds, on its own save folder and seed,
// driven with the host's commands; throws aimed as a player who watches the target aims them; and
// the server the opponents' avatar address points at.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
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

    // ---- throwing as a player who watches the target ----

    /// <summary>Where a thing on the target will be, in degrees from the throw line, when a knife
    /// tapped now reaches the target (the target turns 18 degrees clockwise meanwhile).</summary>
    private static float Arrival(GameObject o)
    {
        var c = Game.MonsterPossition.position;
        var p = o.transform.position;
        return Mathf.DeltaAngle(0, Mathf.Atan2(p.x - c.x, c.y - p.y) * Mathf.Rad2Deg - 18);
    }

    /// <summary>The stuck and obstacle knives on the target.</summary>
    private static float[] Blades() => Game.KnifeList
        .Where(o => o.activeInHierarchy && !o.CompareTag(Config.Coin) &&
                    Vector3.Distance(o.transform.position, Game.MonsterPossition.position) < 3)
        .Select(Arrival).OrderBy(a => a).ToArray();

    public static bool KnifeReady => Engine.AllObjects.Any(o => o.activeInHierarchy && o.CompareTag(Config.KnifeIdle));

    /// <summary>The middle of the widest gap between the blades, at arrival.</summary>
    private static float GapMiddle()
    {
        var a = Blades();
        float middle = 0, widest = 0;
        for (var i = 0; i < a.Length; i++)
        {
            var gap = (i + 1 < a.Length ? a[i + 1] : a[0] + 360) - a[i];
            if (gap > widest) (widest, middle) = (gap, a[i] + gap / 2);
        }
        return Mathf.DeltaAngle(0, middle);
    }

    public void WaitFor(Func<bool> ready)
    {
        for (var i = 0; i < 400 && !ready(); i++) Do("wait 0.016");
    }

    /// <summary>Taps when the widest gap turns under the throw line: the knife sticks.</summary>
    public void Throw()
    {
        WaitFor(() => KnifeReady && Math.Abs(GapMiddle()) < 3);
        Do("tap", "wait 0.2");
    }

    /// <summary>Taps when a stuck knife turns under the throw line: the knife hits it.</summary>
    public void ThrowIntoKnife()
    {
        WaitFor(() => KnifeReady && Blades().Any(a => Math.Abs(a) < 2));
        Do("tap", "wait 0.2");
    }

    /// <summary>From a stage in play: one knife sticks, the next hits it, the fail is settled.</summary>
    public void FailStage()
    {
        Throw();
        ThrowIntoKnife();
        Do("wait 1");
    }

    /// <summary>Serves data/avatar.png at the opponents' avatar address while Up; else answers 404.</summary>
    public sealed class AvatarServer : IDisposable
    {
        public bool Up = true;
        private readonly HttpListener _listener;

        public AvatarServer()
        {
            var address = new Uri(File.ReadLines(Path.Combine(DataDir, "opponents", "AvatarChina.txt")).First().Trim());
            var picture = File.ReadAllBytes(Path.Combine(DataDir, "avatar.png"));
            for (var i = 0; ; i++)
            {
                _listener = new HttpListener();
                _listener.Prefixes.Add(address.GetLeftPart(UriPartial.Authority) + "/");
                try
                {
                    _listener.Start();
                    break;
                }
                catch (HttpListenerException) when (i < 50)
                {
                    Thread.Sleep(200); // another test run holds the port for a moment
                }
            }
            Task.Run(async () =>
            {
                try
                {
                    while (_listener.IsListening)
                    {
                        var context = await _listener.GetContextAsync();
                        context.Response.StatusCode = Up && context.Request.Url.AbsolutePath == address.AbsolutePath ? 200 : 404;
                        if (context.Response.StatusCode == 200) await context.Response.OutputStream.WriteAsync(picture);
                        context.Response.Close();
                    }
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    // closed at the end of the test
                }
            });
        }

        public void Dispose() => _listener.Close();
    }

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
