using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Mode for Story and Challenge...?
/// </summary>
public class ModeManager : MonoBehaviour
{
    /// <summary>
    /// Lol I think it's time to use singleton again :v
    /// </summary>
    public static ModeManager Instance;

    /// <summary>
    /// Keep the player's mode choice
    /// </summary>
    private Mode _modeChoice;

    /// <summary>
    /// So the scene will be start with unlocked at the beginning of the array
    /// </summary>
    private int[] sceneIndexes;

    /// <summary>
    /// Current scene index
    /// </summary>
    private int currentIndex;

    /// <summary>
    /// Player's mode choice getter and setter
    /// </summary>
    public Mode ModeChoice
    {
        get { return _modeChoice; }
        set { _modeChoice = value; }
    }

    /// <summary>
    /// If this is no longer exists, don't let a new one destroy this object
    /// </summary>
    void Awake()
    {
        // A second copy removes only this component, not its GameObject; the first Instance stays.
        if (Instance != null)
            Destroy(this);
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// At very first ~~~
    /// </summary>
    private void Start()
    {
        // The challenge covers stages 0 through the highest unlocked when it starts, e.g. ID 2
        // gives [0, 1, 2].
        sceneIndexes = new int[StageData.Instance.HighestUnlockedStageID + 1];
        // Loop till highest stage is unlocked
        for (int i = 0; i < sceneIndexes.Length; i++)
        {
            sceneIndexes[i] = i;
        }
    }

    /// <summary>
    /// Reusable method for challenge mode
    /// </summary>
    public void ChallengeMode(out int indexScene)
    {
        // A challenge starting from its first stage takes the stages unlocked by now
        if (currentIndex == 0)
            Start();
        // Index of a scene
        indexScene = sceneIndexes[currentIndex];
        // If all scene has been played
        if (IsFinished())
        {
            return;
        }
        // Index of stage's scene name
        string sceneName = StageData.Instance.Stages[indexScene];
        // The caller loads the scene through the loading screen, by its place in the build order.
        indexScene = System.Array.IndexOf(ReadSceneNames.singleton.scenes, sceneName);
        // Advancing after the last stage makes IsFinished true.
        currentIndex += 1;
    }

    /// <summary>
    /// When the player is failed in a givent stage, restart the stage
    /// </summary>
    public void ResetStage()
    {
        // The next challenge starts from the first stage again.
        currentIndex = 0;
    }

    /// <summary>
    /// Check if the stage is finished
    /// </summary>
    public bool IsFinished()
    {
        // True once every stage in the list has been started.
        return currentIndex == sceneIndexes.Length;
    }
}
