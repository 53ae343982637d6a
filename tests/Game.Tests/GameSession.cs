using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as run/ does, on a PlayerPrefs file of its own; Run returns what a host command printed.
/// </summary>
public sealed class GameSession : IDisposable
{
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");

    public GameSession()
    {
        NewProcess();
    }

    public string Start()
    {
        return Capture(Program.Start);
    }

    public string Restart()
    {
        NewProcess();
        return Start();
    }

    // A start of the program begins with the game's statics as a new process has them.
    private void NewProcess()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefsFile;
        PlayerPrefManager.UpdateData = null;
        foreach (Type type in new[] { typeof(EventManager), typeof(EventDispatcher), typeof(EventGlobalManager), typeof(RivalSpawner) })
        {
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    public string Run(params string[] lines)
    {
        return Capture(() =>
        {
            foreach (string line in lines)
            {
                Program.Execute(line);
            }
        });
    }

    private static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefsFile);
    }
}
