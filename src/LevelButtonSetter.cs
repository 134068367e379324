/*
 * Controls one level button on the level map: its colour and which follow-up level buttons are
 * shown. Start records each child Image's original colour, applies the unlock state, subscribes to
 * the LevelData's OnReset so a reset applies it again, and hooks the click to the highlight. When
 * the level is won, the images turn colorWhenFinished and every button in nextLevelButtons is
 * activated. Otherwise the colours go back to the recorded defaults and the next buttons are
 * hidden, except those marked isAlwaysAktiv. A click first resets all active buttons through
 * LevelButtonHighlighter and then paints this one in highlightedColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonSetter : MonoBehaviour
{
    public LevelData levelData;
    public Button[] nextLevelButtons;
    public bool isAlwaysAktiv;
    public Color colorWhenFinished;
    public Color highlightedColor;

    [Header("Difficulty")]
    public difficulty currentdifficulty;
    /// <summary>
    /// Parallel to myImages: defaultColor[i] is the colour myImages[i] had in Start.
    /// </summary>
    Color[] defaultColor;
    Image[] myImages;




    LevelButtonHighlighter levelButtonHighlighter;

    private void Start()
    {
        myImages = GetComponentsInChildren<Image>();
        defaultColor = new Color[myImages.Length];

        for(int i = 0; i<myImages.Length; i++)
        {
            defaultColor[i] = myImages[i].color;
        }
        TrytoUnlockNextLevels();

        // The handler is registered after the first direct call, so the initial state is set right
        // away and every later reset runs the same logic again.
        levelData.OnReset += TrytoUnlockNextLevels;

        levelButtonHighlighter = GetComponentInParent<LevelButtonHighlighter>();

        GetComponent<Button>().onClick.AddListener(ChangeColor);
    }

    public void SetCurrentLevelData()
    {
        LevelDescription levelDescription = FindObjectOfType<LevelDescription>();
        levelDescription.SetCurrentLevel(levelData);

    }
    
    public void ResetColor()
    {
        for (int i = 0; i < myImages.Length; i++)
        {
            if(levelData.IsLevelWon())
            {
                myImages[i].color = colorWhenFinished;
            }
            else
            {
                myImages[i].color = defaultColor[i];
            }
            
        }
    }

    private void ChangeColor()
    {
        levelButtonHighlighter.ResetAllButtonsColor();
        for (int i = 0; i < myImages.Length; i++)
        {
           myImages[i].color = highlightedColor;
        }
    }
    void TrytoUnlockNextLevels()
    {
        if (isAlwaysAktiv)
        {
            Button button = GetComponent<Button>();
            button.interactable = true;
        }
        if (nextLevelButtons == null)
        {
            return;
        }
        if (levelData.IsLevelWon())
        {
            for (int i = 0; i < myImages.Length; i++)
            {
                myImages[i].color = colorWhenFinished;
            }
            for (int i = 0; i < nextLevelButtons.Length; i++)
            {
                nextLevelButtons[i].gameObject.SetActive(true);
            }
        }
        else
        {
            ResetColor();
            for (int i = 0; i < nextLevelButtons.Length; i++)
            {
                nextLevelButtons[i].gameObject.SetActive(false);
                // Every next button must carry its own LevelButtonSetter. One marked always-active
                // stays visible even when this level is not won.
                if (nextLevelButtons[i].GetComponent<LevelButtonSetter>().isAlwaysAktiv)
                {
                    nextLevelButtons[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
