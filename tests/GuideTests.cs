/*
 * Covers the Panduan scene: its settings panel, which toggles music and sound effects and saves
 * them as preferences, the quit dialog, and the buttons that load other scenes.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GuideTests : Play
{
    /// <summary>
    /// Counts click sounds logged so far. A count taken before and after an action shows whether
    /// that action made a click sound.
    /// </summary>
    private int Clicks => Regex.Matches(Output, @"\[sound\] Klik").Count;

    [Fact]
    public void GuideTogglesPanelsAndMutesAndQuits()
    {
        Start();
        Wait(1.3f);
        Click("Guide");
        Engine.Step();
        Assert.Equal("Panduan", Scene);

        Click("Settings");
        Assert.True(Shown("SettingsPanel"));
        Click("BG");
        Assert.True(Shown("BGOff"));
        // Turning music off saves KEY_BG as 1 and mutes the main camera's audio source.
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_BG"));
        Assert.True(Get<AudioSource>("Main Camera").mute);
        Click("BG");
        Assert.False(Shown("BGOff") || Get<AudioSource>("Main Camera").mute);

        int clicks = Clicks;
        Click("SFX");
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_SFX"));
        // With sound effects off, clicks make no Klik sound.
        Assert.Equal(clicks, Clicks);
        Click("Settings");
        Assert.False(Shown("SettingsPanel"));

        Load("Panduan");
        Click("Settings");
        // After a reload, sound effects are still off, read back from the saved preference.
        Assert.True(Shown("SFXOff"));
        Click("Quit");
        Click("No");
        Assert.False(Shown("QuitPanel"));
        Assert.Equal(clicks, Clicks);
        Click("Quit");
        Click("Yes");
        // Confirming quit resets KEY_SFX to 0 and asks the engine to quit.
        Assert.Equal(0, PlayerPrefs.GetInt("KEY_SFX"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void GuideButtonsGoToTheirScenes()
    {
        Start();
        (string button, string scene)[] routes =
        {
            ("Play", "GameMode"), ("Intro", "Game"), ("Menu", "MainScreen"), ("Back", "MainScreen"), ("Help", "Panduan"), ("Guide", "Panduan")
        };
        foreach ((string button, string scene) in routes)
        {
            // Each button is tried from a freshly loaded Panduan, and several buttons lead to the
            // same scene.
            Load("Panduan");
            Click(button);
            Engine.Step();
            Assert.Equal(scene, Scene);
        }
    }
}
