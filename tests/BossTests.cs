/*
 * Drives the boss of the fight stages frame by frame through Engine.Step and checks four things:
 * its state machine, its pause while a fever runs, every AttackManager weapon routine, and the
 * ground slam. Most tests either step the engine in a bounded loop and record what changed, or
 * call the shared Attack helper. That helper turns the AI off and calls one weapon routine each
 * frame itself. It then checks that the routine cleared the attack and stopped near its end time,
 * and that it spawned the expected peak number of projectile clones. Sounds are read back as
 * "[sound] name" lines in Output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityBulletHell;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    /// <summary>
    /// Matches root objects by exact name, so the projectile names passed below carry the "(Clone)"
    /// suffix that Unity gives instantiated objects.
    /// </summary>
    private static int Count(string name) => Engine.Roots().Count(go => go.name == name);

    [Fact]
    public void BossSwitchesStatesAtLeastThreeSecondsApartAfterThreeSeconds()
    {
        Start();
        Load("GameT18");
        StatePatternEnemyAI ai = Find<StatePatternEnemyAI>();
        // The test starts from whatever state the AI holds after the load, so only later changes
        // are recorded.
        IEnemyState state = ai.toState;
        // Each move or attack entered, when, and whether it is a move straight after an attack,
        // which AttackState starts without a new pause.
        List<(float time, bool unpaused, int wayPoint)> entered = new List<(float, bool, int)>();
        bool fired = false;
        // The loop is bounded to 45 * 60 steps, so a boss stuck in one state ends the test instead
        // of hanging it.
        for (int frame = 0; frame < 45 * 60; frame++)
        {
            Engine.Step();
            // The |= keeps fired true once any boss bullet or eye laser clone has existed in any
            // frame, even if it has since been destroyed.
            fired |= Count("BossBullet(Clone)") > 0 || Count("EyeLaser(Clone)") > 0;
            if (ai.toState == state)
                continue;
            // This is read before state is overwritten. It marks a move entered straight from an
            // attack.
            bool unpaused = state == ai.attackState && ai.toState == ai.moveState;
            state = ai.toState;
            // Idle is neither a move nor an attack, so entering it is not recorded.
            if (state == ai.idleState)
                continue;
            float time = Time.timeSinceLevelLoad;
            // This extra step, not counted by the loop, lets the new state run once before
            // currentPointIndex is read. The time was taken before it.
            Engine.Step();
            entered.Add((time, unpaused, ai.currentPointIndex));
        }
        // Four entries give at least three gaps to check below.
        Assert.True(entered.Count >= 4);
        // The first move or attack comes only after globalDelay seconds from level load.
        Assert.True(entered[0].time > StatePatternEnemyAI.globalDelay);
        for (int i = 1; i < entered.Count; i++)
        {
            // A gap may be shorter than globalDelay only when its earlier entry was a move entered
            // straight from an attack. Two entries in a row never share a way point.
            Assert.True(entered[i - 1].unpaused || entered[i].time - entered[i - 1].time >= StatePatternEnemyAI.globalDelay);
            Assert.NotEqual(entered[i - 1].wayPoint, entered[i].wayPoint);
        }
        Assert.True(fired);
    }

    [Fact]
    public void BossIsOffDuringAFeverAndRunsAgainAfterIt()
    {
        GameManager game = Fight("GameT17");
        StatePatternEnemyAI ai = Find<StatePatternEnemyAI>();
        Wait(0.1f);
        // Dropping words 0 to 3 in order completes the phrase, and 3.7 s later the fever is
        // running.
        for (int word = 0; word < 4; word++)
            Drop(word);
        Wait(3.7f);
        Assert.True(game.IsOnFever);
        Assert.False(ai.enabled);
        // The fever is over by now, so a position sampled here must change within the next 10 s if
        // the AI runs again.
        Wait(5f);
        Vector3 after = ai.transform.position;
        Wait(10f);
        Assert.NotEqual(after, ai.transform.position);
    }

    [Fact]
    public void EveryWeaponFiresThenEndsAfterItsDuration()
    {
        Start();
        ModeManager.Instance.ModeChoice = Mode.CHALLENGE;
        // Each call passes the scene, the routine, its duration in seconds, the projectile clone
        // name, and the exact peak of clones alive in one frame. W02 and W03 take an extra int,
        // passed as 0 and 2.
        Attack("GameT16", (ai, end) => AttackManager.Instance.AtkCodeW01(ai, end), 5, "EyeLaser(Clone)", 2);
        Attack("GameT16", (ai, end) => AttackManager.Instance.AtkCodeW02(ai, 0, end), 4, "BossBullet(Clone)", 6);
        Attack("GameT16", (ai, end) => AttackManager.Instance.AtkCodeW04(ai, end), 4, "BossBullet(Clone)", 7);
        Attack("GameT17", (ai, end) => AttackManager.Instance.AtkCodeW03(ai, 2, end), 4, "BossBullet(Clone)", 10);
        Attack("GameT17", (ai, end) => AttackManager.Instance.AtkCodeW05(ai, end), 4, "BossBullet(Clone)", 9);
        Attack("GameT18", (ai, end) => AttackManager.Instance.AtkCodeW06(ai, end), 4, "BossBullet(Clone)", 11);
        Attack("GameT18", (ai, end) => AttackManager.Instance.AtkCodeW07(ai, end), 4, "BossBullet(Clone)", 13);
        Attack("GameT19", (ai, end) => AttackManager.Instance.AtkCodeW08(ai, end), 4, "BossBullet(Clone)", 15);
        // The laser sound must be logged at least once across all eight attacks.
        Assert.Contains("[sound] laser", Output);
    }

    [Fact]
    public void GroundSlamChasesFallsShakesAndRises()
    {
        Start();
        ModeManager.Instance.ModeChoice = Mode.CHALLENGE;
        Load("GameT17");
        // The player is placed at x 1.5 so the point the slam chases is known.
        Get("Player").transform.position = new Vector3(1.5f, -3.5f, 0);
        // While the attack runs, lowest keeps the boss's minimum y and cameraMoved keeps the
        // largest horizontal camera offset.
        float lowest = float.MaxValue, cameraMoved = 0f;
        Attack("GameT17", (ai, end) =>
        {
            AttackManager.Instance.AtkCodeW09(ai, end);
            lowest = Math.Min(lowest, ai.transform.position.y);
            cameraMoved = Math.Max(cameraMoved, Math.Abs(Get("Main Camera").transform.position.x));
        }, 8, null, 0);
        Transform boss = Get("Boss").transform;
        // The boss ends above the player's x of 1.5, back at y 2.5.
        Assert.Equal(new Vector3(1.5f, 2.5f, 0), boss.position);
        // It fell to -2.8, checked to three decimal places.
        Assert.Equal(-2.8f, lowest, 3);
        Assert.Contains("[sound] gempa", Output);
        // The camera shook by a small amount, between 0.001 and 0.1, and is back at x 0 afterward.
        Assert.InRange(cameraMoved, 0.001f, 0.1f);
        Assert.Equal(0f, Get("Main Camera").transform.position.x);
        // The slam cost the player one heart: Heart3 is hidden while Heart2 still shows.
        Assert.False(Shown("Heart3"));
        Assert.True(Shown("Heart2"));
    }

    [Fact]
    public void GroundSlamRisesBackToTheHeightItFellFrom()
    {
        Fight("GameT17");
        // Starting from a height other than the default shows that the rise returns to 1.5, not to
        // a fixed height.
        Get("Boss").transform.position = new Vector3(0, 1.5f, 0);
        Attack("GameT17", (ai, end) => AttackManager.Instance.AtkCodeW09(ai, end), 8, null, 0);
        Assert.Equal(new Vector3(0, 1.5f, 0), Get("Boss").transform.position);
    }

    [Fact]
    public void UnknownWeaponLastsNoTime()
    {
        Fight("GameT17");
        // An id with no weapon lasts 0 seconds. W09, the ground slam, lasts 8, the same duration
        // the slam tests pass to Attack.
        Assert.Equal(0f, AttackManager.Instance.SearchDurationAttackByID(42));
        Assert.Equal(8f, AttackManager.Instance.SearchDurationAttackByID((int)Weapon.W09));
    }

    /// <summary>
    /// Runs one attack routine each frame as AttackState does, until its routine has cleared the
    /// attack and its end time has passed; counts the most clones of the projectile at once.
    /// </summary>
    private void Attack(string scene, Action<StatePatternEnemyAI, float> attack, float duration, string projectile, int most)
    {
        // The scene is reloaded only when another one is active, so consecutive attacks in one
        // scene share a load.
        if (Scene != scene)
            Load(scene);
        StatePatternEnemyAI ai = Find<StatePatternEnemyAI>();
        // Disabling the AI leaves the routine called below as the only thing driving the attack.
        ai.enabled = false;
        Wait(4.1f);
        // The routine clears this flag once its attack is finished.
        ai.isTimeToAttack = true;
        // end is an absolute Time.time. For example, at time 4.1 with a duration of 4 it is 8.1.
        float end = Time.time + duration;
        int seen = 0;
        // The loop runs while the flag is still set or end has not passed, capped at 20 * 60
        // steps. The routine is called before each step.
        for (int frame = 0; frame < 20 * 60 && (ai.isTimeToAttack || Time.time <= end); frame++)
        {
            attack(ai, end);
            Engine.Step();
            if (projectile != null)
                seen = Math.Max(seen, Count(projectile));
        }
        Assert.False(ai.isTimeToAttack);
        // The loop must stop no later than 2 s after end. Because it only leaves early when the
        // step cap is hit, a negative difference also fails.
        Assert.InRange(Time.time - end, 0f, 2f);
        // The peak must match exactly, so too few clones and too many both fail.
        Assert.Equal(most, seen);
    }
}
