/*
 * Turns on automatic GUI animation if enabled, then, two seconds after Start, shows the continue
 * text and tap area; ToMainScreen loads the scene at build index 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChallengeEnd : MonoBehaviour
{
    public GUIAnim continueText;
    public GameObject tapArea;

    private void Awake()
    {
        if (enabled)
        {
            GUIAnimSystem.Instance.m_AutoAnimation = true;
        }
    }

    private void Start()
    {
        StartCoroutine(Clickable());
    }

    IEnumerator Clickable()
    {
        yield return new WaitForSeconds(2f);
        continueText.gameObject.SetActive(true);
        tapArea.SetActive(true);
    }

    public void ToMainScreen()
    {
        SceneManager.LoadScene(0);
    }
}
