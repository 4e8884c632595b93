using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles level loading with adjustable transition, using Unity's built in scene loading system
/// </summary>
public class LoadingScreenManager : MonoBehaviour
{
    /// <summary>
    /// Stores the level scene number to load
    /// </summary>
    static int sceneToLoad = -1;

    /// <summary>
    /// Stores the loading screen scene number to load
    /// </summary>
    static int loadingSceneIndex = 2;

    [Header("Loading Visuals")]

    /// <summary>
    /// Keeps the stage thumbnail
    /// </summary>
    public SpriteRenderer topengSprite;

    /// <summary>
    /// Make an array of string and show it to the screen as an ad
    /// </summary>
    public Text tipText;

    /// <summary>
    /// Fill it up with some valuable tips for player
    /// </summary>
    [TextArea(1, 10)]
    public string[] tips;

    [Header("Loading Settings")]

    /// <summary>
    /// Decides how new scene loads and interacts with previous scenes
    /// </summary>
    public LoadSceneMode loadSceneMode;
    /// <summary>
    /// Applied when the async load starts; it replaces the High priority set in LoadScene.
    /// </summary>
    public ThreadPriority loadThreadPriority = ThreadPriority.Low;

    [Header("Other")]
    public AudioListener audioListener;

    /// <summary>
    /// Async operation object
    /// </summary>
    private AsyncOperation operation;

    /// <summary>
    /// Check the current scene to the coroutine for unloading process
    /// </summary>
    private Scene currentScene;

    /// <summary>
    /// Wait for few seconds before loading the sequence of the next scene
    /// </summary>
    [Header("Timing Settings")]
    public float waitOnLoadEnd = 0.25f;

    /// <summary>
    /// Indicates fade in/out duration
    /// </summary>
    public float fadeDuration = 0.25f;

    /// <summary>
    /// Takes level'(scene) index number as parameter and initialize it in Start() afterwards
    /// </summary>
    /// <param name="levelNum"> Takes scene index number as parameter </param>
    public static void LoadScene(int levelNum)
    {
        // Priority greater means more operations
        Application.backgroundLoadingPriority = ThreadPriority.High;
        // Static because the calling scene is unloaded. The loading scene's manager reads this
        // value in Start.
        sceneToLoad = levelNum;
        // loadingSceneIndex must be the build index of the loading screen scene.
        SceneManager.LoadScene(loadingSceneIndex);
    }

    /// <summary>
    /// When scene loaded and enabled
    /// </summary>
    void Start()
    {
        // Integer Random.Range excludes its upper bound. The thumbnail therefore comes from stages
        // below the highest unlocked one, and an ID of 0 returns 0.
        topengSprite.sprite = StageData.Instance.thumbnails[Random.Range(0, StageData.Instance.HighestUnlockedStageID)].real;
        // tips needs at least one entry.
        tipText.text = "TIP : " + tips[Random.Range(0, tips.Length)];

        // Captured before loading starts so that Additive mode can unload it later.
        currentScene = SceneManager.GetActiveScene();
        StartCoroutine(LoadAsync(sceneToLoad));
    }

    /// <summary>
    /// Coroutine method for loading scene (async method)
    /// </summary>
    /// <param name="levelNum"> Takes scene index number as parameter </param>
    IEnumerator LoadAsync(int levelNum)
    {
        // Wait for the loading screen to be fully shown/initialized
        yield return null;

        // Started one frame late so the loading screen is drawn first. Progress stops at 0.9 while
        // activation is held back. The loop also keeps the screen up at least 2 seconds after it
        // loaded.
        StartOperation(levelNum);

        // While scene loading is inprogress, and in Additive mode until the loading screen is unloaded
        while (operation.isDone == false || (loadSceneMode == LoadSceneMode.Additive && audioListener.enabled))
        {
            // Developer is in charge with allowing level loading to finish loading before finishing
            // So keep repeating the loop until progress got to 90% or if LoadSceneMode is not Additive.
            if (operation.progress >= 0.9f && Time.timeSinceLevelLoad >= 2.0f)
            {
                // Turn off audio listeners because if new scene has a new audio listener, its going to conflict
                if (loadSceneMode == LoadSceneMode.Additive)
                    audioListener.enabled = false;

                // If loading is Additive, we need to unload the loaded scene, so we can get back to loading screen
                if (loadSceneMode == LoadSceneMode.Additive)
                    SceneManager.UnloadSceneAsync(currentScene.name);
                else
                    operation.allowSceneActivation = true;
            }

            // Frame referencing
            yield return null;
        }
    }

    /// <summary>
    /// Begin the operation
    /// </summary>
    /// <param name="levelNum"></param>
    private void StartOperation(int levelNum)
    {
        // Priority greater means more operations, because it can take up more resources to load the scene
        Application.backgroundLoadingPriority = loadThreadPriority;
        // In Single mode activation is held back until the loop above allows it.
        operation = SceneManager.LoadSceneAsync(levelNum, loadSceneMode);
        // Don't allow scene from becoming active yet, so that we can unload the loading screen scene first
        if (loadSceneMode == LoadSceneMode.Single)
            operation.allowSceneActivation = false;
    }
}
