// The start: plays Unity's part for the game's scripts. It builds the scenes in code (Scenes.cs),
// loads Title, then runs frames and feeds the mouse and keys from commands, one a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public static class Program
{
    const string Help = "commands: wait S | mouse NAME | click | space | press NAME METHOD [N] | show";

    /// <summary>
    /// Reads one command a line until input ends or the game has called Application.Quit; nothing
    /// runs between lines, so game time moves only through commands that call Engine.Frame.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// Reset comes first so that a repeated Start, as each test makes, begins from an empty world;
    /// Register must follow it because Reset drops the scene builders. LoadScene only queues Title,
    /// and the Frame then builds it and runs its Start.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "wait" && words.Length == 2)
        {
            // Seconds become frames at 60 a second, rounded: wait 0.1 gives 6 frames and wait 3.5
            // gives 210; the loop stops early once the game quits.
            int frames = (int)Math.Round(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 60);
            for (int i = 0; i < frames && !Application.quit; i++)
            {
                Engine.Frame();
            }
        }
        else if (command == "mouse" && words.Length == 2)
        {
            Mouse(words[1]);
        }
        else if (command == "click")
        {
            // The click flag, like a pressed key, lasts for this one frame only, as Frame clears
            // both at its end.
            Engine.Click();
            Engine.Frame();
        }
        else if (command == "space")
        {
            Engine.Press(KeyCode.Space);
            Engine.Frame();
        }
        else if (command == "press" && (words.Length == 3 || words.Length == 4))
        {
            // Any fourth word is parsed as an int argument, so a word that is not a number throws
            // here.
            Press(words[1], words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray());
        }
        else if (command == "show")
        {
            Show();
        }
        else
        {
            Console.WriteLine(Help);
        }
    }

    // Puts the pointer over the object: the inverse of ClickController's screen-to-world mapping.
    static void Mouse(string name)
    {
        GameObject target = GameObject.Find(name);
        // Only a scene that holds a ClickController, such as a stage, has a cursor to aim with.
        ClickController cursor = Engine.Objects.Select(o => o.GetComponent<ClickController>()).FirstOrDefault(c => c != null);
        if (target == null || cursor == null)
        {
            Console.WriteLine("nothing to point at: " + name);
            return;
        }
        // Example: Chou1a at (-4, 2), with widths 17.78 and 10, gives (-4 / 17.78 + 0.5) * 1280,
        // about 352, and (2 / 10 + 0.5) * 720 = 504. The frame that follows lets the game read the
        // new position.
        Vector3 at = target.transform.position;
        Input.mousePosition = new Vector3((at.x / cursor.UnityWidthX + 0.5f) * Screen.width, (at.y / cursor.UnityWidthY + 0.5f) * Screen.height, 0);
        Engine.Frame();
    }

    // A UI button: the public method of the script on the named object.
    static void Press(string name, string methodName, object[] arguments)
    {
        GameObject target = GameObject.Find(name);
        // The first script on the object takes the call, and only its public methods are found. No
        // frame runs here, so the effect shows after the next command that runs one.
        MonoBehaviour script = target == null ? null : target.GetComponent<MonoBehaviour>();
        MethodInfo method = script == null ? null : script.GetType().GetMethod(methodName);
        if (method == null || method.GetParameters().Length != arguments.Length)
        {
            Console.WriteLine("no button " + methodName + " on " + name);
            return;
        }
        method.Invoke(script, arguments);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        // Lists the active objects with track 0's animation and any enabled text, the things the
        // tests read.
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string line = "  " + o.name + " " + o.transform.position;
            SkeletonAnimation skeleton = o.GetComponent<SkeletonAnimation>();
            Spine.TrackEntry entry = skeleton == null ? null : skeleton.AnimationState.GetCurrent(0);
            if (entry != null)
            {
                line += " [" + entry.Animation.Name + "]";
            }
            Text text = o.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                line += " \"" + text.text + "\"";
            }
            Console.WriteLine(line);
        }
    }
}
