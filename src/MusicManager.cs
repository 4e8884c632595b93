using UnityEngine;

/// <summary>
/// Manages the background music
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Singletons lol
    /// </summary>
    public static MusicManager Instance;

    /// <summary>
    /// Background music
    /// </summary>
    public AudioClip audioClip;
    private AudioSource source;

    public AudioSource Source
    {
        get { return source; }
        set { source = value; }
    }

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // The latest MusicManager replaces any earlier Instance.
        Instance = this;
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    public void Start()
    {
        // RequireComponent ensures this AudioSource is present.
        source = GetComponent<AudioSource>();
        source.loop = true;
        // SoundManager.Instance must already exist when this Start runs.
        PlayingMusic(SoundManager.Instance.CurrentMusicVol);
    }

    /// <summary>
    /// To play the audio on PlayingMusic() method ;)
    /// </summary>
    /// <param name="vol">The music string, option like "LOW", "MID", and "HIGH"</param>
    public void PlayingMusic(string vol)
    {
        // The clip is set again on each call. Play is called only when nothing is playing, so a
        // call during playback just changes the volume.
        source.clip = audioClip;
        // Case-sensitive: any string other than "LOW", "MID" or "HIGH" mutes the music.
        source.volume = vol == "LOW" ? Sound.LOW : vol == "MID" ? Sound.MID : vol == "HIGH" ? Sound.HIGH : Sound.MUTE;

        // If not playing...
        if (!source.isPlaying)
            source.Play();
    }
}
