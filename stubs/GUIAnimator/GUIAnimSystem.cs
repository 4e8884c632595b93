// Stand-in for the GUI Animator library: the system object that switches canvases and buttons and
// loads scenes after a delay. No animation curves: showing and hiding is the whole job here.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUIAnimSystem : MonoBehaviour
{
    public enum eGUIMove
    {
        Self,
        SelfAndChildren
    }

    private static GUIAnimSystem _instance;

    /// <summary>
    /// Created on first use on a hidden object kept across scene loads, so every scene has one.
    /// </summary>
    public static GUIAnimSystem Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("GUIAnimSystem");
                go.hidden = true;
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<GUIAnimSystem>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// While true, each GUIAnim moves in by itself at its Start.
    /// </summary>
    public bool m_AutoAnimation = true;

    /// <summary>
    /// The canvas takes clicks while its GraphicRaycaster is enabled.
    /// </summary>
    public void SetGraphicRaycasterEnable(Canvas canvas, bool enable)
    {
        canvas.GetComponent<GraphicRaycaster>().enabled = enable;
    }

    public void EnableButton(Transform button, bool enable)
    {
        button.GetComponent<Button>().interactable = enable;
    }

    /// <summary>
    /// Every Button in the loaded scenes, inactive ones too.
    /// </summary>
    public void EnableAllButtons(bool enable)
    {
        foreach (Button button in Engine.All<Button>())
            button.interactable = enable;
    }

    public void LoadLevel(string levelName, float delay)
    {
        StartCoroutine(LoadLevelAfter(levelName, delay));
    }

    private IEnumerator LoadLevelAfter(string levelName, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(levelName);
    }
}
