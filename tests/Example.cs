using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the example program once with its input, as a player would, and returns what it printed.
/// The game's events are static, so each run gets a process of its own.
/// </summary>
public static class Example
{
    public static string Run(string scene, string input)
    {
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Example.dll")}\" {scene}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        using var process = Process.Start(start);
        process.StandardInput.Write(input.Replace("; ", "\n") + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>
    /// The screen printed after the n-th wait (from 1), or after the last one when n is 0.
    /// </summary>
    public static string Screen(string output, int n = 0)
    {
        var screens = output.Split("\n-- ");
        return screens[n == 0 ? screens.Length - 1 : n].Split("\n> ")[0];
    }
}
