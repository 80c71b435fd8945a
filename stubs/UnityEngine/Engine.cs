// Stand-in for Unity's player loop and services (Unity is not rebuilt). Engine is the host's side:
// the example and the tests call it to play frames as Unity would, to press keys and to draw gizmos.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float fixedStep = 0.02f;
        static readonly List<KeyValuePair<double, IEnumerator>> waiting = new List<KeyValuePair<double, IEnumerator>>();

        // A fresh, empty scene at time 0.
        public static void Reset()
        {
            GameObject.all.Clear();
            waiting.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.deltaTime = fixedStep;
            Application.Reset();
            PlayerPrefs.DeleteAll();
            Input.keys.Clear();
            Gizmos.spheres.Clear();
        }

        // One frame of one fixed step.
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = fixedStep * Time.timeScale;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started && Live(s)))
            {
                script.started = true;
                Call(script, "Start");
            }
            Call("FixedUpdate");
            Call("Update");
            var due = waiting.Where(w => w.Key <= Time.now + 1e-6).ToList();
            waiting.RemoveAll(due.Contains);
            foreach (var routine in due)
                Resume(routine.Value);
            Call("LateUpdate");
            foreach (Rigidbody body in GameObject.all.Where(g => g.active).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                body.Step(Time.deltaTime);
            Time.now += Time.deltaTime;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        // Marks a key as pressed down in the next frame.
        public static void PressKey(string name) => Input.keys[name] = Time.frameCount + 1;

        // The editor's gizmo pass: what it draws replaces what was drawn before.
        public static void DrawGizmos()
        {
            Gizmos.spheres.Clear();
            Call("OnDrawGizmos");
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add(new KeyValuePair<double, IEnumerator>(Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }

        static List<MonoBehaviour> Scripts() => GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        // Only the enabled scripts of active objects are called; a script may turn itself or another off.
        static bool Live(MonoBehaviour script) => script.gameObject.active && script.enabled;

        static void Call(string methodName)
        {
            foreach (MonoBehaviour script in Scripts().Where(Live))
                Call(script, methodName);
        }

        // Unity finds these methods by name on the script's own class.
        static void Call(MonoBehaviour script, string methodName) =>
            script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(script, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; } = Engine.fixedStep;
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; } = "";
        // How many times a level was loaded, so that a reload of the same level can be seen.
        public static int loadCount { get; private set; }
        public static event Action quitting;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            loadCount++;
        }

        public static void Quit() => quitting?.Invoke();

        internal static void Reset()
        {
            loadedLevelName = "";
            loadCount = 0;
            quitting = null;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The maximum is left out.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Input
    {
        // Each key with the frame in which it is down.
        internal static readonly Dictionary<string, int> keys = new Dictionary<string, int>();

        public static bool GetKeyDown(string name) => keys.TryGetValue(name, out int frame) && frame == Time.frameCount;
    }

    public static class Gizmos
    {
        public static readonly List<KeyValuePair<Vector3, float>> spheres = new List<KeyValuePair<Vector3, float>>();

        public static void DrawSphere(Vector3 center, float radius) => spheres.Add(new KeyValuePair<Vector3, float>(center, radius));
    }
}
