using System;
using UnityEngine;

/// <summary>
/// Unity's part at start-up: project settings, the assets, and the scenes by build index.
/// </summary>
public static class Game
{
    public const float FRAMETIME = 1f / 60f;

    public static SampleData Data { get; private set; }

    /// <summary>
    /// A fresh engine with its save folder, then the menu scene and its first frame.
    /// </summary>
    public static void Boot(string saveFolder)
    {
        EngineHost.Reset();
        EngineHost.PersistentDataPath = saveFolder;
        EngineHost.DefineLayer(BattleScene.SHOOTABLELAYER, "Shootable");
        EngineHost.SetScreenSize(1920, 1080);
        // Script execution order: the heroes are spawned before the screens that read them, and the
        // ability slots cache their images before AbilityManager fills them; the double tap asks
        // whether a hero is touched before the drag control clears that on the release frame.
        EngineHost.SetExecutionOrder(typeof(PlayerSpawnerUI), -100);
        EngineHost.SetExecutionOrder(typeof(CharakterAbilityManager), -50);
        EngineHost.SetExecutionOrder(typeof(PlayerMovementDoubleTab), -10);
        EngineHost.SceneBuilder = BuildScene;
        Data = new SampleData();
        BuildScene(0);
        EngineHost.Frame(FRAMETIME);
    }

    public static void BuildScene(int buildIndex)
    {
        if (buildIndex == 0)
        {
            MenuScene.Build(Data);
        }
        else
        {
            BattleScene.Build(Data);
        }
    }
}
