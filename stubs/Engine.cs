// Stand-in for the Unity engine, not the real one: its objects, components and the frame loop,
// in the order that Frame lists. Nothing is drawn; Engine is the stand-in's own host surface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        // An inactive parent keeps its children inactive.
        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Active objects only, as in Unity.
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: moving a parent leaves its children where they are, unlike
        /// Unity, where children move with their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Transform parent;

        /// <summary>
        /// This adds straight to the world position and ignores rotation, while Unity's Translate
        /// with three floats moves along the object's own axes.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the body at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine coroutine = new Engine.Routine { owner = this, body = routine };
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
        }

        // Found by name, private methods too.
        public void Invoke(string methodName, float time)
        {
            MethodInfo method = Engine.Method(GetType(), methodName);
            if (method == null)
            {
                throw new MissingMethodException(GetType().Name, methodName);
            }
            Engine.invokes.Add(new Engine.Call { owner = this, method = method, due = Engine.now + time });
        }

        public static void Destroy(GameObject obj)
        {
            Engine.destroying.Add(obj);
        }
    }

    /// <summary>
    /// The stand-in's own: what a host needs to register scenes, feed input and run frames.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double since;

            public bool Step()
            {
                since = now;
                return body.MoveNext();
            }

            public bool Due()
            {
                WaitForSeconds wait = body.Current as WaitForSeconds;
                // Anything but WaitForSeconds, such as null or WaitForEndOfFrame, counts as due at
                // once, so a yield made in Start or Update resumes later in the same frame; on
                // null, Unity waits for the next frame.
                return wait == null || now - since >= wait.seconds - 1e-6;
            }
        }

        internal class Call
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool click;
        internal static string nextScene;
        internal static double now;

        public static string sceneName;

        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        public static void AddScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        public static void Click()
        {
            click = true;
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        // Back to an empty world at time 0, as a new program would start.
        public static void Reset()
        {
            Clear();
            scenes.Clear();
            keys.Clear();
            click = false;
            nextScene = sceneName = null;
            now = 0;
            Input.mousePosition = new Vector3(0, 0, 0);
            Screen.width = 1280;
            Screen.height = 720;
            Application.quit = false;
        }

        static void Clear()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroying.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Sends only Start, Update and the trigger messages; Awake, OnEnable, FixedUpdate and
        /// LateUpdate are never called, unlike Unity.
        /// </summary>
        public static void Frame()
        {
            // 1. A scene asked for during the last frame replaces this one.
            if (nextScene != null)
            {
                Clear();
                sceneName = nextScene;
                nextScene = null;
                if (!scenes.ContainsKey(sceneName))
                {
                    throw new InvalidOperationException("Scene '" + sceneName + "' has no builder");
                }
                scenes[sceneName]();
            }

            // 2. Time.
            now += Time.deltaTime;

            // 3. Start, once, before the first Update.
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }

            // 4. 2D triggers.
            Triggers();

            // 5. Update.
            foreach (MonoBehaviour b in Live())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update", null);
                }
            }

            // 6. Invoke calls that are due, then coroutines.
            foreach (Call call in invokes.Where(c => c.due <= now + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.gameObject.destroyed)
                {
                    Run(call.method, call.owner, null);
                }
            }
            foreach (Routine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.Due() && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }

            // 7. Destroy, and this frame's input is cleared.
            foreach (GameObject o in destroying)
            {
                foreach (GameObject d in objects.Where(x => x == o || IsChildOf(x, o)).ToList())
                {
                    d.destroyed = true;
                    objects.Remove(d);
                }
            }
            destroying.Clear();
            click = false;
            keys.Clear();
        }

        static bool IsChildOf(GameObject child, GameObject parent)
        {
            for (Transform t = child.transform.parent; t != null; t = t.parent)
            {
                if (t.gameObject == parent)
                {
                    return true;
                }
            }
            return false;
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Any two enabled BoxCollider2D on active objects exchange trigger messages here, while
        /// Unity also needs a Rigidbody2D and a collider set as a trigger.
        /// </summary>
        static void Triggers()
        {
            List<Collider2D> colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touchingNow = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Overlap(colliders[i].gameObject.transform, colliders[j].gameObject.transform))
                    {
                        touchingNow.Add((colliders[i], colliders[j]));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = touchingNow;
            // Partings first, so that a pointer moved from one box to another ends on the new one.
            foreach ((Collider2D a, Collider2D b) in before)
            {
                if (!touchingNow.Contains((a, b)) && !a.gameObject.destroyed && !b.gameObject.destroyed)
                {
                    SendPair(a, b, "OnTriggerExit2D");
                }
            }
            foreach ((Collider2D a, Collider2D b) in touchingNow)
            {
                SendPair(a, b, before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
        }

        // A unit box at the position, scaled by |localScale|.
        static bool Overlap(Transform a, Transform b)
        {
            return Math.Abs(a.position.x - b.position.x) * 2 < Math.Abs(a.localScale.x) + Math.Abs(b.localScale.x)
                && Math.Abs(a.position.y - b.position.y) * 2 < Math.Abs(a.localScale.y) + Math.Abs(b.localScale.y);
        }

        static void SendPair(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(m, message, b);
            }
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(m, message, a);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        static void Send(MonoBehaviour target, string message, object argument)
        {
            MethodInfo method = Method(target.GetType(), message);
            if (method != null)
            {
                Run(method, target, method.GetParameters().Length == 0 ? null : new object[] { argument });
            }
        }

        /// <summary>
        /// An exception from a script ends the frame and reaches the host, whereas Unity logs it
        /// and goes on with the frame.
        /// </summary>
        static void Run(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
