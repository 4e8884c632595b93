/*
 * These tests drive scene changes through the loading screen. A scene index given to
 * LoadingScreenManager first shows the Loading scene with a tip and a thumbnail, then moves on to
 * the target scene after about two seconds. The tests also cover a scene-number button that gets
 * an out-of-range number, the skip button, intro narration and the ending. Each test calls Start
 * before stepping frames or waiting on game time.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : Play
{
    [Fact]
    public void LoadingScreenShowsTipAndThumbnailAndSwitchesAfterTwoSeconds()
    {
        Start();
        LoadingScreenManager.LoadScene(3);
        // One frame has to pass before the switch to Loading shows up in Scene.
        Engine.Step();
        Assert.Equal("Loading", Scene);
        Assert.StartsWith("TIP : ", TextOf("Tip"));
        Assert.Equal("real0", Get<SpriteRenderer>("Topeng").sprite.name);
        // Still Loading at 1.9 s and in Stage by 2.1 s, so the switch happens at the two-second
        // mark.
        Wait(1.9f);
        Assert.Equal("Loading", Scene);
        WaitFor("Stage", 0.2f);
    }

    [Fact]
    public void AdditiveLoadingUnloadsTheLoadingScreenAfterTwoSeconds()
    {
        Start();
        LoadingScreenManager.LoadScene(3);
        Engine.Step();
        // The mode is changed while the loading screen is already up. The test then expects only
        // the loading screen to go away, while the stage scene stays loaded next to it.
        Find<LoadingScreenManager>().loadSceneMode = UnityEngine.SceneManagement.LoadSceneMode.Additive;
        Wait(1.9f);
        Assert.True(Shown("Tip") && Shown("StageManager"));
        Wait(0.2f);
        Assert.False(Shown("Tip"));
        Assert.True(Shown("StageManager"));
    }

    [Fact]
    public void SceneNumberButtonRefusesANumberOutsideTheBuild()
    {
        Start();
        // Scene 19 is not in the build, so the menu must stay on MainScreen and the refusal must
        // be logged.
        new GameObject("Button").AddComponent<LoadingScreenButton>().LoadSceneNum(19);
        Engine.Step();
        Assert.Equal("MainScreen", Scene);
        Assert.Contains("Can't load scene num 19", Output);
    }

    [Fact]
    public void SkipAppearsAfterFifteenSecondsAndSkipsThroughLoading()
    {
        Start();
        Load("2");
        // Hidden at 14.9 s and clickable at 15.1 s puts the threshold at 15 s.
        Wait(14.9f);
        Assert.False(Shown("Skip"));
        Wait(0.2f);
        Click("Skip");
        Engine.Step();
        Assert.Equal("Loading", Scene);
        WaitFor("GameT17", 3f);
    }

    [Fact]
    public void SkipDuringASlowedEndingLoadsAtNormalSpeed()
    {
        Start();
        Load("1");
        // This loop steps frames until timeScale leaves 1, which is when the slowed ending starts.
        // It stops after at most 90 * 60 = 5400 frames so the test cannot hang.
        for (int i = 0; i < 90 * 60 && Time.timeScale == 1f; i++)
            Engine.Step();
        Click("Skip");
        Assert.Equal(1f, Time.timeScale);
        WaitFor("GameT16", 3f);
    }

    [Fact]
    public void IntroFadesEachLineThenGoesToTheFirstCutscene()
    {
        Start();
        Load("Intro");
        Wait(1.5f);
        Assert.Equal("Long ago a masked spirit woke in the hills.", TextOf("Narration"));
        // At 1.5 s the line should be about half faded in.
        Assert.InRange(Get<UnityEngine.UI.Text>("Narration").color.a, 0.4f, 0.6f);
        Wait(6f);
        Assert.Equal("Mbah Sugeng set out to calm it.", TextOf("Narration"));
        WaitFor("Loading", 8f);
        WaitFor("1", 3f);
    }

    [Fact]
    public void EndingGoesBackToTheMainScreen()
    {
        Start();
        Load("Ending");
        WaitFor("Loading", 15f);
        WaitFor("MainScreen", 3f);
    }
}
