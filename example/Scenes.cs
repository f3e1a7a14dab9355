// The scenes, built in code in place of Unity's scene files: only the objects and field values that
// the scripts read. Art is left out (objects with no picture); sounds are named clips.
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public static class Scenes
{
    /// <summary>
    /// A builder runs only when Engine.Frame opens its scene, on the frame after a LoadScene, and
    /// each time into a fresh world.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Title", Title);
        Engine.AddScene("StageSelect", StageSelect);
        Engine.AddScene("Zukan", Zukan);
        for (int n = 1; n <= 5; n++)
        {
            // A copy per pass: without it the lambdas would share the loop variable and all build
            // Stage(6), the value it ends on.
            int number = n;
            Engine.AddScene("Stage" + n, () => Stage(number));
        }
    }

    /// <summary>
    /// Every object joins the engine's list in its constructor. One made inactive, or placed under
    /// an inactive parent, stays out of GameObject.Find and gets no Start or Update until something
    /// activates it.
    /// </summary>
    static GameObject Make(string name, bool active = true, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        o.transform.position = new Vector3(x, y, 0);
        o.transform.parent = parent == null ? null : parent.transform;
        return o;
    }

    static T Add<T>(string name, bool active = true, GameObject parent = null, float x = 0, float y = 0) where T : Component, new()
    {
        return Make(name, active, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// The label's object stays active, so it can always be found; shown only sets whether the Text
    /// is enabled, which the tests read as null when it is off.
    /// </summary>
    static Text Label(string name, string text, bool shown = true, GameObject parent = null)
    {
        Text label = Add<Text>(name, true, parent);
        label.text = text;
        label.enabled = shown;
        return label;
    }

    static void Title()
    {
        TitleController title = Add<TitleController>("TitleController");
        title.Black = Make("Black", false);
    }

    static void StageSelect()
    {
        // The record labels all sit under the inactive KirokuCanvas, so none can be found until it
        // is switched on. Only the first stage's row starts enabled, and the later stage buttons
        // and the perfect button start hidden.
        DataController data = Add<DataController>("DataController");
        data.Gostage = Add<GoToStage>("GoToStage");
        data.KirokuCanvas = Make("KirokuCanvas", false);
        data.PerfectCanvus = Make("PerfectCanvus", false);
        data.ManualCanvus = Make("ManualCanvus", false);
        data.DataHyouji1 = Label("DataHyouji1", "", true, data.KirokuCanvas);
        data.DataHyouji2 = Label("DataHyouji2", "", false, data.KirokuCanvas);
        data.DataHyouji3 = Label("DataHyouji3", "", false, data.KirokuCanvas);
        data.DataHyouji4 = Label("DataHyouji4", "", false, data.KirokuCanvas);
        data.DataHyouji5 = Label("DataHyouji5", "", false, data.KirokuCanvas);
        data.DataFinalHyouji = Label("DataFinalHyouji", "Stage5", false, data.KirokuCanvas);
        data.Stage2Button = Make("Stage2Button", false);
        data.Stage3Button = Make("Stage3Button", false);
        data.Stage4Button = Make("Stage4Button", false);
        data.Stage5Button = Make("Stage5Button", false);
        data.PerfectButton = Make("PerfectButton", false);
        // The DataController's own AudioSource plays all three clips.
        data.audioS = data.gameObject.AddComponent<AudioSource>();
        data.sound1 = new AudioClip("open");
        data.sound2 = new AudioClip("close");
        data.sound3 = new AudioClip("perfect");
    }

    static void Zukan()
    {
        ZukanController zukan = Add<ZukanController>("ZukanController");
        zukan.audioS = zukan.gameObject.AddComponent<AudioSource>();
        zukan.sound1 = new AudioClip("open");
        zukan.sound2 = new AudioClip("close");
        zukan.sound3 = new AudioClip("special");
        // Thirty-six entries in a grid of six columns and six rows, 3 apart across and 1.5 apart
        // down: entry 7 sits at (-4.5, 2) and entry 35 at (7.5, -4).
        for (int i = 0; i < 36; i++)
        {
            // Each detail view is a ZukanChou under its own hidden canvas. The list entries start
            // inactive, and each carries a Button child.
            zukan.ChouCanvas[i] = Make("ChouCanvas" + i, false);
            Add<ZukanChou>("ZukanChou" + i, true, zukan.ChouCanvas[i]).gameObject.AddComponent<SkeletonAnimation>();

            ZukanIchiranChou chou = Add<ZukanIchiranChou>("Chou" + i, false, null, -7.5f + 3 * (i % 6), 3.5f - 1.5f * (i / 6));
            chou.gameObject.AddComponent<SkeletonAnimation>();
            chou.Button = Make("Button" + i, true, chou.gameObject);
            zukan.Chou[i] = chou.gameObject;
        }
        Add<ZukanMermaid>("ZukanMermaid").gameObject.AddComponent<SkeletonAnimation>();
        Add<AudioSource>("ChouSE");
        Add<AudioSource>("MermaidSE");
    }

    // One layout for all five stages: four pairs, two waves that come at scores 2 and 3.
    static void Stage(int number)
    {
        ChouChouGenerator generator = Add<ChouChouGenerator>("ChouChouGenerator");
        generator.gameObject.AddComponent<AudioSource>();
        generator.StageNumber = number;
        generator.GameTime = 45;
        generator.PerfectScore = 4;
        // Both arrays have one entry per wave in ChouGroup below.
        generator.GenerateBool = new bool[] { true, true };
        generator.GenerateNumber = new int[] { 2, 3 };
        // The time and score labels start enabled but empty; the other five stay hidden until the
        // end of play.
        generator.Timetext = Label("Timetext", "");
        generator.ScoreText = Label("ScoreText", "");
        generator.FinalScoreText = Label("FinalScoreText", "", false);
        generator.TimeUpText = Label("TimeUpText", "Time up", false);
        generator.PerfectText = Label("PerfectText", "Perfect", false);
        generator.lastText = Label("lastText", "Last", false);
        generator.ModoruText = Label("ModoruText", "Click to return", false);

        MermaidController mermaid = Add<MermaidController>("Mermaid", true, null, -6, -3);
        mermaid.gameObject.AddComponent<SkeletonAnimation>();
        mermaid.gameObject.AddComponent<AudioSource>();
        // With ToujyouKyori 5, the tests find the mermaid first at y -8, which is 5 below its
        // place here, and at -3 once it has risen.
        mermaid.ToujyouKyori = 5;
        mermaid.Sound1 = new AudioClip("whistle");
        generator.mercon = mermaid;

        ClickController cursor = Add<ClickController>("Cursor");
        cursor.gameObject.AddComponent<BoxCollider2D>();
        // A 0.1 by 0.1 box: the engine's overlap test has it touch a unit-scaled butterfly only
        // when the centres are less than 0.55 apart on each axis.
        cursor.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        // The view spans 17.78 by 10 world units, the same 16:9 ratio as the 1280 by 720 screen,
        // and Program.Mouse maps the origin to the screen's centre.
        cursor.UnityWidthX = 17.78f;
        cursor.UnityWidthY = 10;
        cursor.genecon = generator;
        // The click effect is a separate object with the Click tag and its own 0.1 box; after a
        // click on empty water the tests cannot find it.
        cursor.ClickObject = Make("ClickEffect");
        cursor.ClickObject.tag = "Click";
        cursor.ClickObject.AddComponent<BoxCollider2D>();
        cursor.ClickObject.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        cursor.ClickSoundAudio = Add<AudioSource>("ClickSE");
        cursor.SeikaiSoundAudio = Add<AudioSource>("SeikaiSE");
        cursor.MissSoundAudio = Add<AudioSource>("MissSE");
        mermaid.CliCon = cursor;

        // All butterfly groups start hidden. In the tests, the first group appears about 7.5
        // seconds in, and each ChouGroup appears when its wave is called.
        generator.FirstGroup = Make("FirstGroup", false);
        // Each pair sits on opposite corners: Chou1 at (-4, 2) and (4, -2), Chou2 at (4, 2) and
        // (-4, -2).
        Chou(generator.FirstGroup, cursor, "Chou1a", -4, 2);
        Chou(generator.FirstGroup, cursor, "Chou1b", 4, -2);
        Chou(generator.FirstGroup, cursor, "Chou2a", 4, 2);
        Chou(generator.FirstGroup, cursor, "Chou2b", -4, -2);
        generator.ChouGroup = new GameObject[] { Make("ChouGroup0", false), Make("ChouGroup1", false) };
        Chou(generator.ChouGroup[0], cursor, "Chou3a", 0, 3);
        Chou(generator.ChouGroup[0], cursor, "Chou3b", 0, -3);
        Chou(generator.ChouGroup[1], cursor, "Chou4a", -2, 0);
        Chou(generator.ChouGroup[1], cursor, "Chou4b", 2, 0);
    }

    // A butterfly whose kind (its tag) is its name less the last letter.
    static void Chou(GameObject group, ClickController cursor, string name, float x, float y)
    {
        // Chou3a, for example, gets the tag Chou3, the kind it shares with Chou3b.
        ChouChouController chou = Add<ChouChouController>(name, true, group, x, y);
        chou.gameObject.tag = name.Substring(0, name.Length - 1);
        chou.gameObject.AddComponent<SkeletonAnimation>();
        // The collider makes the engine exchange trigger messages between this butterfly and the
        // cursor's box.
        chou.gameObject.AddComponent<BoxCollider2D>();
        chou.CliCon = cursor;
    }
}
