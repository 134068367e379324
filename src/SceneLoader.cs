/*
 * Loads the scene whose build index is stored in sceneIndex after a 0.1-second wait run as a
 * coroutine. LevelDescription sets the index before it shows the battle button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    [HideInInspector]
    public int sceneIndex;
    public void LoadScene()
    {

        StartCoroutine(WaitSomeSeconds());
        

      
    }
    IEnumerator WaitSomeSeconds()
    {
        yield return new WaitForSeconds(.1f);
        SceneManager.LoadScene(sceneIndex);
    }
}
