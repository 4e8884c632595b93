/*
 * Loads the Tweens scene and samples positions, rotation and scale of CubeA, CubeB and Target at
 * set times, checking the basic back-and-forth moves and a four-loop yoyo sequence.
 */
using UnityEngine;
using Xunit;

public class TweenTests : Play
{
    [Fact]
    public void BasicsMoveBackAndForthAndSequenceRunsFourYoyoLoops()
    {
        Start();
        Load("Tweens");
        Transform cubeA = Get("CubeA").transform, cubeB = Get("CubeB").transform, target = Get("Target").transform;

        Wait(1f);
        // The third argument sets how many decimal places are compared. CubeA moves at 2 units per
        // second here: -4 at 1 s, -3 at 1.5 s and -2 at 2 s.
        Assert.Equal(-4f, cubeA.position.x, 1);
        Assert.Equal(2f, cubeA.position.y, 1);
        Assert.Equal(0f, cubeB.position.x, 1);
        Assert.Equal(2f, target.position.y, 1);
        Assert.Equal(135f, target.eulerAngles.y, 0);
        Assert.Equal(2f, target.position.x, 1);

        Wait(0.5f);
        Assert.Equal(-3f, cubeA.position.x, 1);
        Wait(0.5f);
        Assert.Equal(0.2f, target.localScale.y, 1);
        Assert.Equal(4f, target.position.x, 1);
        Assert.Equal(-2f, cubeA.position.x, 1);

        Wait(1f);
        Assert.Equal(1f, target.localScale.y, 1);
        // By about 8.1 s the sequence has ended, with Target back at (0, -2, 0) and exactly full
        // scale.
        Wait(5.1f);
        Assert.Equal(new Vector3(0, -2, 0), target.position);
        Assert.Equal(1f, target.localScale.y);
    }
}
