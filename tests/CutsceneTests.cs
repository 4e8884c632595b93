/*
 * Checks the story cutscenes. Scene "1" types its dialogue letter by letter, names its speaker and
 * moves a character before loading GameT16. Scenes "2" to "4" each lead to their own stage.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests : Play
{
    [Fact]
    public void EachCutsceneTypesItsDialogueThenLoadsItsStage()
    {
        Start();
        Load("1");
        Assert.False(Shown("TandaSeru"));
        Vector3 start = Get("MbahSugeng").transform.position;
        UnityEngine.UI.Text dialog = Find<Stage1>().dialogText;
        // The test steps until the first letter appears, for at most 600 steps.
        for (int i = 0; i < 600 && dialog.text == string.Empty; i++)
            Engine.Step();
        Assert.Equal("L", dialog.text);
        Assert.Equal("Mbah Sugeng", TextOf("Owner"));
        Assert.NotEqual(start, Get("MbahSugeng").transform.position);
        Wait(0.1f);
        Assert.Equal("Line", dialog.text);
        WaitFor("GameT16", 90f);

        string[] stages = { "2", "3", "4" };
        foreach (string stage in stages)
        {
            Load(stage);
            // Scene "2" leads to GameT17, "3" to GameT18 and "4" to GameT19, since 6 + n - 1
            // follows "GameT1".
            WaitFor("GameT1" + (6 + int.Parse(stage) - 1), 150f);
        }
        Assert.Contains("[sound] boss-music", Output);
    }

    [Fact]
    public void ConversationShowsSpeakerNames()
    {
        Assert.Equal("Mbah Sugeng", new Conversation { owner = Owner.Mbah_Sugeng }.Owner);
        Assert.Equal("????", new Conversation { owner = Owner.Unknown }.Owner);
    }
}
