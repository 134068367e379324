/*
 * Freezes or resumes scaled game time by setting Time.timeScale to 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class PauseGame : MonoBehaviour {

	public void PauseTheGame () {
        Time.timeScale = 0f;
    }

    public void UnpauseTheGame()
    {
        Time.timeScale = 1f;
    }
}
