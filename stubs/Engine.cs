// Stand-in for the Unity engine (not the engine itself): the frame loop, time, input, saved
// preferences, level loading and the screen. The host (example/) builds the scenes, sets the
// input for each frame and calls Engine.Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds scene n; the host sets it.</summary>
        public static Action<int> sceneBuilder;

        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly List<(float due, Action action)> timers = new List<(float, Action)>();
        static float fixedTime;
        static int? levelToLoad;

        internal static void Schedule(float seconds, Action action)
        {
            if (seconds <= 0f) endOfFrame.Add(action);
            else timers.Add((Time.time + seconds, action));
        }

        /// <summary>Destroys every object and builds scene n at once.</summary>
        public static void LoadNow(int level)
        {
            foreach (GameObject g in GameObject.all.ToList()) g.DestroyNow();
            endOfFrame.Clear();
            timers.Clear();
            Physics.Reset();
            fixedTime = 0f;
            levelToLoad = null;
            Application.loadedLevel = level;
            sceneBuilder(level);
        }

        internal static void RequestLoad(int level) => levelToLoad = level;

        /// <summary>Sends the message to each enabled behaviour of an active object, Start first where due.</summary>
        static void Run(string message)
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) { b.started = true; b.Send("Start"); }
                if (message != null) b.Send(message);
            }
        }

        /// <summary>One frame: Start where due, the fixed steps with physics, Update, timers, then
        /// the destroys and the level load of the frame.</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            Input.NextFrame();
            Run(null);
            fixedTime += seconds * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Run("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = seconds * Time.timeScale;
            Run("Update");
            Time.time += Time.deltaTime;
            foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
            foreach (Action action in endOfFrame.ToList()) action();
            endOfFrame.Clear();
            Input.key = null;
            if (levelToLoad is int level) LoadNow(level);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>Game time, which stands still while timeScale is 0.</summary>
        public static float time;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        /// <summary>Set by the host for each frame.</summary>
        public static bool mouseHeld;
        public static float horizontal;
        public static KeyCode? key;
        public static Vector3 acceleration { get; set; }

        static bool down, up, wasHeld;

        internal static void NextFrame()
        {
            down = mouseHeld && !wasHeld;
            up = !mouseHeld && wasHeld;
            wasHeld = mouseHeld;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0f;
    }

    /// <summary>Whole numbers by key, saved as key=value lines in the file that PLAYERPREFS names
    /// (playerprefs.txt in the current folder by default) and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, int> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>At the end of the frame every object is destroyed and the host builds level n.</summary>
        public static void LoadLevel(int index) => Engine.RequestLoad(index);

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
