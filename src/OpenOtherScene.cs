/*
 * Switches scenes for the menu and stage buttons. Each public method except OpenSceneEnding plays
 * "klik" and then loads a scene, and the story and challenge entries set ModeManager's mode first.
 * OpenSceneGame depends on the StageManager found in Awake, which is looked up only when the
 * active scene is named "Stage".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenOtherScene : MonoBehaviour
{
    StageManager _stageManager;

    private void Awake()
    {
        // In any other scene _stageManager stays null, so OpenSceneGame can only be used from the
        // stage screen.
        if (SceneManager.GetActiveScene().name == "Stage")
        {
            _stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
        }
    }

    public void OpenSceneStage(float delay)
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);

        ModeManager.Instance.ModeChoice = Mode.STORY;
        GUIAnimSystem.Instance.EnableAllButtons(false);
        GUIAnimSystem.Instance.LoadLevel("Stage", delay);
        gameObject.SendMessage("HideAllGUIs");
    }

    public void OpenSceneEnding()
    {
        SceneManager.LoadScene("Ending");
    }

    public void OpenSceneGame()
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);

        string sceneName = string.Empty;

        // Maps the selected stage to a scene name, so "GameT17" gives "2". Any other value leaves
        // the name empty, and Array.IndexOf then returns -1.
        switch (_stageManager.Stage)
        {
            case "GameT16":
                sceneName = "Intro";
                break;
            case "GameT17":
                sceneName = "2";
                break;
            case "GameT18":
                sceneName = "3";
                break;
            case "GameT19":
                sceneName = "4";
                break;
            default:
                break;
        }

        // The build index comes from the build order, since a scene not loaded yet has none.
        LoadingScreenManager.LoadScene(System.Array.IndexOf(ReadSceneNames.singleton.scenes, sceneName));
    }

    public void OpenChallengeGame()
    {
        Time.timeScale = 1;

        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);

        ModeManager.Instance.ModeChoice = Mode.CHALLENGE;
        int sceneNumber;
        // ModeManager picks the challenge scene and returns its build index through the out
        // parameter.
        ModeManager.Instance.ChallengeMode(out sceneNumber);
        LoadingScreenManager.LoadScene(sceneNumber);
    }

    public void OpenSceneMainScreen()
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);

        GUIAnimSystem.Instance.EnableAllButtons(false);
        GUIAnimSystem.Instance.LoadLevel("MainScreen", 0f);
    }
}
