using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Custom button script to provide scene loading function to button click
/// </summary>
public class LoadingScreenButton : MonoBehaviour
{
    public void LoadSceneNum(int indexScene)
    {
        // Indices outside the build settings are logged and ignored.
        if (indexScene < 0 || indexScene >= SceneManager.sceneCountInBuildSettings)
        {
            Debug.LogWarning("Can't load scene num " + indexScene + ", SceneManager only has " + SceneManager.sceneCountInBuildSettings + " scenes in BuildSettings");
            return;
        }
        LoadingScreenManager.LoadScene(indexScene);
    }
}
