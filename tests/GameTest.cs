using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example as a player would, with its own save folder, and reads the game's objects.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly TextWriter Stdout = Console.Out;

    protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Application.dataPath = Folder;
        DataController.MyData = new DataController.PlayerData();
        TitleController.firstbool = true;
        Console.SetOut(Output);
        Program.Start();
    }

    public void Dispose()
    {
        Console.SetOut(Stdout);
        Directory.Delete(Folder, true);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line);
        }
    }

    // Writes the save file through the game's own save.
    protected static void Save(DataController.PlayerData data)
    {
        DataController.MyData = data;
        DataController.DataSave();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        Text text = Get<Text>(name);
        return text.enabled ? text.text : null;
    }

    protected static string Anim(string name)
    {
        Spine.TrackEntry entry = Get<SkeletonAnimation>(name).AnimationState.GetCurrent(0);
        return entry == null ? null : entry.Animation.Name;
    }

    protected int Count(string line)
    {
        return Output.ToString().Split('\n').Count(l => l == line);
    }
}
