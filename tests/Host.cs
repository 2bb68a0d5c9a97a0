using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host example as a child process with its own persistent folder and a script of
/// commands, and returns what it printed; and gives in-process tests a fresh persistent folder.
/// </summary>
public static class Host
{
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "play-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(string theDataDir, params string[] theCommands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "Play.dll"));
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(theDataDir);
        using (Process process = Process.Start(info))
        {
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginErrorReadLine();
            process.StandardInput.Write(string.Join("\n", theCommands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(300000), "the host did not end");
            return output;
        }
    }

    /// <summary>The output's blocks: each listing ends with an empty line.</summary>
    public static string[] Screens(string theOutput)
    {
        return theOutput.Replace("\r", "").Split("\n\n");
    }

    private static bool isGameStarted;
    /// <summary>
    /// Starts the game in this process, as the host does, up to the main menu: scene 0 registers
    /// the class and asset tables, which it can do once a process.
    /// </summary>
    public static void StartGame()
    {
        if (isGameStarted) return;
        isGameStarted = true;
        Program.Start(new[] { "--data", NewDataDir() });
    }

    /// <summary>A fresh, empty player prefs file for an in-process test.</summary>
    public static void FreshPrefs()
    {
        Application.persistentDataPath = NewDataDir();
    }
}
