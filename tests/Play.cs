using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, from a clean engine and a seeded Random, and drives it with
/// frames and clicks. Sounds and log lines are captured from standard output.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly StringWriter _output = new StringWriter();
    private readonly TextWriter _console = Console.Out;

    protected Play()
    {
        Console.SetOut(_output);
        Engine.Reset();
        Scenes.Register();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    /// <summary>What the game printed: sounds played and log lines.</summary>
    protected string Output => _output.ToString();

    /// <summary>How often the sound was played.</summary>
    protected int Played(string sound) => Output.Split("[sound] " + sound + " ").Length - 1;

    /// <summary>Starts at build index 0, as the host does; PlayerPrefs set before it count.</summary>
    protected static void Start() => Engine.Start();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Wait(float seconds) => Engine.Run(seconds);

    protected static void Load(string scene)
    {
        Assert.True(Host.Execute("load " + scene));
        Assert.Equal(scene, Scene);
    }

    protected static void Click(string name) => Assert.True(Host.Click(name), "click " + name);

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static GameObject Get(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static string TextOf(string name) => Get<UnityEngine.UI.Text>(name).text;

    /// <summary>Starts and opens a stage in challenge mode, which shows no tutorial.</summary>
    protected static GameManager Fight(string scene)
    {
        Start();
        ModeManager.Instance.ModeChoice = Mode.CHALLENGE;
        Load(scene);
        return GameManager.Instance;
    }

    /// <summary>Drops a word of the phrase from its pool right onto the player.</summary>
    protected static void Drop(int word)
    {
        WordsManager words = GameManager.Instance.wordsManager.GetComponent<WordsManager>();
        PoolManager.Instance.ReuseObject(words.wordPrefabs[word], Get("Player").transform.position, Quaternion.identity);
        Engine.Step();
    }

    /// <summary>Runs frames until the scene is active, at most the given seconds.</summary>
    protected static void WaitFor(string scene, float seconds)
    {
        for (int i = 0; i < seconds * 60 && Scene != scene; i++)
            Engine.Step();
        Assert.Equal(scene, Scene);
    }
}
