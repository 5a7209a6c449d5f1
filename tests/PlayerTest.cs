using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh: its own save and streaming-assets folders, an empty scene,
/// the console and Unity's log captured. An exception in a script fails the test.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Output = new StringWriter();
    protected readonly List<string> Log = new List<string>();
    readonly List<string> m_Exceptions = new List<string>();
    readonly TextWriter m_Console = Console.Out;

    protected PlayerTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Folder;
        Application.streamingAssetsPath = Path.Combine(Folder, "StreamingAssets");
        Resources.folder = Game.FindResources();
        Resource.S_DIR = Application.streamingAssetsPath + "/mobile_data/";
        Application.logMessageReceived += OnLog;
        Console.SetOut(Output);
    }

    /// <summary>
    /// Starts the game as the example does, with this test's save.
    /// </summary>
    protected Game StartGame()
    {
        return Game.Start(Folder);
    }

    void OnLog(string message, string stack, LogType type)
    {
        Log.Add(message);
        if (type == LogType.Exception)
            m_Exceptions.Add(message + "\n" + stack);
    }

    public void Dispose()
    {
        Engine.Reset();
        Application.logMessageReceived -= OnLog;
        Console.SetOut(m_Console);
        if (Directory.Exists(Folder))
            Directory.Delete(Folder, true);
        Assert.Empty(m_Exceptions);
    }
}
