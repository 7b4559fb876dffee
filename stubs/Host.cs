// The host's side of the Unity stand-in: the build's scene list, the player's input, the phone's
// network and apps, and the frame loop. The engine does this in Unity; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string methodName, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static AsyncOperation loading;
        internal static float time;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        public static IEnumerable<GameObject> Objects => objects;
        public static IEnumerable<MonoBehaviour> Scripts => objects.SelectMany(o => o.components).OfType<MonoBehaviour>();
        public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;
        public static List<string> InstalledPackages => AndroidJavaObject.installed;
        public static bool Quit => Application.quit;
        public static NetworkReachability Reachability { set => Application.internetReachability = value; }

        public static void AddScene(int sceneBuildIndex, Action build) => scenes[sceneBuildIndex] = build;
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        // Drops the scene that is loaded, with its invokes and coroutines, and builds the one asked for.
        public static void LoadScene(int sceneBuildIndex)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            loading = null;
            scenes[sceneBuildIndex]();
            Console.WriteLine("scene " + sceneBuildIndex + " loaded");
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            if (loading != null)
            {
                var operation = loading;
                // Here progress climbs 0.3 a frame up to 0.9 and the scene loads the frame after,
                // unlike Unity, where progress follows the real load.
                if (operation.progress < 0.9f) operation.progress = Math.Min(operation.progress + 0.3f, 0.9f);
                else
                {
                    LoadScene(operation.sceneBuildIndex);
                    operation.isDone = true;
                }
            }
            var live = Scripts.Where(s => s.gameObject.activeInHierarchy).ToList();
            foreach (var script in live.Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (var script in live.Where(s => Runs(s) && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in live.Where(s => Runs(s) && s.started)) Call(script, "Update");
            foreach (var script in live.Where(s => Runs(s) && s.started)) Call(script, "LateUpdate");
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                Call(due.script, due.methodName);
            }
            // Coroutines resume here after LateUpdate and after due invokes, unlike Unity, which
            // resumes yield-null coroutines after Update and before LateUpdate.
            foreach (var routine in coroutines.ToList())
            {
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
        }

        static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour script, string methodName) =>
            script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
    }
}
