/*
 * Editor-created asset with one hero's setup; its charID keys the hero's save file and marker
 * slot, and its MovaAndAttackHighlighter prefab marks move and attack targets.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(menuName ="Character")]
public class CharakterData : ScriptableObject {

    public CharakterID charID;
    public GameObject CharakterPrefab;
    public GameObject abilityPanel;
    public GameObject MovaAndAttackHighlighter;
    public Color heroColor;
    public string heroName = "Default";
    public int startingHp = 100;
    public PlayerAbility[] characterAbilities = new PlayerAbility[4];

    [Header("visual")]
    public Sprite heroImage;
    public string heroDescription;
}
