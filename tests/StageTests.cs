/*
 * Plays a stage as a player would, through Program's commands, and checks the opening, matching,
 * misses, waves, the end of play and the save file it writes. Every wait counts frames at 60 a
 * second, so each assertion rests on the game's timing since the stage opened. Begin leads from
 * the title through the stage select into a stage, and Pick points at a butterfly and clicks it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    static void Begin(string button = "Stage1Go")
    {
        // Each wait 0.1 gives the queued scene the frames it needs to open before the next press
        // looks for its objects.
        Do("press TitleController GoToSelect", "wait 0.1", "press GoToStage " + button, "wait 0.1");
    }

    static void Pick(params string[] names)
    {
        foreach (string name in names)
        {
            // Moving the pointer runs a frame, so the game reads the new position before the
            // click; 0.6 seconds then pass before the next pick.
            Do("mouse " + name, "click", "wait 0.6");
        }
    }

    [Fact]
    public void OpeningRaisesTheMermaidThenTheFirstGroupThenTheTimer()
    {
        Begin();
        // The last argument rounds both values to two decimals before comparing.
        Assert.Equal(-8, Get<Transform>("Mermaid").position.y, 2);
        Do("wait 3.5");
        Assert.Equal(-3, Get<Transform>("Mermaid").position.y, 2);
        Assert.Equal("aisatu", Anim("Mermaid"));
        Do("wait 3.8");
        // At 7.3 seconds in, the first group is still hidden; 0.2 seconds later it swims in.
        Assert.False(Shown("FirstGroup"));

        Do("wait 0.2");
        Assert.Equal("swimfast2", Anim("Chou1a"));
        // A pick made while the timer still reads 45.00 leaves the butterfly unselected.
        Pick("Chou1a");
        Assert.False(Get<ChouChouController>("Chou1a").Selected);
        Assert.Equal("TimeLimit   45.00", Text("Timetext"));

        Do("wait 2");
        Assert.Equal("dance1", Anim("Chou1a"));
        Assert.Equal(-4, Get<Transform>("Chou1a").position.x, 2);
        Assert.StartsWith("TimeLimit   44.", Text("Timetext"));
    }

    [Fact]
    public void MatchingTwoOfAKindScoresAndRemovesBoth()
    {
        Begin();
        Do("wait 10.2");
        Pick("Chou1a", "Chou1b");
        Assert.Equal("Score   1", Text("ScoreText"));
        Assert.Equal(1, Count("sound: SeikaiSE"));
        Assert.Equal("kaiten", Anim("Chou1a"));
        Assert.Equal("kaiten", Anim("Chou1b"));

        Do("wait 7.2");
        Assert.False(Shown("Chou1a") || Shown("Chou1b"));
        Assert.Equal("dance1", Anim("Chou2a"));
    }

    [Fact]
    public void AMissReactsLocksClicksThenFreesThePair()
    {
        Begin();
        // A click at the origin, where there is no butterfly, leaves no click effect to find.
        Do("wait 10.2", "mouse ChouChouGenerator", "click");
        Assert.False(Shown("ClickEffect"));
        Assert.Equal(1, Get<ClickController>("Cursor").selectstate);

        Pick("Chou1a", "Chou2a");
        Assert.Equal(1, Count("sound: MissSE"));
        Assert.Equal("Score   0", Text("ScoreText"));
        // After a wrong pair, Chou1b also plays miss, though it was not picked, and picks are
        // refused until 2 seconds have passed.
        Assert.Equal("miss", Anim("Chou1b"));
        Assert.Equal("miss", Anim("Mermaid"));
        Pick("Chou1b");
        Assert.False(Get<ChouChouController>("Chou1b").Selected);

        Do("wait 2");
        Assert.Equal("dance1", Anim("Chou1a"));
        Pick("Chou1a");
        Assert.True(Get<ChouChouController>("Chou1a").Selected);
    }

    [Fact]
    public void WavesComeAtTheirScoresAndTheLastIsAnnounced()
    {
        Begin();
        Do("wait 10.2");
        Pick("Chou1a", "Chou1b", "Chou2a", "Chou2b");
        // Two matches make score 2. Seven seconds on, the mermaid calls wave 0, but the wave shows
        // only 0.2 seconds later.
        Do("wait 7");
        Assert.False(Shown("ChouGroup0"));
        Assert.Equal("yobibue", Anim("Mermaid"));
        Assert.Equal(2, Count("sound: whistle"));
        Do("wait 0.2");
        Assert.True(Shown("ChouGroup0"));
        Assert.False(Shown("ChouGroup1"));

        Do("wait 2.6");
        Pick("Chou3a", "Chou3b");
        // Score 3 brings wave 1 with the Last label, which is gone 3 seconds later.
        Do("wait 10.2");
        Assert.True(Shown("ChouGroup1"));
        Assert.Equal("Last", Text("lastText"));
        Do("wait 3");
        Assert.Null(Text("lastText"));
    }

    [Fact]
    public void TimeUpSavesOnePlayAndAClickReturnsToTheRecords()
    {
        Save(new DataController.PlayerData { ClearCountStage1 = 1, ClearCountStage2 = 1 });
        Begin("Stage3Go");
        Do("wait 10.2");
        Pick("Chou1a", "Chou1b");
        // The final score is hidden at time up and shows after a click and 3.5 seconds more.
        Do("wait 44");
        Assert.Equal("Time up", Text("TimeUpText"));
        Assert.Null(Text("FinalScoreText"));
        Do("click", "wait 3.5");
        Assert.Equal("Stage3", Engine.sceneName);
        Assert.Equal("Score   1 / 4", Text("FinalScoreText"));
        Assert.NotNull(Text("ModoruText"));
        // A play that ends on time up still counts in the save.
        Assert.Contains("\"ClearCountStage3\":1,", File.ReadAllText(Folder + "/savedata"));

        Do("click", "wait 0.1", "press DataController KirokuCanvasOn");
        Assert.Equal("StageSelect", Engine.sceneName);
        // The records row for stage 3 shows one play and no perfect, and the stage 4 button now
        // shows.
        Assert.Equal("Stage3  プレイ 1回    パーフェクト 0回", Text("DataHyouji3"));
        Assert.True(Shown("Stage4Button"));
    }

    [Fact]
    public void APerfectSavesAPlayAndAPerfectAndTheMermaidCelebrates()
    {
        Begin("Stage2Go");
        Do("wait 10.2");
        Pick("Chou1a", "Chou1b", "Chou2a", "Chou2b");
        Do("wait 9.7");
        Pick("Chou3a", "Chou3b");
        Do("wait 9.7");
        Pick("Chou4a", "Chou4b");
        Do("wait 5.8");
        Assert.Equal("Perfect", Text("PerfectText"));
        Assert.Equal("Score   4 / 4", Text("FinalScoreText"));
        // The generator's own AudioSource plays once, printed under its object's name.
        Assert.Equal(1, Count("sound: ChouChouGenerator"));
        Assert.Contains("\"ClearCountStage2\":1,", File.ReadAllText(Folder + "/savedata"));
        Assert.Contains("\"ClearCountStage2Perfect\":1,", File.ReadAllText(Folder + "/savedata"));
        Assert.Null(Text("TimeUpText"));

        // Two clicks follow a perfect: after the first the mermaid plays Clear, and the second
        // returns to the stage select.
        Do("click", "wait 3.4");
        Assert.Equal("Clear", Anim("Mermaid"));
        Do("click", "wait 0.1");
        Assert.Equal("StageSelect", Engine.sceneName);
        Assert.True(Shown("Stage3Button"));
    }

    [Fact]
    public void SpaceLeavesMidGameWithoutSaving()
    {
        Begin();
        // Space two seconds in goes back to the select before any save is written.
        Do("wait 2", "space", "wait 0.1");
        Assert.Equal("StageSelect", Engine.sceneName);
        Assert.False(File.Exists(Folder + "/savedata"));
    }
}
