using UnityEngine;

/// <summary>
/// Keeps the sound volume levels
/// </summary>
public static class Sound
{
    /// <summary>
    /// Values are on AudioSource.volume's 0 to 1 scale.
    /// </summary>
    public static float MUTE = 0;
    public static float LOW = 0.25f;
    public static float MID = 0.50f;
    public static float HIGH = 1f;
}

/// <summary>
/// Global variable
/// </summary>
public class Global : MonoBehaviour
{
    public static bool sound = true;
}
