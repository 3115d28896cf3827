// A stand-in for the Unity engine: time, input, the frame loop with its plain circle physics, and
// scene loading. The host sets the input and calls Engine.Step for each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.clock;
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Set by the host: the cursor in screen pixels and whether the button is held.
        public static Vector3 mousePosition;
        public static bool mouseHeld;

        // Stand-in only: the host sets an axis such as "Horizontal" to a value from -1 to 1.
        public static void SetAxis(string axisName, float value)
        {
            // An axis that leaves 0 stands for a key pressed.
            keyPressed |= value != 0 && GetAxis(axisName) == 0;
            axes[axisName] = value;
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool anyKey => mouseHeld || axes.Values.Any(v => v != 0);

        // True in the frame a key or the mouse button is pressed.
        public static bool anyKeyDown { get; internal set; }

        internal static bool keyPressed;
    }

    // Stand-in only: the frame loop that the host drives.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject, double)> destroys = new List<(GameObject, double)>();
        static HashSet<(Collider2D, Collider2D, bool)> contacts = new HashSet<(Collider2D, Collider2D, bool)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double clock;
        internal static int frameCount;
        internal static bool inFrame;
        internal static string sceneToLoad;
        static bool mouseWasHeld;

        // One frame of dt seconds.
        public static void Step(float dt)
        {
            inFrame = true;
            frameCount++;
            Time.deltaTime = dt;
            clock += dt;
            Input.anyKeyDown = Input.keyPressed || (Input.mouseHeld && !mouseWasHeld);
            Input.keyPressed = false;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            List<MonoBehaviour> started = Behaviours().Where(b => b.started).ToList();
            started.ForEach(b => Send(b, "FixedUpdate"));
            Physics(dt);
            if (Input.mouseHeld != mouseWasHeld)
            {
                mouseWasHeld = Input.mouseHeld;
                // No ray test: every object with a collider hears the press and the release.
                foreach (GameObject o in Live().Where(o => o.GetComponent<Collider2D>() != null))
                {
                    SendAll(o, Input.mouseHeld ? "OnMouseDown" : "OnMouseUp", null);
                }
            }
            started.ForEach(b => Send(b, "Update"));
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner == null)
                {
                    coroutines.Remove(c);
                }
                else if (clock >= c.wake - 1e-6 && frameCount > c.frame)
                {
                    coroutines.Remove(c);
                    c.Advance();
                }
            }
            foreach ((GameObject o, double due) in destroys.ToList())
            {
                if (clock >= due - 1e-6)
                {
                    destroys.Remove((o, due));
                    DestroyNow(o);
                }
            }
            objects.RemoveAll(o => o.destroyed);
            inFrame = false;
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
            }
        }

        static List<GameObject> Live() => objects.Where(o => !o.isPrefab && !o.destroyed).ToList();

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Moves each body by its velocity, then sends the touches that begin and the collisions
        // that end. Two objects touch only where one of them has a Rigidbody2D, as in Unity.
        static void Physics(float dt)
        {
            foreach (Rigidbody2D body in Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position += body.velocity * dt;
            }
            List<Collider2D> colliders = Live().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var touching = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (moving && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        touching.Add((a, b, a.isTrigger || b.isTrigger));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b, bool trigger) in contacts.Where(c => !touching.Contains(c)))
            {
                if (!trigger)
                {
                    SendAll(a.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = b.gameObject });
                    SendAll(b.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            foreach ((Collider2D a, Collider2D b, bool trigger) in touching.Where(c => !contacts.Contains(c)))
            {
                if (trigger)
                {
                    SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            contacts = touching;
        }

        static void SendAll(GameObject o, string message, object argument)
        {
            foreach (Component c in o.components.ToList())
            {
                Send(c as MonoBehaviour, message, argument);
            }
        }

        // Calls the message by name, private ones too, unless the behaviour is gone.
        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (b == null)
            {
                return;
            }
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(b.GetType(), message)] = method;
            }
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static void DestroyNow(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            o.transform.children.ForEach(child => DestroyNow(child.gameObject));
        }

        // Destroys every object and builds the scene anew; a button held now is not pressed there.
        internal static void Load(string sceneName)
        {
            objects.ForEach(DestroyNow);
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            contacts.Clear();
            sceneToLoad = null;
            mouseWasHeld = Input.mouseHeld;
            SceneManagement.SceneManager.Build(sceneName);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active;

        // Stand-in only: the host registers the code that builds each scene.
        public static void AddScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        // Takes effect at the end of the frame, or at once between frames.
        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                throw new ArgumentException("No scene named " + sceneName);
            }
            Engine.sceneToLoad = sceneName;
            if (!Engine.inFrame)
            {
                Engine.Load(sceneName);
            }
        }

        internal static void Build(string sceneName)
        {
            active = sceneName;
            scenes[sceneName]();
        }
    }
}
