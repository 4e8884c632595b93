/*
 * Runs the main menu screen. Awake hands animation timing to this script. Start then launches a
 * coroutine chain that slides the story, challenge, settings and credits buttons in after 0.2 s
 * and turns canvas input back on one second later, and it keeps the challenge button
 * non-interactable until progress is saved. Each button handler plays the "klik" sound. It then
 * either leaves for build index 1 and slides the buttons back in later, or moves the settings or
 * credits dialog in or out around the screen centre. SetSound and SetMusic cycle their labels, and
 * the OK handler passes those label strings to SoundManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainScreenUI : MonoBehaviour
{
    public Canvas canvas;

    public GUIAnim background;
    public GUIAnim storyBtn;
    public GUIAnim challengeBtn;
    public GUIAnim settingsBtn;
    public GUIAnim settingsDialog;
    public GUIAnim creditsBtn;
    public GUIAnim creditsDialog;

    public Text musicText;
    public Text soundText;

    void Awake()
    {
        // The shared GUIAnimSystem flag is cleared only while this component is enabled. The intro
        // moves below are started by explicit MoveIn calls instead.
        if (enabled)
        {
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }

    }

    void Start()
    {
        // WaitForSeconds runs on scaled time. Arriving here with a time scale of 0 would stall
        // every coroutine in this class, including the one that turns input back on.
        Time.timeScale = 1f;
        StartCoroutine(MoveInPrimaryButtons());

        // disable all buttons during intro
        GUIAnimSystem.Instance.SetGraphicRaycasterEnable(canvas, false);

        // PlayerPrefs.GetInt gives 0 for a key that was never saved, so on a fresh install the
        // challenge button stays disabled.
        if (StageData.Instance.HighestUnlockedStageID <= 0)
        {
            // challenge mode only available after completing 1 stage
            challengeBtn.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// OpenOtherScene.OpenSceneStage calls this method by name through SendMessage, so renaming it
    /// silently breaks that call.
    /// </summary>
    public void HideAllGUIs()
    {
        storyBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        challengeBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        settingsBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        creditsBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    IEnumerator MoveInPrimaryButtons()
    {
        // Buttons start moving 0.2 s after Start. EnableAllButtons waits another 1 s, so the
        // canvas ignores input for about 1.2 s.
        yield return new WaitForSeconds(0.2f);

        storyBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        challengeBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        settingsBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
        creditsBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

        StartCoroutine(EnableAllButtons());
    }

    IEnumerator EnableAllButtons()
    {
        yield return new WaitForSeconds(1f);
        GUIAnimSystem.Instance.SetGraphicRaycasterEnable(canvas, true);
    }

    /// <summary>
    /// Turns one button off through GUIAnimSystem, waits DisableTime scaled seconds, then turns it
    /// back on. Several can run at once, one per button.
    /// </summary>
    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime)
    {
        GUIAnimSystem.Instance.EnableButton(GO.transform, false);
        yield return new WaitForSeconds(DisableTime);
        GUIAnimSystem.Instance.EnableButton(GO.transform, true);
    }

    void MoveButtonsOut()
    {
        storyBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        challengeBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        settingsBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
        creditsBtn.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    /// <summary>
    /// After 2 s, each button gets PosMoveIn as its entry origin and is Reset and then moved in, so
    /// the buttons return from that edge.
    /// </summary>
    IEnumerator SetButtonMove(GUIAnim.ePosMove PosMoveIn)
    {
        yield return new WaitForSeconds(2f);

        storyBtn.m_MoveIn.MoveFrom = PosMoveIn;
        storyBtn.Reset();
        storyBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

        challengeBtn.m_MoveIn.MoveFrom = PosMoveIn;
        challengeBtn.Reset();
        challengeBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

        settingsBtn.m_MoveIn.MoveFrom = PosMoveIn;
        settingsBtn.Reset();
        settingsBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);

        creditsBtn.m_MoveIn.MoveFrom = PosMoveIn;
        creditsBtn.Reset();
        creditsBtn.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    /// <summary>
    /// Waits one frame. It then points both the entry origin and the exit target at the screen
    /// centre before Reset and MoveIn, so the dialog appears from the middle and later leaves
    /// toward it.
    /// </summary>
    IEnumerator DialogMoveIn(GUIAnim dialog)
    {
        yield return null;

        dialog.m_MoveIn.MoveFrom = GUIAnim.ePosMove.MiddleCenter;
        dialog.m_MoveOut.MoveTo = GUIAnim.ePosMove.MiddleCenter;
        dialog.Reset();
        dialog.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    IEnumerator DialogMoveOut(GUIAnim dialog)
    {
        yield return null;

        dialog.m_MoveIn.MoveFrom = GUIAnim.ePosMove.MiddleCenter;
        dialog.m_MoveOut.MoveTo = GUIAnim.ePosMove.MiddleCenter;
        dialog.Reset();
        dialog.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }


    IEnumerator BGScaleOut(GUIAnim BG)
    {
        yield return null;

        BG.m_MoveIn.MoveFrom = GUIAnim.ePosMove.MiddleCenter;
        BG.m_MoveOut.MoveTo = GUIAnim.ePosMove.MiddleCenter;
        BG.Reset();
        BG.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
    }

    /// <summary>
    /// Timeline from the click: at 0 s the buttons move out and the load of build index 1 is
    /// requested, and every button is disabled for 3 s. At 2 s SetButtonMove brings them back in
    /// from the right edge, so they are visible one second before they accept input again.
    /// </summary>
    public void ChallengeBtn()
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);

        // disable buttons during MoveOut
        MoveButtonsOut();
        LoadingScreenManager.LoadScene(1);
        StartCoroutine(DisableButtonForSeconds(storyBtn.gameObject, 3f));
        StartCoroutine(DisableButtonForSeconds(challengeBtn.gameObject, 3f));
        StartCoroutine(DisableButtonForSeconds(settingsBtn.gameObject, 3f));
        StartCoroutine(DisableButtonForSeconds(creditsBtn.gameObject, 3f));
        StartCoroutine(SetButtonMove(GUIAnim.ePosMove.RightScreenEdge));
    }

    // settings btn
    public void SettingsBtn()
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        StartCoroutine(DialogMoveIn(settingsDialog));
    }

    public void SettingsAudioOKBtn()
    {
        // The labels are passed as text, so they must hold one of the strings that SetSound and
        // SetMusic cycle through.
        SoundManager.Instance.ApplyAudioSettings(musicText.text, soundText.text);
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        StartCoroutine(DialogMoveOut(settingsDialog));
    }

    public void SettingsAudioCancelBtn()
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        SoundManager.Instance.CancelSoundSettings();
        StartCoroutine(DialogMoveOut(settingsDialog));
    }

    /// <summary>
    /// Each tap moves the label and the sound volume one step: LOW to MID to HIGH to MUTE and back
    /// to LOW, so "HIGH" becomes "MUTE" with Sound.MUTE. Any other label text falls to default and
    /// changes nothing.
    /// </summary>
    public void SetSound()
    {
        switch (soundText.text)
        {
            case "LOW":
                soundText.text = "MID";
                SoundManager.Instance.soundVolume = Sound.MID;
                break;
            case "MID":
                soundText.text = "HIGH";
                SoundManager.Instance.soundVolume = Sound.HIGH;
                break;
            case "HIGH":
                soundText.text = "MUTE";
                SoundManager.Instance.soundVolume = Sound.MUTE;
                break;
            case "MUTE":
                soundText.text = "LOW";
                SoundManager.Instance.soundVolume = Sound.LOW;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs the same four-step cycle as SetSound, applied to musicText and SoundManager's
    /// musicVolume.
    /// </summary>
    public void SetMusic()
    {
        switch (musicText.text)
        {
            case "LOW":
                musicText.text = "MID";
                SoundManager.Instance.musicVolume = Sound.MID;
                break;
            case "MID":
                musicText.text = "HIGH";
                SoundManager.Instance.musicVolume = Sound.HIGH;
                break;
            case "HIGH":
                musicText.text = "MUTE";
                SoundManager.Instance.musicVolume = Sound.MUTE;
                break;
            case "MUTE":
                musicText.text = "LOW";
                SoundManager.Instance.musicVolume = Sound.LOW;
                break;
            default:
                break;
        }
    }

    public void CreditsBtn()
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        StartCoroutine(DialogMoveIn(creditsDialog));
    }

    // credits OK btn
    public void CreditsOKBtn()
    {
        SoundManager.Instance.PlayingSound("klik", SoundManager.Instance.CurrentSoundVol);
        StartCoroutine(DialogMoveOut(creditsDialog));
    }
}
