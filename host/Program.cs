// The console start: `dotnet run --project host` builds the scene once, then reads one command a
// line from standard input until it ends (see GameHost for the commands).
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        var dataDir = FindDataDir(Directory.GetCurrentDirectory()) ?? FindDataDir(AppContext.BaseDirectory);
        if (dataDir == null)
        {
            Console.Error.WriteLine("data/ not found above " + Directory.GetCurrentDirectory());
            return 1;
        }
        var saveDir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        if (string.IsNullOrEmpty(saveDir))
        {
            saveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "knife-game");
        }
        Directory.CreateDirectory(saveDir);
        int seed;
        if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out seed)) seed = Environment.TickCount;

        GameHost.Build(dataDir, saveDir, seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
            GameHost.Execute(line);
        }
        return 0;
    }

    /// <summary>The data/ folder of the repository: the first one holding shop.json going up from dir.</summary>
    private static string FindDataDir(string dir)
    {
        for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
        {
            var data = Path.Combine(d.FullName, "data");
            if (File.Exists(Path.Combine(data, "shop.json"))) return data;
        }
        return null;
    }
}
