/*
 * Shows and animates a highlight image on this object while any found Player has skill points
 * left. Start hides the image and, after a 0.2 second wait, collects every Player in the scene,
 * subscribes to each one's skill-point change event and runs a first check. Every later change
 * re-reads all players' counts and reapplies the highlight.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AbilityButtonHighlighter : MonoBehaviour
{
    private Animator anim;
    private Image image;

    private Player[] players = new Player[2];
    private int[] playerSkillPoints = new int[2];

    private void Start()
    {
        anim = GetComponent<Animator>();
        image = GetComponent<Image>();
        image.enabled = false;

        StartCoroutine(FindPlayers());
    }

    private IEnumerator FindPlayers()
    {
        // Searching only after 0.2 seconds means players that appear within that delay are found
        // too.
        yield return new WaitForSeconds(0.2f);

        // This replaces the two-slot array with however many players exist, while
        // playerSkillPoints keeps two entries.
        players = FindObjectsOfType<Player>();

        for (int i = 0; i < players.Length; i++)
        {
            players[i].onSkillPointsChange += GetLeftSkillPoints;
        }

        GetLeftSkillPoints();
    }

    private void GetLeftSkillPoints()
    {
        for (int i = 0; i < players.Length; i++)
        {
            playerSkillPoints[i] = players[i].GetLeftSkillPoints();
        }

        CheckIfSkillpointsLeft();
    }

    private void CheckIfSkillpointsLeft()
    {
        // The first player with points above zero turns the highlight on and returns, and a player
        // with zero turns it off. Example: counts {0, 3} end highlighted, and so do {3, 0},
        // because of the early return.
        for (int i = 0; i < playerSkillPoints.Length; i++)
        {
            if (playerSkillPoints[i] > 0)
            {
                image.enabled = true;
                anim.SetBool("Highlight", true);

                return;
            }
            else
            {
                image.enabled = false;
                anim.SetBool("Highlight", false);
            }
        }
    }
}
