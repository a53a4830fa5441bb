using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>
/// Runs the game program as a player does: its own data folder, commands on standard input,
/// the screen (show) on standard output. Save and PlayerPrefs are read back from the folder.
/// </summary>
public sealed class GameRun
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public string Lang = "en_US.UTF-8";

    /// <summary>Starts the game, waits for the Main scene, runs the commands, quits; returns what it printed.</summary>
    public string Play(params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.Environment["GAME_DATA_DIR"] = DataDir;
        info.Environment["LANG"] = Lang;
        using (Process game = Process.Start(info))
        {
            var error = game.StandardError.ReadToEndAsync();
            game.StandardInput.WriteLine("wait 6");
            foreach (string command in commands)
            {
                game.StandardInput.WriteLine(command);
            }
            game.StandardInput.WriteLine("quit");
            string output = game.StandardOutput.ReadToEnd();
            if (!game.WaitForExit(120000))
            {
                game.Kill();
                throw new TimeoutException("game did not quit");
            }
            Log = error.Result;
            return output;
        }
    }

    /// <summary>Standard error of the last run.</summary>
    public string Log;

    public JObject Save => JObject.Parse(File.ReadAllText(Path.Combine(DataDir, "Data", "Save")));

    public JObject Prefs => JObject.Parse(File.ReadAllText(Path.Combine(DataDir, "PlayerPrefs.json")));

    /// <summary>The text that `show` printed for PATH, or null.</summary>
    public static string Shown(string output, string path)
    {
        foreach (string line in output.Split('\n'))
        {
            if (line.StartsWith(path + ": "))
            {
                return line.Substring(path.Length + 2).TrimEnd('\r');
            }
        }
        return null;
    }
}
