/*
 * Paid reset of every upgrade the scene's AbilityUpgradeSetters point to. With enough gold, it
 * adds up their levels as skill points, resets and saves each upgrade, returns the points to the
 * Player, refreshes the setter pictures and ability image colours, and only then deducts the gold.
 * Without enough gold, it plays a sound and shows a message for displayDuration seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerUpgradesReseter : MonoBehaviour {


    [Header("No enough Gold Error")]
    [SerializeField] private AudioClip notEnoughGoldSound;
    [SerializeField] private GameObject uiToSpawn;
    private AudioSource audioSource;
    [SerializeField] private int resetKost = 20;
    [SerializeField] private string textToShow = "Not enough Gold!";
    [SerializeField] private int displayDuration = 4;


    void Start () {
        audioSource = GetComponent<AudioSource>();
	}
	
	public void ResetUpgrades () {

        List<PlayerAblityUpgrade> upgrades = new List<PlayerAblityUpgrade>();

        int inventoryGold = Inventory.instance.GetGOLD();
        // The comparison is inclusive. For example, holding 20 gold when the cost is 20 allows the
        // reset.
        bool enoughGold = inventoryGold >= resetKost;

        if (enoughGold)
        {
            AbilityUpgradeSetter[] upgradeSetters = FindObjectsOfType<AbilityUpgradeSetter>();
            for (int i = 0; i < upgradeSetters.Length; i++)
            {
                PlayerAblityUpgrade upgrade = upgradeSetters[i].GetUpgrade();
                if (upgrade != null)
                {

                    upgrades.Add(upgrade);

                }
            }

            int refundedSkillPoints = 0;
            // Each level is read before ResetUpgrade sets it to zero. If the list holds the same
            // upgrade twice, the second entry adds 0, so it is refunded once.
            for (int i = 0; i < upgrades.Count; i++)
            {
                refundedSkillPoints += upgrades[i].upgradeLevel;
                upgrades[i].ResetUpgrade();
            }

            // Takes the first Player found.
            Player player = FindObjectOfType<Player>();
            player.AddleftSkillPoints(refundedSkillPoints);

            for (int i = 0; i < upgradeSetters.Length; i++)
            {
                upgradeSetters[i].UpdatePicture();
            }

            ResetAbilityImageColor imageReset = FindObjectOfType<ResetAbilityImageColor>();
            imageReset.ResetAblityImageColor();

            // Gold is taken last, after all resets and UI refreshes.
            Inventory.instance.ReduceGoldBy(resetKost);
        }
        else
        {
            audioSource.PlayOneShot(notEnoughGoldSound);
            StartCoroutine(NotEnoughGoldText());
        }
    }

    IEnumerator NotEnoughGoldText()
    {
        GameObject spawnedUI = Instantiate(uiToSpawn);
        spawnedUI.GetComponentInChildren<Text>().text = textToShow;
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the message stays until
        // time resumes.
        yield return new WaitForSeconds(displayDuration);
        Destroy(spawnedUI);
    }
}
