/*
 * Handles the menu buttons. Each handler plays the Klik sound unless the stored SFX flag is 1,
 * then loads a scene, toggles a panel or flips a mute setting. The two mute flags live in
 * PlayerPrefs: they are written from whether UIMainScreen's disable overlay is active and read
 * back through IsBGMuted and IsSFXMuted. Awake publishes the static Instance that
 * UIMainScreen.Start reads.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIEventHandler : MonoBehaviour
{
    public static UIEventHandler Instance;

    private string _keyStatBG = "KEY_BG";
    public string KeyStatBG => _keyStatBG;
    
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key that was never set, so both sounds start unmuted on a
    /// first run.
    /// </summary>
    public int IsBGMuted => PlayerPrefs.GetInt(_keyStatBG);

    private string _keyStatSFX = "KEY_SFX";
    public int IsSFXMuted => PlayerPrefs.GetInt(_keyStatSFX);

    private void Awake() {
        Instance = this;
    }

    public void Panduan() {
        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");
        SceneManager.LoadScene("Panduan");
    }
    
    public void Settings() {
        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");
        // Both branches set the panel to the opposite of its current state, so each call toggles
        // it.
        if (!UIMainScreen.Instance.settingsPanel.activeInHierarchy) {
            UIMainScreen.Instance.settingsPanel.SetActive(!UIMainScreen.Instance.settingsPanel.activeInHierarchy);
        }
        else {
            UIMainScreen.Instance.settingsPanel.SetActive(!UIMainScreen.Instance.settingsPanel.activeInHierarchy);
        }
    }

    public void BGSound() {

        if (!UIMainScreen.Instance.bgDisable.activeInHierarchy) {
            UIMainScreen.Instance.bgDisable.SetActive(!UIMainScreen.Instance.bgDisable.activeInHierarchy);
        }
        else {
            UIMainScreen.Instance.bgDisable.SetActive(!UIMainScreen.Instance.bgDisable.activeInHierarchy);
        }

        // An active overlay means muted. Showing it stores 1 and mutes the Main Camera's
        // AudioSource; hiding it stores 0 and unmutes.
        bool bgStat = UIMainScreen.Instance.bgDisable.activeInHierarchy;
        PlayerPrefs.SetInt(_keyStatBG, bgStat ? 1 : 0);

        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");

        GameObject.Find("Main Camera").GetComponent<AudioSource>().mute = bgStat;

    }

    public void SFX() {

        if (!UIMainScreen.Instance.sfxDisable.activeInHierarchy) {
            UIMainScreen.Instance.sfxDisable.SetActive(!UIMainScreen.Instance.sfxDisable.activeInHierarchy);
        }
        else {
            UIMainScreen.Instance.sfxDisable.SetActive(!UIMainScreen.Instance.sfxDisable.activeInHierarchy);
        }

        bool sfxStat = UIMainScreen.Instance.sfxDisable.activeInHierarchy;
        PlayerPrefs.SetInt(_keyStatSFX, Convert.ToInt32(sfxStat));

        // This check runs after the new flag is saved, so muting SFX makes no click and unmuting
        // it does click.
        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");

    }

    public void BukaPanduan(string scene) {
        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");
        SceneManager.LoadScene(scene);
    }

    public void Back(string scene) {
        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");
        SceneManager.LoadScene(scene);
    }

    public void Mulai() {
        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");
        SceneManager.LoadScene("GameMode");
    }

    public void Keluar() {

        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");

        // Both flags go back to 0 before quitting, so the next launch starts with sound on.
        ResetSettings();

        Application.Quit();
    }

    private void ResetSettings() {
        PlayerPrefs.SetInt(_keyStatBG, 0);
        PlayerPrefs.SetInt(_keyStatSFX, 0);
    }

    public void TidakKeluar() {

        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");

        UIMainScreen.Instance.quitPanel.SetActive(false);

    }

    public void MenuAwal() {

        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");

        SceneManager.LoadScene("MainScreen");

    }

    public void PlayFromIntro() {

        if (IsSFXMuted != 1)
            SoundManager.Instance.PlayingSound("Klik");

        SceneManager.LoadScene("Game");

    }

}
