/*
 * Plays the battle scene through the text commands that stand for a player's input. ToBattle picks
 * Level1 on the menu map and starts the battle, and the tests then tap, drag, wait or call game
 * methods with Run and read the results from components found by object name. Touches are built
 * from world positions through the main camera, so they can only be made once the battle scene and
 * its camera exist. Some tests first change equipment, experience or saved upgrades on the menu.
 * The expected numbers are exact, so any change to stats, timings or damage shows up here.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What happens in battle, played on the example's battle scene after Level1 is picked on the map.
/// </summary>
public class BattleSceneTests : GameTest
{
    private static void ToBattle()
    {
        // A scene load is only reported after time passes, as the map test in the menu tests
        // shows, so the short wait lets the battle objects appear before anything looks them up.
        Run("click Level1", "click BattleButton", "wait 0.2");
    }

    /// <summary>
    /// A touch command on the screen point of a world position, as the camera shows it now.
    /// </summary>
    private static string Touch(Vector3 world, string phase, float pixelsRight = 0)
    {
        // The camera is read when the command string is built, not when it runs, so a kept string
        // replays the old screen point; with no enabled camera tagged MainCamera, Camera.main is
        // null and this throws.
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        // InvariantCulture keeps a dot as the decimal mark on any machine; pixelsRight shifts only
        // the x screen coordinate.
        return string.Format(CultureInfo.InvariantCulture, "touch {0} {1} {2}", screen.x + pixelsRight, screen.y, phase);
    }

    private static Vector3 PositionOf(string name)
    {
        return Find(name).transform.position;
    }

    private static int HealthOf(string name)
    {
        return Get<EnemyHealth>(name).currentHealth;
    }

    private static GameObject[] MoveHighlighters()
    {
        return Object.FindObjectsOfType<Image>().Select(i => i.gameObject).Where(go => go.name == "MoveHighlighter(Clone)").ToArray();
    }

    [Fact]
    public void DraggingAHeroSendsItToTheGroundPointOrAtTheEnemy()
    {
        ToBattle();
        Run("wait 2");
        Vector3 ground = new Vector3(-2, 0, -3);
        // A began on the knight's screen point followed by a moved over the ground is a drag still
        // in progress: the line shows and its far end, position 1, follows the finger.
        Run(Touch(PositionOf("Knight(Clone)"), "began"), Touch(ground, "moved"));
        LineRenderer line = Find("Knight(Clone)").GetComponentInChildren<LineRenderer>();
        Assert.True(line.enabled);
        Assert.True(Vector3.Distance(ground, line.GetPosition(1)) < 0.1f);
        // Releasing ends the drag: the line hides, the agent heads for the ground point and one
        // move highlighter marks it.
        Run(Touch(ground, "ended"));
        Assert.False(line.enabled);
        NavMeshAgent agent = Get<NavMeshAgent>("Knight(Clone)");
        Assert.True(Vector3.Distance(ground, agent.destination) < 0.1f);
        Assert.True(Vector3.Distance(ground, MoveHighlighters().Single().transform.position) < 0.1f);

        Run("wait 1");
        Assert.True(PositionOf("Knight(Clone)").z < -0.5f);
        Run(Touch(PositionOf("Knight(Clone)"), "began"), Touch(PositionOf("Enemy1"), "moved"));
        Assert.True(Get<Canvas>("HighLighter").enabled);
        Assert.Equal(PositionOf("Enemy1"), PositionOf("HighLighter"));
        // 88 is 100 less 12, the knight's unequipped power on the equipment screen, as one hit
        // costs the power in the attack test; Enemy2 at 100 shows only the target was struck.
        Run(Touch(PositionOf("Enemy1"), "ended"), "wait 0.1");
        Assert.False(Get<Canvas>("HighLighter").enabled);
        Assert.Equal("Enemy1", MoveHighlighters().Single().transform.parent.name);
        Assert.Equal(88, HealthOf("Enemy1"));
        Assert.Equal(100, HealthOf("Enemy2"));
    }

    [Fact]
    public void ADoubleTapSendsBothHeroesAtTheEnemyOrToTheGroundEachOffset()
    {
        ToBattle();
        Run("wait 2");
        Vector3 ground = new Vector3(0, 0, -4);
        string tap = Touch(ground, "began"), release = Touch(ground, "ended");
        // The same tap and release strings are replayed; 0.6 s between the pairs is too long for a
        // double tap, so the knight gets no path.
        Run(tap, release, "wait 0.6", tap, release, "wait 0.6");
        Assert.False(Get<NavMeshAgent>("Knight(Clone)").hasPath);

        // Taps on a hero are its drag: the knight walks to the ground under it, the ranger stays.
        Vector3 knightAt = PositionOf("Knight(Clone)");
        tap = Touch(knightAt, "began");
        release = Touch(knightAt, "ended");
        Run(tap, release, tap, release);
        Assert.True(Vector3.Distance(knightAt, Get<NavMeshAgent>("Knight(Clone)").destination) < 1f);
        Assert.False(Get<NavMeshAgent>("Ranger(Clone)").hasPath);

        tap = Touch(PositionOf("Enemy2"), "began");
        release = Touch(PositionOf("Enemy2"), "ended");
        // A double tap on Enemy2 sends both heroes: it loses 24 within 0.1 s and both highlighters
        // are parented to it.
        Run(tap, release, tap, release, "wait 0.1");
        Assert.Equal(76, HealthOf("Enemy2"));
        Assert.All(MoveHighlighters(), h => Assert.Equal("Enemy2", h.transform.parent.name));
        Assert.Equal(2, MoveHighlighters().Length);

        tap = Touch(ground, "began");
        release = Touch(ground, "ended");
        // A double tap on the ground spreads the pair: each destination lies 3 units from the
        // tapped point, the knight on the lower x side and the ranger on the higher, so from
        // (0,0,-4) the knight's x is below 0.
        Run(tap, release, tap, release);
        Vector3 knight = Get<NavMeshAgent>("Knight(Clone)").destination, ranger = Get<NavMeshAgent>("Ranger(Clone)").destination;
        Assert.Equal(3f, Vector3.Distance(ground, knight), 2);
        Assert.Equal(3f, Vector3.Distance(ground, ranger), 2);
        Assert.True(knight.x < ground.x && ground.x < ranger.x);
        Assert.Equal(2, MoveHighlighters().Length);
        Run("wait 2");
        Assert.Equal(76, HealthOf("Enemy2"));
    }

    /// <summary>
    /// The second tap's began frame must not replace the first tap's position.
    /// </summary>
    [Fact]
    public void TapsMoreThanSixPixelsApartAreNoDoubleTap()
    {
        ToBattle();
        Run("wait 2");
        Vector3 ground = new Vector3(0, 0, -4);
        Run(Touch(ground, "began"), Touch(ground, "ended"), Touch(ground, "began", 8), Touch(ground, "ended", 8));
        Assert.False(Get<NavMeshAgent>("Knight(Clone)").hasPath);
        Assert.False(Get<NavMeshAgent>("Ranger(Clone)").hasPath);
    }

    [Fact]
    public void TheCameraFollowsTheActiveHeroesAndZoomsWithinItsLimits()
    {
        ToBattle();
        Camera camera = Get<Camera>("MainCamera");
        Run("wait 3");
        Assert.Equal(6.5f, camera.orthographicSize, 1);
        Assert.Equal(0f, PositionOf("CameraRig").x, 1);

        // With the heroes 40 units apart at z 6, the rig moves to z 6 and the view grows to size
        // 12.
        Find("Knight(Clone)").transform.position = new Vector3(-20, 0, 6);
        Find("Ranger(Clone)").transform.position = new Vector3(20, 0, 6);
        Run("wait 3");
        Assert.Equal(12f, camera.orthographicSize, 1);
        Assert.Equal(6f, PositionOf("CameraRig").z, 1);

        // With the ranger inactive only the knight is followed: the rig goes to its x of -20 and
        // the size returns to 6.5.
        Find("Ranger(Clone)").SetActive(false);
        Run("wait 3");
        Assert.Equal(-20f, PositionOf("CameraRig").x, 1);
        Assert.Equal(6.5f, camera.orthographicSize, 1);
    }

    [Fact]
    public void HeroAttacksHurtTheEnemyByItsGrownPowerUntilItDiesAndLeechHeals()
    {
        // Levels are applied when the game loads, so the restart makes the knight level 2; the
        // second drag from slot 0 takes Ring5, which moves up into slot 0 once Weapon5 leaves it.
        Run("call Knight(Clone) Player.AddPlayerExp 76");
        Restart();
        Run("click EquipHero0", "call Inventory Inventory.Add Weapon5", "call Inventory Inventory.Add Ring5");
        Run("drag InventorySlot0 EquipmentPanel", "drag InventorySlot0 EquipmentPanel");
        ToBattle();
        PlayerStats knight = Get<PlayerStats>("Knight(Clone)");
        Assert.Equal(120, knight.maxHealth.GetValue());
        Assert.Equal(44, knight.power.GetValue());

        knight.TakeDamage(50);
        Assert.Equal(73, knight.currentHealth);
        knight.GetComponent<ShootWithParticles>().TryToShootAt(Find("Enemy1").transform);
        Run("wait 0.1");
        // One shot takes Enemy1 from 100 to 56, exactly the power of 44, and heals the knight 2,
        // from 73 to 75.
        Assert.Equal(56, HealthOf("Enemy1"));
        Assert.Equal(75, knight.currentHealth);
        // 56 needs two more hits of 44; Enemy1 is then gone, so Find throws, its death is logged
        // once, and 79 matches 2 more healed per hit.
        Run("wait 1.5");
        Assert.Throws<System.ArgumentException>(() => Find("Enemy1"));
        Assert.Single(Output.ToString().Split('\n'), l => l.Trim() == "Enemy1 died");
        Assert.Equal(79, knight.currentHealth);
    }

    [Fact]
    public void HeroesMoveAtTheirStatSpeedNearEnemiesFasterElseAndNotWhenStunned()
    {
        Run("click EquipHero0", "call Inventory Inventory.Add Boots0", "drag InventorySlot0 EquipmentPanel");
        ToBattle();
        Assert.Equal(1.1f, Get<NavMeshAgent>("Knight(Clone)").speed, 3);
        Assert.Equal(1f, Get<NavMeshAgent>("Ranger(Clone)").speed, 3);

        Run("call Knight(Clone) SetMovementSpeed.StunPlayer");
        Assert.Equal(0f, Get<NavMeshAgent>("Knight(Clone)").speed);
        Run("wait 7");
        Assert.Equal(0f, Get<NavMeshAgent>("Knight(Clone)").speed);

        // TakeDamage 100 on each enemy clears the field; with no enemy near, the ranger, which is
        // not stunned, moves at the faster 2.5.
        Run("call Enemy1 EnemyHealth.TakeDamage 100", "call Enemy2 EnemyHealth.TakeDamage 100", "call Enemy3 EnemyHealth.TakeDamage 100", "wait 3");
        Assert.Equal(2.5f, Get<NavMeshAgent>("Ranger(Clone)").speed);
    }

    [Fact]
    public void TheGunHitsTheFirstShootableInRangeAndShowsAShortLine()
    {
        ToBattle();
        Run("call Gun PlayerShooting.Shoot 0,0,1");
        LineRenderer line = Get<LineRenderer>("Gun");
        Assert.Equal(80, HealthOf("Enemy2"));
        Assert.True(line.enabled);
        Assert.Equal(3.5f, line.GetPosition(1).z, 2);

        Run("wait 0.1");
        Assert.False(line.enabled);
        // Enemy1 goes to z 7 and the knight to z 2 on the +z line, Enemy3 to x 11 on the +x line;
        // after both shots only Enemy2 drops, from 80 to 60, so the +z shot still stops at the
        // first shootable and the +x shot reaches nothing.
        Find("Enemy1").transform.position = new Vector3(0, 0, 7);
        Find("Knight(Clone)").transform.position = new Vector3(0, 0, 2);
        Find("Enemy3").transform.position = new Vector3(11, 0, 0);
        Run("call Gun PlayerShooting.Shoot 0,0,1", "call Gun PlayerShooting.Shoot 1,0,0");
        Assert.Equal(new[] { 100, 60, 100 }, new[] { HealthOf("Enemy1"), HealthOf("Enemy2"), HealthOf("Enemy3") });
    }

    [Fact]
    public void AnAbilityCastExplodesAtStartAndEndWithItsUpgradedDurationOnlyWhenUpgraded()
    {
        PlayerAbility blast = Game.Data.heroes[0].characterAbilities[0];
        blast.upgrades[0].upgradeLevel = 1;
        blast.upgrades[0].Save();
        blast.upgrades[1].upgradeLevel = 1;
        blast.upgrades[1].Save();
        ToBattle();
        Assert.Equal(3f, blast.stats[0].GetValue());

        Run("click RangerBlastButton");
        Assert.Equal(100, HealthOf("Enemy2"));
        // The knight's blast hurts Enemy2 18 at once and leaves Enemy1 alone; nothing more at 2.5
        // s, a second 18 at 3 s, the upgraded duration, and none after.
        Run("click KnightBlastButton");
        Assert.Equal(82, HealthOf("Enemy2"));
        Assert.Equal(100, HealthOf("Enemy1"));
        Run("wait 2.5");
        Assert.Equal(82, HealthOf("Enemy2"));
        Run("wait 0.5");
        Assert.Equal(64, HealthOf("Enemy2"));
        Run("wait 3");
        Assert.Equal(64, HealthOf("Enemy2"));
    }

    [Fact]
    public void MessagesFadeAfterAWaitAbilitySlotsWhitenAndATouchedHeroAnimates()
    {
        // With no gold the reset only shows a message, which stays white for 0.5 s and then fades,
        // its text faster than its image.
        Run("click AbilityHero0", "click ResetUpgrades", "wait 0.5");
        Image message = Get<Image>("Message(Clone)");
        Text text = Get<Text>("MessageText");
        Assert.Equal(Color.white, message.color);
        Run("wait 1");
        Assert.True(message.color.a < 1f);
        Assert.True(text.color.a < message.color.a);

        Assert.Equal(Color.yellow, Get<Image>("AbilityHero0").color);
        Run("call AbilityManager ResetAbilityImageColor.ResetAblityImageColor");
        Assert.Equal(Color.white, Get<Image>("AbilityHero0").color);

        ToBattle();
        Run("wait 2");
        // Only a began touch on the ranger; the OnTouch parameter appears on its animator alone.
        Run(Touch(PositionOf("Ranger(Clone)"), "began"));
        Assert.True(Get<Animator>("Ranger(Clone)").parameters.ContainsKey("OnTouch"));
        Assert.False(Get<Animator>("Knight(Clone)").parameters.ContainsKey("OnTouch"));
    }
}
