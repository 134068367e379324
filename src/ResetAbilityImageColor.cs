/*
 * Sets every image in its inspector-assigned list back to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetAbilityImageColor : MonoBehaviour
{
    [SerializeField]
    private Image[] abilityImages;

    public void ResetAblityImageColor()
    {
        for (int i = 0; i < abilityImages.Length; i++)
        {
            abilityImages[i].color = Color.white;
        }
    }
}
