using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Be patient
/// </summary>
public class Skipper : MonoBehaviour
{
    public GameObject skipBtn;

    /// <summary>
    /// The first method to execute when this script is active and running
    /// </summary>
    IEnumerator Start()
    {
        skipBtn.SetActive(false);
        // The skip button stays hidden for the first 15 seconds of scaled time.
        yield return new WaitForSeconds(15);
        skipBtn.SetActive(true);
    }

    /// <summary>
    /// On Skip button clicked
    /// </summary>
    /// <param name="sceneIndex"></param>
    public void Skip(int sceneIndex)
    {
        // A cutscene's slowed ending would slow the loading screen and the stage too.
        Time.timeScale = 1;
        // Goes through the loading screen rather than loading the scene directly.
        LoadingScreenManager.LoadScene(sceneIndex);
    }
}
