/*
 * Side panel that shows the chosen level's number, description and enemy level, and enables the
 * battle button. LevelButtonSetter passes the LevelData through SetCurrentLevel. UpdateUI copies
 * the level's scene index into the button's SceneLoader before showing the button. The panel goes
 * back to the default prompt with the button hidden on Start, on ResetLevelDescription, and
 * whenever the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelDescription : MonoBehaviour
{
    public Text levelText;
    public Button battleButton;

    public Text description;
    public Text enemyLevel;

    LevelData levelData;

    private void Start()
    {
        DisplayDefaultText();
    }

    public void SetCurrentLevel(LevelData levelData)
    {
        this.levelData = levelData;

        UpdateUI();
    }

    public void ResetLevelDescription()
    {
        battleButton.gameObject.SetActive(false);
        DisplayDefaultText();
    }

    void UpdateUI()
    {
        battleButton.GetComponent<SceneLoader>().sceneIndex = levelData.GetLevelToLoad();
        battleButton.gameObject.SetActive(true);
        levelText.text = levelData.GetLevelNumber();
        description.text = levelData.GetLevelDescription();
        enemyLevel.text = levelData.GetEnemyLevel().ToString();
        
    }

    private void OnDisable()
    {
        ResetLevelDescription();
    }

    void DisplayDefaultText()
    {
       
        levelText.text = string.Empty;
        description.text = "Select a Level";
        enemyLevel.text = string.Empty;
        battleButton.gameObject.SetActive(false);
    }
}
