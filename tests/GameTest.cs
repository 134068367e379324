using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the example's menu scene on a save folder of the test's own; the output of Debug.Log,
/// sounds and scene loads is kept for the test to read.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "gametests", Guid.NewGuid().ToString("N"));
    protected readonly StringBuilder Output = new StringBuilder();

    protected GameTest()
    {
        EngineHost.Output = line => Output.AppendLine(line);
        Game.Boot(SaveFolder);
    }

    /// <summary>
    /// Quits as Unity does, which saves, and starts again on the same save folder.
    /// </summary>
    protected void Restart()
    {
        EngineHost.Quit();
        Game.Boot(SaveFolder);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    protected static GameObject Find(string name)
    {
        return Commands.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static string TextOf(string name)
    {
        return Get<Text>(name).text;
    }

    protected static string SpriteOf(string name)
    {
        Sprite sprite = Get<Image>(name).sprite;
        return sprite == null ? null : sprite.name;
    }

    protected string SaveFile(string name)
    {
        return Path.Combine(SaveFolder, name);
    }

    public void Dispose()
    {
        EngineHost.Quit();
        EngineHost.Output = Console.WriteLine;
        Directory.Delete(SaveFolder, true);
    }
}
