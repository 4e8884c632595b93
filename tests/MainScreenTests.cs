/*
 * These tests cover the main menu. The buttons slide in and take no clicks until the canvas
 * unlocks. The settings dialog cycles music and sound levels, saves them to the MusicVol and
 * SoundVol preferences and restores them on cancel. Further tests cover credits, the delayed stage
 * load from Story, and SoundManager's mapping from level names to volumes and clips. Preferences
 * are written before Start so the menu reads them as it loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainScreenTests : Play
{
    [Fact]
    public void ButtonsComeInThenCanvasTakesClicksAndMusicPlaysAtSavedLevel()
    {
        PlayerPrefs.SetString("MusicVol", "HIGH");
        PlayerPrefs.SetString("SoundVol", "LOW");
        Start();
        // A saved music level of HIGH plays at volume 1.00.
        Assert.Contains("[sound] menu-music 1.00", Output);
        Assert.False(Shown("Story"));

        // At 0.25 s the buttons are visible but clicks still fail, and Challenge stays off with no
        // cleared stage.
        Wait(0.25f);
        Assert.True(Shown("Story") && Shown("Challenge") && Shown("Settings") && Shown("Credits"));
        Assert.False(Host.Click("Story"));
        Assert.False(Get<Button>("Challenge").interactable);

        Wait(1f);
        Click("Credits");
        Assert.Equal("LOW", Find<MainScreenUI>().soundText.text);
    }

    [Fact]
    public void SettingsCycleLevelsSaveOnOkAndRestoreOnCancel()
    {
        Start();
        Wait(1.3f);
        Click("Settings");
        Engine.Step();
        Assert.Equal("MID", TextOf("MusicLevel"));
        // Starting from the default MID, each Sound click advances through a four-level ring and
        // ends back at MID.
        string[] cycle = { "HIGH", "MUTE", "LOW", "MID" };
        foreach (string level in cycle)
        {
            Click("Sound");
            Assert.Equal(level, TextOf("SoundLevel"));
        }
        // One Music click moves MID to HIGH. OK must save both levels and apply volume 1 at once.
        Click("Music");
        Click("SettingsOK");
        Assert.Equal("HIGH", PlayerPrefs.GetString("MusicVol"));
        Assert.Equal("MID", PlayerPrefs.GetString("SoundVol"));
        Assert.Equal(1f, MusicManager.Instance.Source.volume);
        // The dialog closes one frame after OK.
        Engine.Step();
        Assert.False(Shown("SettingsDialog"));

        Click("Settings");
        Engine.Step();
        Click("Music");
        Assert.Equal("MUTE", TextOf("MusicLevel"));
        // Cancel puts the label back to the saved HIGH and leaves the preferences as they were.
        Click("SettingsCancel");
        Assert.Equal("HIGH", TextOf("MusicLevel"));
        Assert.Equal("HIGH", PlayerPrefs.GetString("MusicVol"));
    }

    [Fact]
    public void CancelRestoresTheLabelsAfterComingBackToTheMainScreen()
    {
        Start();
        // After leaving and coming back, Cancel must still restore the MID written at first start.
        Load("Stage");
        Load("MainScreen");
        Wait(1.3f);
        Click("Settings");
        Engine.Step();
        Click("Music");
        Click("SettingsCancel");
        Assert.Equal("MID", TextOf("MusicLevel"));
    }

    [Fact]
    public void CreditsOpenAndClose()
    {
        Start();
        Wait(1.3f);
        Click("Credits");
        Engine.Step();
        Assert.True(Shown("CreditsText"));
        Click("CreditsOK");
        Engine.Step();
        Assert.False(Shown("CreditsDialog"));
    }

    [Fact]
    public void StorySetsModeHidesButtonsAndLoadsStageAfterDelay()
    {
        Start();
        Wait(1.3f);
        // Presetting CHALLENGE shows that Story overwrites the mode.
        ModeManager.Instance.ModeChoice = Mode.CHALLENGE;
        Click("Story");
        Assert.Equal(Mode.STORY, ModeManager.Instance.ModeChoice);
        Assert.False(Shown("Story") || Shown("Challenge") || Shown("Settings") || Shown("Credits"));
        Assert.False(Get<Button>("Guide").interactable);
        // Still MainScreen at 0.9 s and Stage by 1.1 s, so the load is delayed about one second.
        Wait(0.9f);
        Assert.Equal("MainScreen", Scene);
        Wait(0.2f);
        Assert.Equal("Stage", Scene);
    }

    [Fact]
    public void SoundDefaultsAreWrittenOnlyWhenBothSettingsAreBlank()
    {
        // When only SoundVol is set, no defaults are written. MusicVol stays empty, and an empty
        // level plays at 0.00.
        PlayerPrefs.SetString("SoundVol", "HIGH");
        Start();
        Assert.Equal("HIGH", Find<MainScreenUI>().soundText.text);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("MusicVol"));
        Assert.Contains("[sound] menu-music 0.00", Output);
    }

    [Fact]
    public void SoundManagerPlaysByNameAtTheGivenLevel()
    {
        Start();
        // LOW maps to 0.25 and an unknown level to 0.00. An unknown clip name throws instead.
        SoundManager.Instance.PlayingSound("win", "LOW");
        Assert.Contains("[sound] win 0.25", Output);
        SoundManager.Instance.PlayingSound("win", "LOUD");
        Assert.Contains("[sound] win 0.00", Output);
        Assert.Throws<System.ArgumentOutOfRangeException>(() => SoundManager.Instance.PlayingSound("nope", "MID"));

        // Global.sound is shared between tests, so the finally block turns it back on even if the
        // assertion fails.
        Global.sound = false;
        try
        {
            SoundManager.Instance.PlayingSound("Klik");
            Assert.DoesNotContain("[sound] Klik", Output);
        }
        finally
        {
            Global.sound = true;
        }
        SoundManager.Instance.PlayingSound("Klik");
        Assert.Contains("[sound] Klik", Output);
    }

    [Fact]
    public void ChallengeButtonIsOnOnceAStageIsCleared()
    {
        // A highest stage index of 1 unlocks Challenge.
        PlayerPrefs.SetInt("highestStageID", 1);
        Start();
        Wait(1.3f);
        Assert.True(Get<Button>("Challenge").interactable);
    }
}
