/*
 * Shows a paged tutorial dialog over a paused game, only in story mode in scene GameT16. Start
 * fills in page 0 and starts ShowTutorial, which moves the dialog in and then sets the time scale
 * to 0. The Previous, Next and OK buttons call the public methods, which share currentIndex and
 * keep the buttons' interactable states in step. OK restores the time scale and moves the dialog
 * out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Tutorial {
    public Sprite sprite;
    [TextArea(1, 10)]
    public string text;
}

public class TutorialManager : MonoBehaviour {
    public Image tutorialImg;
    public Text tutorialText;
    public GUIAnim tutorialDialog;
    public Tutorial[] tutorial = new Tutorial[5];
    public Button prevBtn;
    public Button nextBtn;
    public Button okBtn;
    private int currentIndex;

    void Awake() {
        if (enabled) {
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }
    }
    void Start() {
        // The tutorial appears only in scene "GameT16" and only in story mode; elsewhere the
        // dialog stays hidden.
        if (SceneManager.GetActiveScene().name == "GameT16" && ModeManager.Instance.ModeChoice == Mode.STORY) {
            tutorialDialog.gameObject.SetActive(true);

            tutorialImg.sprite = tutorial[0].sprite;
            tutorialText.text = tutorial[0].text;
            StartCoroutine(ShowTutorial());
        } else {
            tutorialDialog.gameObject.SetActive(false);
        }
    }

    public void PreviousTutorial() {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        // The comparison uses the value before the decrement: from 2 it checks 2 > 0, then shows
        // page 1.
        if (currentIndex-- > 0) {
            okBtn.interactable = false;
            nextBtn.interactable = true;

            tutorialImg.sprite = tutorial[currentIndex].sprite;
            tutorialText.text = tutorial[currentIndex].text;
            if (currentIndex == 0) {
                prevBtn.interactable = false;
            }
        }
    }

    public void NextTutorial() {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        // The comparison uses the value before the increment: with 5 pages, from 3 it checks 3 <
        // 4, shows page 4, disables Next and enables OK.
        if (currentIndex++ < tutorial.Length - 1) {
            prevBtn.interactable = true;

            tutorialImg.sprite = tutorial[currentIndex].sprite;
            tutorialText.text = tutorial[currentIndex].text;
            if (currentIndex == tutorial.Length - 1) {
                nextBtn.interactable = false;
                okBtn.interactable = true;
            }
        }
    }
    
    public void OK() {
        StartCoroutine(HideTutorial());
    }

    IEnumerator ShowTutorial() {
        yield return new WaitForSeconds(0.1f);
        tutorialDialog.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        Time.timeScale = 0f;
    }

    IEnumerator HideTutorial() {
        // Restored first because the scaled 1 second wait below never finishes while the time
        // scale is 0.
        Time.timeScale = 1f;
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        tutorialDialog.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        yield return new WaitForSeconds(1f);
        tutorialDialog.gameObject.SetActive(false);
    }
}
