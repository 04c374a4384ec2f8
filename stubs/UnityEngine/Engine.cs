// Stand-in for the Unity engine (UnityEngine): the Unity player's frame loop, time, input, saved preferences, scenes and plain physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The Unity player's part: boots a fresh engine with a builder per scene name and runs frames of fixed length.
    public static class Engine
    {
        public const float FrameLength = 0.02f;
        internal static double now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(GameObject target, double at)> doomed = new List<(GameObject, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<string, Action> scenes;
        internal static string scene, nextScene;
        public static bool QuitCalled { get; internal set; }

        public static void Boot(Dictionary<string, Action> builders, string firstScene, string prefsFile)
        {
            foreach (var o in objects.ToList()) Remove(o);
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            GooglePlayGames.PlayGamesPlatform.Reset();
            now = 0;
            Time.timeScale = 1;
            QuitCalled = Input.held = Input.up = false;
            PlayerPrefs.Load(prefsFile);
            scenes = builders;
            Load(firstScene);
        }

        static void Load(string name)
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(o);
            scene = name;
            nextScene = null;
            scenes[name]();
        }

        public static void Frame()
        {
            var due = routines.ToList();
            Time.deltaTime = FrameLength * Time.timeScale;
            now += Time.deltaTime;
            DG.Tweening.DOTween.Step();
            foreach (var b in Behaviours().Where(b => !b.started)) if (Live(b)) { b.started = true; b.Send("Start"); }
            Physics();
            foreach (var b in Behaviours().Where(b => b.started)) if (Live(b)) b.Send("Update");
            foreach (var c in due) c.Step();
            foreach (var d in doomed.Where(d => now >= d.at - 1e-4).ToList())
            {
                doomed.Remove(d);
                Remove(d.target);
            }
            Input.up = false;
            Input.keys.Clear();
            if (nextScene != null) Load(nextScene);
        }

        public static void Hold(bool down)
        {
            Input.up = Input.held && !down;
            Input.held = down;
        }

        public static void Press(KeyCode key) => Input.keys.Add(key);

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // Awake once, when the object is first active in the hierarchy.
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Send("Awake");
            }
            foreach (var child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.SetParent(null, false);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
        }

        // Colliders are boxes of their object's world scale; triggers get Enter, Stay and Exit, others Enter.
        static void Physics()
        {
            // Only velocity moves a body here, with no gravity, unlike Unity, where a
            // non-kinematic Rigidbody falls under gravity by default.
            foreach (var r in Object.FindObjectsOfType<Rigidbody>())
                if (!r.isKinematic) r.transform.position += r.velocity * Time.deltaTime;
            var colliders = Object.FindObjectsOfType<Collider>();
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Overlap(colliders[i], colliders[j])) overlapping.Add((colliders[i], colliders[j]));
            // Messages go to any overlapping pair here, even with no Rigidbody on either object;
            // Unity sends trigger and collision messages only when at least one of the two has a
            // Rigidbody.
            foreach (var (a, b) in overlapping)
            {
                bool entered = !touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    if (entered) SendBoth(a, b, "OnTriggerEnter");
                    SendBoth(a, b, "OnTriggerStay");
                }
                else if (entered) SendBoth(a, b, "OnCollisionEnter");
            }
            foreach (var (a, b) in touching.Where(p => !overlapping.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
                SendBoth(a, b, "OnTriggerExit");
            touching = overlapping;
        }

        static bool Overlap(Collider a, Collider b)
        {
            // A SphereCollider is a box here and rotation is ignored; Unity uses a sphere and
            // turns colliders with their object.
            Vector3 d = a.transform.position - b.transform.position, s = a.transform.lossyScale + b.transform.lossyScale;
            return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
        }

        static void SendBoth(Collider a, Collider b, string message)
        {
            Send(a, b, message);
            Send(b, a, message);
        }

        static void Send(Collider to, Collider other, string message)
        {
            object arg = message == "OnCollisionEnter" ? new Collision { gameObject = other.gameObject } : other;
            foreach (var s in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!s.destroyed) s.Send(message, arg);
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool held, up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>
        /// The button number is ignored here; Unity reports 0, 1 and 2 as separate mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    // Kept in a file, one key=value a line, so the next run sees them.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> values;

        internal static void Load(string file)
        {
            path = file;
            values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt writes the file here; Unity writes PlayerPrefs to disk on
            // PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        /// <summary>
        /// max is never returned here; Unity's float Range includes both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.QuitCalled = true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("Handheld.Vibrate");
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
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}
