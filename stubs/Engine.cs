// Stand-in for the Unity engine's own part: the frame loop, coroutines, scene loading, and the static
// services the game's scripts call (Time, Application, PlayerPrefs, Debug, Resources, Input).
// The host program gives it the scene builders and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        // The host's builders, one for each scene index, as the engine would load a scene.
        public static Action[] Scenes = new Action[0];

        public static readonly List<GameObject> objects = new List<GameObject>();

        // Game time in seconds, scaled by Time.timeScale.
        public static double time;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int pendingLevel = -1;

        class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double resumeAt;
            public bool stopped;
        }

        public static void LoadLevel(int index)
        {
            objects.Clear();
            coroutines.Clear();
            pendingLevel = -1;
            Application.loadedLevel = index;
            Scenes[index]();
        }

        public static void Frame()
        {
            // deltaTime here is always 0.02 s times timeScale, unlike Unity, where the frame time
            // varies with the real frame rate.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeInHierarchy))
                Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (!c.stopped && time >= c.resumeAt - 1e-6)
                    Step(c);
            }
            if (pendingLevel >= 0)
                LoadLevel(pendingLevel);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                Frame();
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            Guard(() => m?.Invoke(b, null));
        }

        // An exception from a script is printed and the frame goes on, as the engine logs it.
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("[exception] " + (e is TargetInvocationException ? e.InnerException : e).Message); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner))
                c.stopped = true;
            coroutines.RemoveAll(c => c.owner == owner);
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more || c.stopped)
                coroutines.Remove(c);
            else
                c.resumeAt = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static void RequestLevel(int index) => pendingLevel = index;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static int loadedLevel;

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) => Engine.RequestLevel(index);

        /// <summary>
        /// Only prints the address, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory for the process; Unity also stores floats and
        /// strings and saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        // The device's tilt, set by the host.
        public static Vector3 acceleration;
    }

    public static class Resources
    {
        // Finds Resources/name.* beside the program.
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
        }
    }
}
