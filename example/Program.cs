using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays Unity's part: boots the menu scene, then hands each line of standard input to the game and
/// runs a frame; at the end of input the scene is unloaded as on quit, which saves.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string saveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
        Game.Boot(saveFolder);
        EngineHost.Print(Commands.HELP);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            EngineHost.Print("> " + line);
            Commands.Run(line);
        }
        EngineHost.Quit();
    }
}
