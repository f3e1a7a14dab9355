/*
 * These xUnit tests check the collection scene: which Chou entries it shows for given clear
 * counts, and that only one detail canvas can be open at a time. They also step the butterfly and
 * mermaid through their tap animations and follow a listed butterfly's entry motion. Each test
 * reaches the scene through OpenZukan, then checks what is shown, which animation is playing and
 * how often a sound line was logged.
 */
using UnityEngine;
using Xunit;

public class ZukanTests : GameTest
{
    /// <summary>
    /// The waits let each scene load finish before the next press.
    /// </summary>
    static void OpenZukan()
    {
        Do("press TitleController GoToSelect", "wait 0.1", "press GoToStage ZukanGo", "wait 0.1");
    }

    [Fact]
    public void CollectionFollowsClearCountsAndOpensOneCanvasAtATime()
    {
        // With Stage1 at 1, some entries stay hidden; raising it to 3 later reveals Chou0 and
        // Chou7.
        Save(new DataController.PlayerData { ClearCountStage1 = 1, ClearCountStage2 = 3, ClearCountStage3 = 3, ClearCountStage4 = 3, ClearCountStage5 = 3 });
        OpenZukan();
        Assert.True(Shown("Chou3") && Shown("Chou8") && Shown("Chou14") && Shown("Chou35"));
        Assert.False(Shown("Chou4") || Shown("Chou0"));

        // The second Canvas_On is ignored while canvas 5 is still open.
        Do("press ZukanController Canvas_On 5", "press ZukanController Canvas_On 6");
        Assert.True(Shown("ChouCanvas5"));
        Assert.False(Shown("ChouCanvas6"));
        Do("press ZukanController Canvas_Off 5", "press ZukanController Canvas_On 0");
        Assert.True(Shown("ChouCanvas0"));
        // Only canvas 0 plays the special sound, so across the whole test it is logged once.
        Assert.Equal(1, Count("sound: special"));

        DataController.MyData.ClearCountStage1 = 3;
        Save(DataController.MyData);
        // The entries are set on scene entry, so the test leaves and re-enters Zukan to see the
        // new count.
        Do("press ZukanController Canvas_Off 0", "press ZukanController Modoru", "wait 0.1");
        Assert.Equal("StageSelect", Engine.sceneName);
        Do("press GoToStage ZukanGo", "wait 0.1");
        Assert.True(Shown("Chou0") && Shown("Chou7"));
    }

    [Fact]
    public void ButterflyTapsThroughItsAnimationsAndSkipsLockedOnes()
    {
        OpenZukan();
        // Each tap moves to the next animation and plays ChouSE, so four taps give four sounds.
        Do("press ZukanController Canvas_On 1", "wait 0.1", "press ZukanChou1 Animchange", "press ZukanChou1 Animchange");
        Assert.Equal("pitipiti", Anim("ZukanChou1"));
        Do("press ZukanChou1 Animchange");
        Assert.Equal("kaiten", Anim("ZukanChou1"));
        Do("press ZukanChou1 Animchange");
        Assert.Equal("hannou", Anim("ZukanChou1"));
        Assert.Equal(4, Count("sound: ChouSE"));

        // With Stage3 now nonzero, five more taps land on dance2.
        DataController.MyData.ClearCountStage3 = 1;
        Do("press ZukanChou1 Animchange", "press ZukanChou1 Animchange", "press ZukanChou1 Animchange", "press ZukanChou1 Animchange", "press ZukanChou1 Animchange");
        Assert.Equal("dance2", Anim("ZukanChou1"));
    }

    [Fact]
    public void MermaidTapsThroughThirteenAnimations()
    {
        OpenZukan();
        // The first tap gives aisatu, and thirteen taps in all end on dance1, with one MermaidSE
        // sound per tap.
        Do("press ZukanMermaid AnimChange");
        Assert.Equal("aisatu", Anim("ZukanMermaid"));
        for (int i = 0; i < 12; i++)
        {
            Do("press ZukanMermaid AnimChange");
        }
        Assert.Equal("dance1", Anim("ZukanMermaid"));
        Assert.Equal(13, Count("sound: MermaidSE"));
    }

    [Fact]
    public void ListButterflySwimsInThenDancesAndShowsItsButton()
    {
        Save(new DataController.PlayerData { ClearCountStage1 = 1 });
        OpenZukan();
        // The butterfly starts to the right of x 12, swimming in with swimfast2.
        Assert.True(Get<Transform>("Chou1").position.x > 12);
        Assert.Equal("swimfast2", Anim("Chou1"));
        Do("wait 2.3");
        Assert.False(Shown("Button1"));
        Do("wait 0.2");
        Assert.Equal("dance1", Anim("Chou1"));
        // By 2.5 seconds it has reached x -4.5 within two decimals, switched to dance1 and shown
        // its button, which was still hidden at 2.3.
        Assert.Equal(-4.5, Get<Transform>("Chou1").position.x, 2);
        Assert.True(Shown("Button1"));
    }
}
