/*
 * Resets the colour of every active level button, so only the button just clicked keeps its
 * highlight; LevelButtonSetter calls this before highlighting itself. Inactive buttons are
 * skipped.
 */
using UnityEngine;

public class LevelButtonHighlighter : MonoBehaviour
{

    [SerializeField]
    LevelButtonSetter[] allLevelButtonsSetters;
    public void ResetAllButtonsColor()
    {
        for(int i = 0; i<allLevelButtonsSetters.Length; i++)
        {
            if(allLevelButtonsSetters[i].gameObject.activeInHierarchy)
            {
                allLevelButtonsSetters[i].ResetColor();
            }
        }
    }
   
}
