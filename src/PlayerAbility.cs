/*
 * Abstract asset base for player abilities. It holds inspector-set display data, an unlock level,
 * a list of stats and the upgrades that apply to it. Subclasses set themselves up from a
 * GameObject, trigger the ability, and return up to four lines of stat text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class PlayerAbility : ScriptableObject
{
    [Header("Ability Stats")]
    public string aName = "New Ability";
    public Sprite aSprite;
    public AudioClip aSound;
    public int levelToUnlockAbility;
    [HideInInspector]
    public string startHighlighter = "<b><color=#FFB024>";
    [HideInInspector]
    public string endHighlighter = "</color></b>";

    [Header("Stats")]
    public List<AbilityStats> stats = new List<AbilityStats>();

    [Header("Upgrades")]
    public List<PlayerAblityUpgrade> upgrades = new List<PlayerAblityUpgrade>();

    [Header("Ability Descriptions")]
    public string description;

    private string dataPath;
    private string abilityDataPath = "/Ability";

    private void OnEnable()
    {
        // aName is joined directly after the asset's name, after "/Ability", with no separator.
        dataPath = Application.persistentDataPath + abilityDataPath + name + aName;
    }
    private void OnDisable()
    {
        
    }

    public abstract void Initialize(GameObject obj);

    public abstract void TriggerAbility();

    public abstract string GetMainStat();
    
    public abstract string GetSecondStat();

    public abstract string GetThirdStat();
    public abstract string GetFourthStat();
}
