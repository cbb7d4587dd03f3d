using System.Diagnostics;

namespace Game.Tests;

/// <summary>
/// Runs the player (stubs/Player) as a child process, the way a user does, and returns what it printed.
/// </summary>
public static class PlayerRun
{
    /// <summary>A fresh, empty save folder for one test.</summary>
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Feeds the commands (one a line) to `dotnet Player.dll` with GAME_DATA_DIR = dataDir.</summary>
    public static string Run(string commands, string dataDir, bool noVideo = false)
    {
        var info = new ProcessStartInfo("dotnet", "Player.dll")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["GAME_DATA_DIR"] = dataDir;
        if (noVideo)
        {
            info.Environment["GAME_SDK_NO_VIDEO"] = "1";
        }
        using var process = Process.Start(info);
        var output = process.StandardOutput.ReadToEndAsync();
        var error = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(commands);
        process.StandardInput.Close();
        if (!process.WaitForExit(120000))
        {
            process.Kill(true);
        }
        return output.Result + error.Result;
    }
}
