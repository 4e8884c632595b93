using UnityEngine;

/// <summary>
/// Keeps the scene names in build order; StageData reads its game stages from here.
/// </summary>
public class ReadSceneNames : MonoBehaviour
{
    public static ReadSceneNames singleton;

    /// <summary>
    /// Scene names in build order, set in the scene
    /// </summary>
    public string[] scenes;

    void Awake()
    {
        singleton = this;
    }
}
