/*
 * Keeps player progress across scenes as a single instance. HighestUnlockedStageID and the cleared
 * flag are stored in PlayerPrefs. The stage list is built once in Start from the scene names,
 * starting at startIndexGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ThumbnailData
{
    public string name;
    public Sprite real;
    public Sprite shadow;
}

public class StageData : MonoBehaviour
{
    public static StageData Instance;

    public int startIndexGame;

    int _highestUnlockedStageID;
    public int HighestUnlockedStageID
    {
        // The getter reads PlayerPrefs on every call and never uses the backing field, so callers
        // see only saved values.
        get { return PlayerPrefs.GetInt("highestStageID"); }
        set
        {
            _highestUnlockedStageID = value;
            PlayerPrefs.SetInt("highestStageID", _highestUnlockedStageID);
        }
    }
    List<string> _stages = new List<string>();
    public List<string> Stages
    {
        get { return _stages; }
        set { _stages = value; }
    }
    public ThumbnailData[] thumbnails;

    bool _isCleared;
    public bool IsCleared
    {
        get { return _isCleared; }
        set
        {
            // Writes the flag as 0 or 1 and then reads it back, so the cached field matches the
            // saved value.
            PlayerPrefs.SetInt("Clear", Convert.ToInt32(value));
            _isCleared = Convert.ToBoolean(PlayerPrefs.GetInt("Clear"));
        }
    }

    void Awake()
    {
        if (Instance != null)
            Destroy(this);
        else
            Instance = this;
    }

    void Start()
    {
        DontDestroyOnLoad(this);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // A flag saved before a restart counts.
        _isCleared = Convert.ToBoolean(PlayerPrefs.GetInt("Clear"));

        InitiateStage();
    }

    void InitiateStage()
    {
        // With startIndexGame 2 and six scene names, Stages holds scenes[2] to scenes[5], so
        // Stages[0] is scenes[2].
        for (int i = startIndexGame; i < ReadSceneNames.singleton.scenes.Length; i++)
        {
            Stages.Add(ReadSceneNames.singleton.scenes[i]);
        }
    }

    void ResetStage()
    {
        HighestUnlockedStageID = 0;
    }
}
