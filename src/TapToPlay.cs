using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TapToPlay : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(StartGame());
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so a zero Time.timeScale blocks loading.
    /// </summary>
    IEnumerator StartGame()
    {
        //time until game scene pops up
        yield return new WaitForSeconds(6.0f);
        //loads the game scene
        UnityEngine.SceneManagement.SceneManager.LoadScene(1); 
    }
}
