// Boots the engine stand-in on the game's shipped Resources in a fresh data folder, as the example host does;
// Play runs the example host itself in its own process on a script of its commands and returns what it printed.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

static class GameHost
{
    public static string NewDataFolder()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        // The host starts the mobile server stand-in on the address of the system table; each data folder gets a
        // copy naming a free loopback port, so that hosts run side by side do not share one server.
        System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Directory.CreateDirectory(Path.Combine(data, GH_Application.mVersionBufferFolderName));
        string table = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "system.txt"));
        File.WriteAllText(Path.Combine(data, GH_Application.mVersionBufferFolderName, "system.txt"), table.Replace("127.0.0.1:8090", "127.0.0.1:" + port));
        return data;
    }

    public static string Boot()
    {
        string data = NewDataFolder();
        Engine.Boot(Path.Combine(AppContext.BaseDirectory, "Resources"), data);
        return data;
    }

    // paid: the pay stand-in answers paid, set in the host's process by this assembly's StartupHook.
    public static string Play(string script, string data = null, bool paid = false)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        start.Environment["GAME_DATA_PATH"] = data ?? NewDataFolder();
        if (paid)
            start.Environment["DOTNET_STARTUP_HOOKS"] = typeof(StartupHook).Assembly.Location;
        using (Process p = Process.Start(start))
        {
            p.ErrorDataReceived += (s, e) => { };
            p.BeginErrorReadLine();
            p.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    // The show output after the first (or, fromLast, the last) line that runs the command, for `lines` lines.
    public static string Part(string output, string command, int lines = 1000, bool fromLast = false)
    {
        int at = fromLast ? output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal)
            : output.IndexOf("> " + command + "\n", StringComparison.Ordinal);
        Xunit.Assert.True(at >= 0, command + " not in:\n" + output);
        string[] rest = output.Substring(at).Split('\n');
        return string.Join("\n", rest, 1, Math.Min(lines, rest.Length - 1));
    }
}

// Runs in the host's process when a test names this assembly in DOTNET_STARTUP_HOOKS: the test's own call that makes
// the pay stand-in answer paid.
internal class StartupHook
{
    public static void Initialize()
    {
        AndroidJavaObject.PayAnswer = "1";
    }
}
