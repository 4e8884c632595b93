/*
 * Plays named sound effects through one AudioSource and keeps the music and sound volume choices
 * ("LOW", "MID", "HIGH") as strings in PlayerPrefs. Awake seeds both choices and shows them on the
 * main screen labels. ApplyAudioSettings saves new choices and updates MusicManager at once, while
 * CancelSoundSettings puts the saved values back on the labels.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    private string _currentMusicVol;
    private string _currentSoundVol;

    private MainScreenUI uiScript;

    /// <summary>
    /// The getter reads PlayerPrefs every time; the backing field is only used to pass the value on
    /// to SetString.
    /// </summary>
    public string CurrentMusicVol {
        get { return PlayerPrefs.GetString("MusicVol"); }
        set {
            _currentMusicVol = value;
            PlayerPrefs.SetString("MusicVol",_currentMusicVol);
        }
    }
    public string CurrentSoundVol {
        get { return PlayerPrefs.GetString("SoundVol"); }
        set {
            _currentSoundVol = value;
            PlayerPrefs.SetString("SoundVol", _currentSoundVol);
        }
    }
    
    public static SoundManager Instance;
    private AudioSource source;
    
    //sounds name are in here.
    public List<SoundGroup> sound_List = new List<SoundGroup>();
    public float soundVolume = Sound.MID;
    public float musicVolume = Sound.MID;

    [System.Serializable]
    public class SoundGroup {
        public AudioClip audioClip;
        public string soundName;
    }

    private void Awake() {
        if (Instance != null) {
            Destroy(this);
        }
        else {
            Instance = this;
        }

        uiScript = FindObjectOfType<MainScreenUI>();
        Debug.Log(CurrentMusicVol);
        Debug.Log(CurrentSoundVol);
        // Defaults are written only when both stored strings are blank, as on a first run, since
        // GetString returns "" for a missing key.
        if (CurrentSoundVol == null || CurrentSoundVol == string.Empty || CurrentSoundVol == " ") {
            if (CurrentMusicVol == null || CurrentMusicVol == string.Empty || CurrentMusicVol == " ") {
                CurrentSoundVol = "MID";
                CurrentMusicVol = "MID";
            }
        }
        uiScript.soundText.text = CurrentSoundVol;
        uiScript.musicText.text = CurrentMusicVol;
    }

    public void Start() {
        DontDestroyOnLoad(this);
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays at whatever volume the source last had and, unlike the overload below, obeys
    /// Global.sound.
    /// </summary>
    public void PlayingSound(string _soundName) {
        if (!Global.sound)
            return;
        
        source.clip = sound_List[FindSound(_soundName)].audioClip;
        source.Play();
    }

    public void PlayingSound(string _soundName, string vol) {
        source.clip = sound_List[FindSound(_soundName)].audioClip;
        // Any other string maps to MUTE, so "" gives volume 0.
        source.volume = vol == "LOW" ? Sound.LOW : vol == "MID" ? Sound.MID : vol == "HIGH" ? Sound.HIGH : Sound.MUTE;
        source.Play();
    }

    private int FindSound(string _soundName) {
        int i = 0;
        for (; i < sound_List.Count; i++) {
            if (sound_List[i].soundName == _soundName) {
                break;
            }
        }
        return i;
    }

    public void ApplyAudioSettings(string music, string sound) {
        CurrentMusicVol = music;
        CurrentSoundVol = sound;
        // Sound volume takes effect on the next PlayingSound call that passes CurrentSoundVol.
        MusicManager.Instance.PlayingMusic(CurrentMusicVol);
        Debug.Log(CurrentMusicVol + " | " + CurrentSoundVol);
    }

    public void CancelSoundSettings() {
        // This object outlives scene loads, so the main screen that is showing is looked up again.
        uiScript = FindObjectOfType<MainScreenUI>();
        // These are the values last saved, so labels changed without applying are reverted.
        string oldMusic = CurrentMusicVol;
        string oldSound = CurrentSoundVol;
        uiScript.musicText.text = oldMusic;
        uiScript.soundText.text = oldSound;
    }

}
