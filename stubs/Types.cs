// Stand-in for Unity's value types, input, screen, sound, UI text and scene loading, not the real
// ones: only the members that src/ calls. Sounds and scene loads are printed, one line each.
using System;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        // Equal when closer than Unity's tolerance.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at a sixtieth of a second, where Unity measures each frame.
        /// </summary>
        public static readonly float deltaTime = 1f / 60;
    }

    public enum KeyCode
    {
        Space
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.click;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        // The host may set it; by default the program's own folder.
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/');

        // The stand-in's own: set once the game asks to quit.
        public static bool quit;

        public static void Quit()
        {
            quit = true;
        }
    }

    // Public fields, handed on to System.Text.Json.
    public static class JsonUtility
    {
        /// <summary>
        /// IncludeFields adds public fields, but public properties are written too, unlike Unity's
        /// JsonUtility, which writes only serialized fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class Collider2D : Behaviour
    {
        public string tag
        {
            get { return gameObject.tag; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class AudioClip
    {
        public string name;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the object's name, not a clip's: this AudioSource has no clip, and nothing plays.
        /// </summary>
        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Opens on the next frame.
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("scene: " + sceneName);
            Engine.nextScene = sceneName;
        }
    }
}
