/*
 * Plays challenge mode through its menus: the unlocked stages in a row, the congratulation and
 * failure scenes, and how progress in the story feeds the next challenge. Runs are entered by
 * clicking Challenge, then Start, and waiting for GameT16. Wins and losses are forced through
 * GameManager rather than played out.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : Play
{
    private static void StartChallenge()
    {
        // With highestStageID 1, the run covers GameT16 and GameT17 and then ends.
        PlayerPrefs.SetInt("highestStageID", 1);
        Start();
        Wait(1.3f);
        Click("Challenge");
        WaitFor("GameMode", 3f);
        Click("Start");
        WaitFor("GameT16", 3f);
    }

    [Fact]
    public void ChallengePlaysUnlockedStagesInOrderThenCongratulates()
    {
        StartChallenge();
        Assert.Equal(Mode.CHALLENGE, ModeManager.Instance.ModeChoice);
        Wait(0.2f);
        Assert.False(Shown("Menu") || Shown("BossName") || Shown("TutorialDialog"));

        GameManager.Instance.Win();
        // A challenge win leaves the unlocked stage at 1.
        Assert.Equal(1, StageData.Instance.HighestUnlockedStageID);
        Click("Next");
        WaitFor("GameT17", 3f);
        // The run already counts as finished on its last stage, before that stage is won.
        Assert.True(ModeManager.Instance.IsFinished());
        GameManager.Instance.Win();
        Engine.Step();
        Assert.Equal("CongratsChallenge", Scene);

        // TapArea only appears about 2 s after the congratulation scene loads: it is still hidden
        // at 1.9 s, and Continue shows at 2.1 s.
        Wait(1.9f);
        Assert.False(Shown("TapArea"));
        Wait(0.2f);
        Assert.True(Shown("Continue"));
        Click("TapArea");
        Engine.Step();
        Assert.Equal("MainScreen", Scene);
        Load("GameMode");
        Click("Start");
        WaitFor("GameT16", 3f);
    }

    [Fact]
    public void AStageClearedInTheStoryIsInTheNextChallenge()
    {
        Start();
        Load("GameT16");
        // Winning GameT16 in the story, with no stored progress, puts GameT17 into the next
        // challenge.
        GameManager.Instance.Win();
        Load("GameMode");
        Click("Start");
        WaitFor("GameT16", 3f);
        GameManager.Instance.Win();
        Click("Next");
        WaitFor("GameT17", 3f);
    }

    [Fact]
    public void LosingShowsFailedChallengeAndRestartsTheRun()
    {
        StartChallenge();
        GameManager.Instance.Win();
        Click("Next");
        WaitFor("GameT17", 3f);
        GameManager.Instance.Lose();
        Engine.Step();
        Assert.Equal("FailedChallenge", Scene);
        Assert.Contains("[sound] lose", Output);
        // A loss leaves the run unfinished, and the next Start begins again at GameT16.
        Assert.False(ModeManager.Instance.IsFinished());

        Wait(2.1f);
        Click("TapArea");
        Engine.Step();
        Load("GameMode");
        Click("Start");
        WaitFor("GameT16", 3f);
    }
}
