/*
 * These tests cover the stage-select screen. highestStageID is the index of the highest unlocked
 * stage, so 1 opens on "2. Topeng 2". Locked stages show "? ? ?" with the Lock and Shadow objects,
 * and the arrows turn off at both ends. After a clear, a one-time unlock sequence reveals the new
 * stage, and Play goes through Loading to that stage's cutscene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Play
{
    /// <summary>
    /// Saves the unlocked index before Start, opens Stage and waits 1.4 s for the screen to settle.
    /// </summary>
    private static void OpenStageScreen(int highestUnlocked)
    {
        PlayerPrefs.SetInt("highestStageID", highestUnlocked);
        Start();
        Load("Stage");
        Wait(1.4f);
    }

    [Fact]
    public void BrowsesFromHighestUnlockedAndShowsLockedStagesAsShadows()
    {
        OpenStageScreen(1);
        Assert.Equal("2. Topeng 2", TextOf("StageName"));
        Assert.False(Shown("Lock") || Shown("Shadow"));

        Click("Next");
        Assert.Equal("3. ? ? ?", TextOf("StageName"));
        Assert.True(Shown("Lock") && Shown("Shadow"));
        Click("Next");
        Assert.Equal("4. ? ? ?", TextOf("StageName"));
        // Next is refused on the fourth and last stage, which reports GameT19.
        Assert.False(Host.Click("Next"));
        Assert.Equal("GameT19", Find<StageManager>().Stage);

        Click("Previous");
        Click("Previous");
        Assert.Equal("2. Topeng 2", TextOf("StageName"));
        Assert.False(Shown("Lock"));
        Click("Previous");
        Assert.Equal("1. Topeng 1", TextOf("StageName"));
        Assert.False(Host.Click("Previous"));
        Assert.True(Get<Button>("Next").interactable);
    }

    [Fact]
    public void ArrowsStartOffAtBothEnds()
    {
        OpenStageScreen(0);
        Assert.False(Get<Button>("Previous").interactable);
        Assert.True(Get<Button>("Next").interactable);
        // Resetting the engine and registering the scenes again lets the second opening start
        // fresh.
        Engine.Reset();
        Scenes.Register();
        OpenStageScreen(3);
        Assert.True(Get<Button>("Previous").interactable);
        Assert.False(Get<Button>("Next").interactable);
        Assert.Equal("4. Topeng 4", TextOf("StageName"));
    }

    [Fact]
    public void UnlockSequenceRunsOnceAfterAClear()
    {
        // With index 2 and IsCleared set, the screen opens on locked stage 3 and clears the flag
        // by 0.6 s. The lock is gone by 0.9 s and the name is revealed by 2.9 s. Arrows refuse
        // clicks until the sequence is over.
        PlayerPrefs.SetInt("highestStageID", 2);
        Start();
        StageData.Instance.IsCleared = true;
        Load("Stage");
        Wait(0.6f);
        Assert.Equal("3. ? ? ?", TextOf("StageName"));
        Assert.True(Shown("Lock"));
        Assert.False(StageData.Instance.IsCleared);
        Wait(0.3f);
        Assert.False(Shown("Lock"));
        Wait(2f);
        Assert.Equal("3. Topeng 3", TextOf("StageName"));
        Assert.False(Shown("Shadow"));
        Assert.False(Host.Click("Next"));
        Wait(2f);
        Click("Next");
    }

    [Fact]
    public void PlayOpensTheStagesCutsceneThroughTheLoadingScreen()
    {
        OpenStageScreen(0);
        Click("Play");
        Engine.Step();
        Assert.Equal("Loading", Scene);
        WaitFor("Intro", 3f);
    }

    [Fact]
    public void EachStageMapsToItsOwnCutscene()
    {
        // Stage index i must open cutscenes[i].
        string[] cutscenes = { "Intro", "2", "3", "4" };
        for (int stage = 0; stage < cutscenes.Length; stage++)
        {
            Engine.Reset();
            Scenes.Register();
            OpenStageScreen(stage);
            Click("Play");
            WaitFor(cutscenes[stage], 3f);
        }
    }
}
