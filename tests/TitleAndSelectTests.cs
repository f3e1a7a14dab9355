/*
 * These xUnit tests drive the title and stage-select scenes through the harness's text commands:
 * "press" runs a method on an object and "wait" advances time. After each run they check the scene
 * name, which objects are shown, label text and how often a log line appears. They cover capped
 * and missing save data, the window size and fade on the title screen, and scene moves that must
 * happen only once. They also cover which stage buttons unlock on the select screen and open
 * panels holding back the stage buttons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleAndSelectTests : GameTest
{
    [Fact]
    public void SaveDataComesBackCappedAndZeroWithoutAFile()
    {
        DataController data = new GameObject("Data").AddComponent<DataController>();
        data.DataLoad();
        Save(new DataController.PlayerData { ClearCountStage2 = 3, ClearCountStage5Perfect = 150 });
        // Clearing the in-memory record means the values asserted next can only come from the file
        // on disk.
        DataController.MyData = new DataController.PlayerData();

        data.DataLoad();
        Assert.Equal(3, DataController.MyData.ClearCountStage2);
        // The saved 150 comes back as 99, so loading caps each count at 99.
        Assert.Equal(99, DataController.MyData.ClearCountStage5Perfect);

        // With the file gone, the next load gives zeros rather than keeping the values loaded
        // before.
        File.Delete(Folder + "/savedata");
        data.DataLoad();
        Assert.Equal(0, DataController.MyData.ClearCountStage2);
        Assert.Equal(0, DataController.MyData.ClearCountStage5Perfect);
    }

    [Fact]
    public void TitleSizesTheWindowStartsOnceAndQuits()
    {
        Do("press TitleController GamenSize2");
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
        Assert.True(Shown("Black"));
        // The black overlay is still up at 0.25 seconds and gone by 0.35, so the fade ends between
        // those two times.
        Do("wait 0.25");
        Assert.True(Shown("Black"));
        Do("wait 0.1");
        Assert.False(Shown("Black"));

        // Two presses arrive before the load, yet only one StageSelect scene line is logged, so
        // the second press is ignored.
        Do("press TitleController GoToSelect", "press TitleController GoToSelect", "wait 0.1");
        Assert.Equal("StageSelect", Engine.sceneName);
        Assert.Equal(1, Count("scene: StageSelect"));

        // Feeding a script through standard input runs the whole program once; GameEnd must set
        // the quit flag without the run printing a Title scene line.
        Console.SetIn(new StringReader("press TitleController GameEnd\nshow\n"));
        Program.Main();
        Assert.True(Application.quit);
        Assert.DoesNotContain("scene Title", Output.ToString());
    }

    [Fact]
    public void StageSelectMovesOnOnlyOnce()
    {
        // TitleGo comes after ZukanGo has already started a move, so the scene ends as Zukan and
        // no second Title line is logged.
        Do("press TitleController GoToSelect", "wait 0.1", "press GoToStage ZukanGo", "press GoToStage TitleGo", "wait 0.1");
        Assert.Equal("Zukan", Engine.sceneName);
        Assert.Equal(1, Count("scene: Title"));

        Do("press ZukanController Modoru", "wait 0.1", "press GoToStage Stage4Go", "wait 0.1");
        Assert.Equal("Stage4", Engine.sceneName);
        Assert.Equal(4, Get<ChouChouGenerator>("ChouChouGenerator").StageNumber);
    }

    [Fact]
    public void SelectShowsRecordsAndUnlocksByTheStageBefore()
    {
        // Stage1 is saved as 120 but is shown as 99, as the cap on load gives.
        Save(new DataController.PlayerData { ClearCountStage1 = 120, ClearCountStage2 = 1, ClearCountStage3 = 2,
            ClearCountStage1Perfect = 1, ClearCountStage2Perfect = 1, ClearCountStage3Perfect = 1, ClearCountStage4Perfect = 1 });
        Do("press TitleController GoToSelect", "wait 0.1", "press DataController KirokuCanvasOn");
        Assert.Equal("Stage1  プレイ 99回    パーフェクト 1回", Text("DataHyouji1"));
        Assert.Equal("Stage3  プレイ 2回    パーフェクト 1回", Text("DataHyouji3"));
        Assert.Null(Text("DataHyouji5"));
        // Stage2 and Stage4 show because Stage1 and Stage3 have clears, while Stage5 stays hidden
        // with a Stage4 count of zero.
        Assert.True(Shown("Stage2Button") && Shown("Stage4Button"));
        Assert.False(Shown("Stage5Button") || Shown("PerfectButton"));

        DataController.MyData.ClearCountStage4 = DataController.MyData.ClearCountStage5Perfect = 1;
        Save(DataController.MyData);
        // The buttons are only set up when the scene is entered, so the test leaves for the title
        // and comes back.
        Do("press DataController KirokuCanvasOff", "press GoToStage TitleGo", "wait 0.1", "press TitleController GoToSelect", "wait 0.1");
        Assert.True(Shown("Stage5Button") && Shown("PerfectButton"));
    }

    [Fact]
    public void PanelsOpenCloseAndHoldTheStageButtons()
    {
        // While KirokuCanvas is open, Stage1Go leaves the scene unchanged.
        Do("press TitleController GoToSelect", "wait 0.1", "press DataController KirokuCanvasOn", "press GoToStage Stage1Go", "wait 0.1");
        Assert.Equal("StageSelect", Engine.sceneName);
        Assert.True(Shown("KirokuCanvas"));
        Assert.Equal(1, Count("sound: open"));

        // KirokuCanvasOff does nothing while PerfectCanvus is open above it.
        Do("press DataController PerfectCanvusOn", "press DataController KirokuCanvasOff");
        Assert.True(Shown("KirokuCanvas") && Shown("PerfectCanvus"));
        Assert.Equal(1, Count("sound: perfect"));
        // Each panel closes in turn, and each close plays the close sound once.
        Do("press DataController PerfectCanvusOff", "press DataController KirokuCanvasOff");
        Assert.False(Shown("KirokuCanvas") || Shown("PerfectCanvus"));
        Assert.Equal(2, Count("sound: close"));

        Do("press DataController ManualCanvusOn", "press GoToStage Stage1Go", "wait 0.1");
        Assert.True(Shown("ManualCanvus"));
        Do("press DataController ManualCanvusOff", "press GoToStage Stage1Go", "wait 0.1");
        Assert.Equal("Stage1", Engine.sceneName);
    }
}
