// Runs the start (example/) as a child process against a fresh game server stand-in, feeding it
// typed commands and returning everything it printed.
using System.Diagnostics;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
    static readonly string Root = FindRoot();
    static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name;

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.slnx"))) dir = dir.Parent;
        return dir.FullName;
    }

    static string Dll(string project, string name) =>
        Path.Combine(Root, project, "bin", Config, "net10.0", name + ".dll");

    public static string NewDataFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Plays one launch per script, in the same data folder, against one server.</summary>
    public static string[] Play(string[] serverArgs, string dataFolder, params string[] scripts)
    {
        dataFolder ??= NewDataFolder();
        using (Server(serverArgs))
            return scripts.Select(script => Launch(dataFolder, script)).ToArray();
    }

    /// <summary>Starts a fresh game server stand-in on the game's port and waits until it says it
    /// listens; disposing stops it. One at a time across processes, since the port is the game's.
    /// (Probing the port instead would connect while the listener starts, which can crash it.)</summary>
    public static IDisposable Server(params string[] serverArgs)
    {
        var portLock = PortLock();
        var server = Start(Dll("stubs/GameServer", "GameServer"), string.Join(" ", serverArgs), null);
        var listening = new ManualResetEventSlim();
        server.OutputDataReceived += (_, line) => { if (line.Data?.StartsWith("game server stand-in listening") == true) listening.Set(); };
        server.BeginOutputReadLine();
        var stop = new Stopper(() => { server.Kill(true); server.WaitForExit(); server.Dispose(); portLock.Dispose(); });
        while (!listening.Wait(100))
            if (server.HasExited) { stop.Dispose(); throw new InvalidOperationException("the game server stand-in ended before it listened"); }
        return stop;
    }

    static FileStream PortLock()
    {
        while (true)
        {
            try { return new FileStream(Path.Combine(Path.GetTempPath(), "gameserver-17800.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
            catch (IOException) { Thread.Sleep(200); }
        }
    }

    /// <summary>Plays one launch with a fresh data folder while no server listens on the game's port.</summary>
    public static string PlayWithoutServer(string script)
    {
        using (PortLock())
            return Launch(NewDataFolder(), script);
    }

    sealed class Stopper(Action stop) : IDisposable
    {
        public void Dispose() => stop();
    }

    public static string Play(string script) => Play(new string[0], null, script)[0];

    static string Launch(string dataFolder, string script)
    {
        using var game = Start(Dll("example", "Example"), "", dataFolder);
        var output = game.StandardOutput.ReadToEndAsync();
        game.StandardInput.Write(script.Replace("\n    ", "\n").Trim() + "\nquit\n");
        game.StandardInput.Close();
        if (!game.WaitForExit(120000)) game.Kill(true);
        return output.Result;
    }

    static Process Start(string dll, string args, string dataFolder)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
        {
            RedirectStandardInput = dataFolder != null,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        if (dataFolder != null) info.Environment["UNITY_PERSISTENT_DATA"] = dataFolder;
        info.Environment["PHONE_DELAY"] = "0.2";
        return Process.Start(info);
    }
}
