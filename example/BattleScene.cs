using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Inspector;

/// <summary>
/// The battle scene that every level loads (build index 1): ground, enemies, a top-down camera
/// rig, the hero setup and movement scripts, and the battle buttons.
/// </summary>
public static class BattleScene
{
    public const int SHOOTABLELAYER = 9;

    public static void Build(SampleData data)
    {
        GameObject battle = new GameObject("Battle");
        battle.SetActive(false);
        Child(battle, "EventSystem").AddComponent<EventSystem>();
        Child(battle, "AllItemsData").AddComponent<AllItemsData>().allItems = data.allItems;

        GameObject ground = Child(battle, "Ground");
        ground.tag = "Ground";
        BoxCollider groundBox = ground.AddComponent<BoxCollider>();
        groundBox.center = new Vector3(0, -0.5f, 0);
        groundBox.size = new Vector3(100, 1, 100);

        for (int i = 0; i < 3; i++)
        {
            GameObject enemy = Child(battle, "Enemy" + (i + 1), -5 + 5 * i, 0, 4);
            enemy.tag = "Enemy";
            enemy.layer = SHOOTABLELAYER;
            enemy.AddComponent<EnemyHealth>();
            enemy.AddComponent<Rigidbody>();
            BoxCollider box = enemy.AddComponent<BoxCollider>();
            box.center = new Vector3(0, 1, 0);
            box.size = new Vector3(1, 2, 1);
        }

        GameObject rig = Child(battle, "CameraRig", 0, 20, 0);
        // The rig looks down, so CameraControl measures the heroes' spread across the ground.
        rig.transform.localRotation = Quaternion.Euler(90, 0, 0);
        rig.AddComponent<CameraControl>();
        GameObject cameraObject = Child(rig, "MainCamera");
        cameraObject.tag = "MainCamera";
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 8;

        GameObject setup = Child(battle, "CharSetup");
        setup.AddComponent<CharSetup>().Set("spawnPoints", new[] { Child(setup, "Spawn0", -2, 0, 0).transform, Child(setup, "Spawn1", 2, 0, 0).transform });
        Child(battle, "PlayerMovementManager").AddComponent<PlayerMovementManager>();
        Child(battle, "PlayerMovementDoubleTab").AddComponent<PlayerMovementDoubleTab>();
        GameObject highlighter = Child(battle, "HighLighter");
        highlighter.AddComponent<Canvas>();
        highlighter.AddComponent<HighLighter>();

        GameObject speed = Child(battle, "GameSpeed");
        ChangeGamePlaySpeed gameSpeed = speed.AddComponent<ChangeGamePlaySpeed>()
            .Set("firstSpeedColor", Color.yellow)
            .Set("currentSpeedText", AddText(speed, "SpeedText"));
        AddText(speed, "SpeedLabel", "x");
        AddButton(speed, gameSpeed.CycleGamePlaySpeed);

        PauseGame pause = Child(battle, "Pause").AddComponent<PauseGame>();
        AddButton(battle, "PauseButton", pause.PauseTheGame);
        AddButton(battle, "UnpauseButton", pause.UnpauseTheGame);

        GameObject gun = Child(battle, "Gun", 0, 1, 0);
        gun.AddComponent<LineRenderer>();
        gun.AddComponent<PlayerShooting>();

        foreach (CharakterData hero in AllCharakterDataHolder.instance.GetSelectedChars())
        {
            foreach (PlayerAbility ability in hero.characterAbilities)
            {
                AddButton(battle, ability.name + "Button", ability.TriggerAbility);
            }
        }

        GameObject back = Child(battle, "BackToMenu");
        SceneLoader menuLoader = back.AddComponent<SceneLoader>();
        menuLoader.sceneIndex = 0;
        AddButton(back, menuLoader.LoadScene);

        battle.SetActive(true);
    }
}
