using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    // J13
    [Fact]
    public void WholePhraseSlowsTimeThenFeverShootsThenCoolsDown()
    {
        GameManager game = Fight("GameT17");
        Wait(0.1f);
        Drop(0);
        Drop(1);
        Drop(2);
        Drop(3);
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Contains("[sound] fever", Output);

        Wait(3.7f);
        Assert.True(game.IsOnFever);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Word"));
        Assert.False(Shown("WordsManager"));
        Click("TapArea");
        Engine.Step();
        Assert.Contains(Engine.Roots(), go => go.name == "Bullet(Clone)");

        Wait(5f);
        Assert.False(game.IsOnFever);
        Assert.True(Shown("WordsManager"));
        float draining = Get<Image>("FeverBar").fillAmount;
        Assert.InRange(draining, 0.01f, 0.99f);
        Wait(4f);
        Assert.False(Shown("FeverBar"));
    }
}
