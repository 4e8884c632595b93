/*
 * Plays a fight stage through its rules: the tutorial, player movement, the falling words and the
 * phrase they spell, the fever that follows, damage to the boss and the player's hearts, and how
 * wins and losses are shown and saved. Tests stage a scene with Start and Load or with Fight. They
 * advance time with Wait or Engine.Step, and act through Click, Host.Hold, Drop and direct
 * GameManager calls. Results are read from shown objects, texts, image fills, timeScale and the
 * "[sound]" lines in Output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    /// <summary>
    /// Counts the player's shots, which appear when TapArea is clicked during a fever.
    /// </summary>
    private static int Bullets => Engine.Roots().Count(go => go.name == "Bullet(Clone)");

    [Fact]
    public void TutorialPausesPagesAndResumes()
    {
        Start();
        Load("GameT16");
        Wait(0.2f);
        Assert.True(Shown("TutorialDialog"));
        // The open tutorial pauses the game by holding timeScale at 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Hold the arrows to move.", TextOf("TutorialText"));
        // Host.Click reports false here because the first page has no previous page.
        Assert.False(Host.Click("TutorialPrev"));

        Click("TutorialNext");
        Assert.Equal("Catch the words of the phrase in order.", TextOf("TutorialText"));
        Click("TutorialPrev");
        Assert.Equal("Hold the arrows to move.", TextOf("TutorialText"));
        // OK is not offered before the last page.
        Assert.False(Host.Click("TutorialOK"));
        // Four Next clicks from the first page reach the fifth page, the last one, where Next is
        // no longer offered.
        for (int i = 0; i < 4; i++)
            Click("TutorialNext");
        Assert.Equal("Dodge the boss's attacks!", TextOf("TutorialText"));
        Assert.False(Host.Click("TutorialNext"));

        Click("TutorialOK");
        Assert.Equal(1f, Time.timeScale);
        // The dialog must be gone 1.1 s after OK.
        Wait(1.1f);
        Assert.False(Shown("TutorialDialog"));
    }

    [Fact]
    public void TutorialOnlyInTheFirstStageOfTheStory()
    {
        Fight("GameT16");
        Wait(0.2f);
        // GameT16 reached through Fight shows no tutorial, and GameT17 shows none even in story
        // mode.
        Assert.False(Shown("TutorialDialog"));
        Assert.Equal(1f, Time.timeScale);

        ModeManager.Instance.ModeChoice = Mode.STORY;
        Load("GameT17");
        Wait(0.2f);
        Assert.False(Shown("TutorialDialog"));
    }

    [Fact]
    public void PlayerMovesWhileHeldStaysInBoundsAndFacesItsWay()
    {
        Fight("GameT17");
        Transform player = Get("Player").transform;
        Assert.True(Host.Hold("MoveRight", true));
        Wait(0.5f);
        // Starting from x 0, reaching 1.5 after 0.5 s means 3 units per second.
        Assert.Equal(1.5f, player.position.x, 2);
        // localScale.x is 1 when facing right and -1 when facing left.
        Assert.Equal(1f, player.localScale.x);
        Wait(1f);
        // After 1.5 s in all, the player would reach 4.5 but stops at the right bound of 2.5.
        Assert.Equal(2.5f, player.position.x);

        Host.Hold("MoveRight", false);
        Host.Hold("MoveLeft", true);
        Wait(0.5f);
        // Moving left for 0.5 s at 3 per second takes 2.5 to 1. After release, the player stays
        // there.
        Assert.Equal(1f, player.position.x, 2);
        Assert.Equal(-1f, player.localScale.x);
        Host.Hold("MoveLeft", false);
        Wait(0.5f);
        Assert.Equal(1f, player.position.x, 2);
    }

    [Fact]
    public void BothHeldMovesLeftAndUnknownDirectionsAreIgnored()
    {
        Fight("GameT17");
        PlayerController player = Find<PlayerController>();
        player.Move("up");
        Wait(0.2f);
        // "up" is not a direction, so the player stays at 0.
        Assert.Equal(0f, player.transform.position.x);
        player.Move("right");
        player.Move("LEFT");
        Wait(1.5f);
        // "LEFT" in capitals is taken as left, and with both directions held left wins, reaching
        // the left bound of -2.5.
        Assert.Equal(-2.5f, player.transform.position.x);
        player.Stop("left");
        Wait(0.5f);
        // After left is released, right still holds: -2.5 + 3 * 0.5 = -1.
        Assert.Equal(-1f, player.transform.position.x, 2);
    }

    [Fact]
    public void WordsFallAndRightCatchRevealsWhileWrongCatchResets()
    {
        GameManager game = Fight("GameT17");
        Wait(2.1f);
        // By 2.1 s exactly one word is falling.
        GameObject falling = Engine.Roots().Single(go => go.CompareTag("Word"));
        float height = falling.transform.position.y;
        Engine.Step();
        // The word is already below y 1.3 and drops further on each step.
        Assert.True(falling.transform.position.y < height && height < 1.3f);

        // Catching word 0, the first of four, reveals BossWord1 and fills a quarter of the fever
        // bar.
        Drop(0);
        Assert.True(Shown("BossWord1"));
        Assert.Equal(0.25f, Get<Image>("FeverBar").fillAmount);

        // Catching word 2 out of order plays the wrong sound and shows WrongPick fully opaque. It
        // also hides the revealed word and empties the bar, so the phrase starts over from word 0.
        Drop(2);
        Assert.Contains("[sound] wrong", Output);
        Assert.Equal(1f, Get<Image>("WrongPick").color.a, 1);
        Assert.False(Shown("BossWord1"));
        Assert.Equal(0f, Get<Image>("FeverBar").fillAmount);
        Drop(0);
        Assert.True(Shown("BossWord1"));
    }

    [Fact]
    public void MostWordsDroppedAreTheOneNeededNext()
    {
        GameManager game = Fight("GameT17");
        Wait(0.1f);
        Drop(0);
        // After word 0 is caught, between 620 and 780 of 1000 picks are word 1, the next one
        // needed, yet words 0 and 3 still appear.
        int[] picks = Enumerable.Range(0, 1000).Select(i => game.CustomRandom()).ToArray();
        Assert.InRange(picks.Count(pick => pick == 1), 620, 780);
        Assert.Contains(0, picks);
        Assert.Contains(3, picks);
    }

    [Fact]
    public void WholePhraseSlowsTimeThenFeverShootsThenCoolsDown()
    {
        GameManager game = Fight("GameT17");
        Wait(0.1f);
        for (int word = 0; word < 4; word++)
            Drop(word);
        // Catching the fourth word slows time to a quarter and plays the fever sound.
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Contains("[sound] fever", Output);

        Wait(3.7f);
        // 3.7 s later the fever runs at normal speed, with every word cleared and the word UI
        // hidden.
        Assert.True(game.IsOnFever);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Word"));
        Assert.False(Shown("WordsManager") || Shown("BossWord1"));
        Click("TapArea");
        Engine.Step();
        // One click during the fever fires exactly one bullet.
        Assert.Equal(1, Bullets);

        Wait(5f);
        // 5 s later the fever is over: clicks fire nothing, and the bar is partly drained. The
        // words return only once the bar is hidden, within 4 s.
        Assert.False(game.IsOnFever);
        Click("TapArea");
        Engine.Step();
        Assert.Equal(0, Bullets);
        Assert.False(Shown("WordsManager"));
        Assert.InRange(Get<Image>("FeverBar").fillAmount, 0.01f, 0.99f);
        Wait(4f);
        Assert.False(Shown("FeverBar"));
        Assert.True(Shown("WordsManager"));
    }

    [Fact]
    public void NoWordFallsBetweenTheLastCatchAndTheFever()
    {
        Fight("GameT17");
        Wait(1.5f);
        for (int word = 0; word < 4; word++)
            Drop(word);
        Wait(3.7f);
        Assert.True(GameManager.Instance.IsOnFever);
        // No error may be logged between the last catch and the start of the fever.
        Assert.DoesNotContain("Error", Output);
    }

    [Fact]
    public void BulletsHurtTheBossAndZeroHpWinsTheStory()
    {
        PlayerPrefs.SetInt("highestStageID", 1);
        Start();
        Load("GameT17");
        GameManager game = GameManager.Instance;
        Find<StatePatternEnemyAI>().enabled = false;
        Wait(0.1f);
        for (int word = 0; word < 4; word++)
            Drop(word);
        Wait(3.7f);
        Click("TapArea");
        // Steps until the boss hit sound appears, capped at 60 steps.
        for (int i = 0; i < 60 && !Output.Contains("[sound] bosshit"); i++)
            Engine.Step();
        // One bullet costs 4 of 336 HP, so the bar fills 1 - 4/336, about 0.988. The boss is
        // tinted, with green under 0.5, until it returns to 1 within 1 s.
        Assert.Equal("332/336", TextOf("BossHP"));
        Assert.True(Get<SpriteRenderer>("Boss").color.g < 0.5f);
        Assert.Equal(1f - 4f / 336f, Get<Image>("BossHPBar").fillAmount, 3);
        Wait(1f);
        Assert.Equal(1f, Get<SpriteRenderer>("Boss").color.g);

        for (int hit = 0; hit < 84; hit++)
            game.TakeDamage();
        // After these calls HP reads 0/336, never below 0.
        Assert.Equal("0/336", TextOf("BossHP"));
        Assert.Equal(0f, Get<Image>("BossHPBar").fillAmount, 3);
        // Further damage at 0 HP, spread over frames, must still produce a single win: one win
        // sound, saved progress and a silenced music source.
        game.TakeDamage();
        Engine.Step();
        game.TakeDamage();
        Wait(0.2f);
        Assert.Equal(0f, MusicManager.Instance.Source.volume);
        Assert.True(Shown("WinDialog"));
        Assert.Contains("[sound] win", Output);
        // Winning GameT17 with highestStageID 1 raises the unlocked stage to 2 and sets IsCleared.
        Assert.Equal(2, StageData.Instance.HighestUnlockedStageID);
        Assert.True(StageData.Instance.IsCleared);
        Assert.Equal(1, Played("win"));
    }

    [Fact]
    public void WinningAnEarlierOrTheLastStageUnlocksNothing()
    {
        PlayerPrefs.SetInt("highestStageID", 2);
        Start();
        Load("GameT17");
        GameManager.Instance.Win();
        Assert.True(Shown("WinDialog"));
        Assert.Equal(2, StageData.Instance.HighestUnlockedStageID);
        // With highestStageID 2, winning GameT17 unlocks nothing and leaves IsCleared false. The
        // same holds for highestStageID 3 on GameT19, whose win offers the Ending button.
        Assert.False(StageData.Instance.IsCleared);

        PlayerPrefs.SetInt("highestStageID", 3);
        Load("GameT19");
        Wait(0.1f);
        GameManager.Instance.Win();
        Assert.Equal(3, StageData.Instance.HighestUnlockedStageID);
        Assert.False(StageData.Instance.IsCleared);
        Click("Ending");
        Engine.Step();
        Assert.Equal("Ending", Scene);
    }

    [Fact]
    public void AWonFightCannotBeLostNorALostOneWon()
    {
        PlayerPrefs.SetInt("highestStageID", 1);
        Start();
        Load("GameT17");
        GameManager.Instance.Win();
        // The first of Win and Lose decides the fight, and a later call changes nothing.
        GameManager.Instance.Lose();
        Assert.False(Shown("LoseDialog"));
        Assert.True(StageData.Instance.IsCleared);

        Load("GameT17");
        GameManager.Instance.Lose();
        GameManager.Instance.Win();
        Assert.False(Shown("WinDialog"));
        Assert.Equal(2, StageData.Instance.HighestUnlockedStageID);
    }

    [Fact]
    public void HitsTakeOneHeartPerBlinkAndTheLastHitLoses()
    {
        Start();
        Load("GameT17");
        Find<StatePatternEnemyAI>().enabled = false;
        GameObject shot = new GameObject("Shot");
        // A trigger tagged BossProjectile left at the player's position hits the player each time
        // a hit can land.
        shot.tag = "BossProjectile";
        shot.AddComponent<Collider2D>().isTrigger = true;
        shot.transform.position = Get("Player").transform.position;

        Wait(0.1f);
        // The first hit removes Heart3 within 0.1 s and the player blinks. The shot stays put, so
        // a new hit lands whenever the blink ends: Heart2 goes between 2.9 and 3.3 s, and Heart1
        // is gone by 6.4 s.
        Assert.False(Shown("Heart3"));
        Assert.Contains("[sound] uhh", Output);
        Wait(0.4f);
        Assert.True(Get<SpriteRenderer>("Player").color.a < 0.9f);
        Wait(2.4f);
        Assert.True(Shown("Heart2"));
        Wait(0.4f);
        Assert.False(Shown("Heart2"));
        Wait(3.1f);
        Assert.False(Shown("Heart1"));
        Assert.False(Shown("LoseDialog"));
        Wait(3.6f);
        // The lose dialog appears between 6.4 and 10 s, and the lose sound plays once.
        Assert.True(Shown("LoseDialog"));
        Assert.Equal(1, Played("lose"));
        Click("Retry");
        Engine.Step();
        // Retry goes through the Loading scene back to GameT17.
        Assert.Equal("Loading", Scene);
        WaitFor("GameT17", 3f);
    }
}
