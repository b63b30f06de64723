// Stand-in for the Unity player loop and its static services (Time, Input, Application, PlayerPrefs,
// Resources): the host runs the game one frame at a time in simulated game time, never real time.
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
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // A fresh start of the game: an empty scene, no assets, the PlayerPrefs read back from their file.
        public static void Reset()
        {
            GameObject.all.Clear();
            behaviours.Clear();
            routines.Clear();
            touching.Clear();
            Resources.assets.Clear();
            Time.time = 0;
            Application.targetFrameRate = -1;
            PlayerPrefs.Load();
            PlayGameServices.signedIn = false;
            TwitterAndroid.loggedIn = false;
        }

        static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--) Frame();
        }

        // One frame; with a screen point, the player touches the screen there during it.
        public static void Frame(Vector3? tap = null)
        {
            Time.deltaTime = FrameTime;
            Input.touched = tap.HasValue;
            Input.mousePosition = tap ?? Input.mousePosition;
            foreach (var b in behaviours.ToArray())
                if (b.Live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Collide();
            foreach (var b in behaviours.ToArray())
                if (b.Live && b.started) Send(b, "Update");
            foreach (var r in routines.ToArray())
                if (r.at <= Time.time)
                {
                    routines.Remove(r);
                    if (r.owner) r.owner.StartCoroutine(r.routine);
                }
            Input.touched = false;
            Time.time += Time.deltaTime;
        }

        // Unity finds a message by its name; an error in one script is logged and the frame goes on.
        internal static void Send(MonoBehaviour target, string message)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { method?.Invoke(target, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        // Colliders that begin to overlap tell the scripts of both objects.
        static void Collide()
        {
            var live = GameObject.all.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var pair = (live[i], live[j]);
                    if (!live[i].Overlaps(live[j])) continue;
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    var message = live[i].isTrigger || live[j].isTrigger ? "OnTriggerEnter" : "OnCollisionEnter";
                    foreach (var c in new[] { live[i], live[j] })
                        foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(b, message);
                }
            touching = now;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Input
    {
        internal static bool touched;
        public static Vector3 mousePosition;

        public static bool GetButtonDown(string buttonName) => touched && buttonName == "Fire1";
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);

        // Unity writes the PlayerPrefs when the game quits.
        public static void Quit() => PlayerPrefs.Save();
    }

    // Whole numbers by key, kept in a file in the working directory by Save and read back at start.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FileName)) return;
            foreach (var line in File.ReadAllLines(FileName))
            {
                var parts = line.Split('=');
                values[parts[0]] = int.Parse(parts[1]);
            }
        }

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteAll() => values.Clear();

        public static void Save() => File.WriteAllLines(FileName, values.Select(v => v.Key + "=" + v.Value));
    }

    // The assets the host registers by path; a registered GameObject is a prefab, kept out of the scene.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            (asset as GameObject)?.Remove(false);
            assets[path] = asset;
        }

        public static Object Load(string path) => assets.GetValueOrDefault(path);

        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = Load(path);
            return asset is GameObject prefab && typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.GetComponent(systemTypeInstance) : asset;
        }
    }
}
