/*
 * Shows each caption in intro over a black panel, then loads the next scene through the loading
 * screen. Start resets the global time scale and hides the caption. Play runs the captions in
 * order, waiting for each one to finish. Each caption takes 3 seconds to fade in, holds for 2 and
 * takes 2 to fade out, so three captions last 21 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroEnding : MonoBehaviour {

    public Image blackPanel;
    public Text introEndingText;

    [TextArea]
    public string[] intro;

    private void Start() {

        Time.timeScale = 1;
        
        Color transparentColor = new Color(1, 1, 1, 0);

        introEndingText.color = transparentColor;
        introEndingText.gameObject.SetActive(false);

        blackPanel.color = Color.black;
        blackPanel.gameObject.SetActive(true);

        StartCoroutine("Play");

    }

    IEnumerator Play() {
        for (int i = 0; i < intro.Length; i++) {
            yield return StartCoroutine(Intro(i));
        }
        LoadScene();
    }

    IEnumerator Intro(int index) {
        introEndingText.text = intro[index];
        yield return StartCoroutine(Utils.FadeIn(introEndingText, 3));
        yield return new WaitForSeconds(2);
        yield return StartCoroutine(Utils.FadeOut(introEndingText, 2));
    }

    private void LoadScene() {

        string sceneDestination = string.Empty;

        // From the Intro scene the next scene is the one named 1; from any other scene it is
        // MainScreen.
        if (SceneManager.GetActiveScene().name == "Intro")
            sceneDestination = "1";
        else
            sceneDestination = "MainScreen";

        // The build index comes from the build order, since a scene not loaded yet has none.
        LoadingScreenManager.LoadScene(System.Array.IndexOf(ReadSceneNames.singleton.scenes, sceneDestination));
    }

}
