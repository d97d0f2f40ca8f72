// Stand-in for the Unity player: the loaded scene, its frame loop, and the static services the scripts call
// (Time, Screen, Random, Debug, Application, Input, GUI). The host (example/) builds each scene and drives the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The GameObjects of the loaded scene; a prefab the host takes out of this list runs only as an Instantiate copy.
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static Action<string> build;
        /// <summary>
        /// Time.time advances by this fixed step each frame, unlike Unity, where frame times vary.
        /// </summary>
        public const float step = 0.125f;
        public static bool quit;
        internal static string nextScene;

        // Labels drawn by GUI.Button in the last OnGUI pass, and the presses queued for the next one.
        public static readonly List<string> buttons = new List<string>();
        internal static readonly List<string> presses = new List<string>();

        // Ends the scene (OnDestroy on its started scripts) and has the host build the named one; static state carries over, as in Unity.
        public static void Load(string name)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started)) Send(behaviour, "OnDestroy");
            objects.Clear();
            Physics.Reset();
            scene = name;
            build(name);
        }

        public static void Press(string label) { presses.Add(label); }

        // One frame: Start once, then Update, on every active MonoBehaviour; triggers; OnGUI; then a pending scene load.
        public static void Frame()
        {
            Time.time += step;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started)) Send(behaviour, "Update");
            Physics.Triggers();
            buttons.Clear();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started)) Send(behaviour, "OnGUI");
            presses.Clear();
            Input.Release();
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        // Calls a script's message by name; an exception is logged and the loop goes on, as in Unity.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => typeof(Collider)).ToArray(), null);
            if (method == null || behaviour.gameObject == null) return;
            try { method.Invoke(behaviour, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + " in " + behaviour.GetType().Name + "." + message + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
        }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    // print and Debug.Log write to standard error, so that standard output stays the screen.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.nextScene = name; }

        public static void Quit() { Engine.quit = true; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Mouse and touch state that the host sets for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        private static bool mouseDown;

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        /// <summary>
        /// True only in the frame after Click, unlike Unity, which stays true while the button is
        /// held.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
        /// <summary>
        /// Always false here, unlike Unity, which is true in the frame the button is released.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return false; }

        // The host presses the left mouse button at a screen point for the next frame.
        public static void Click(Vector3 position)
        {
            mousePosition = position;
            mouseDown = true;
        }

        internal static void Release()
        {
            mouseDown = false;
            touches = new Touch[0];
        }
    }

    public static class GUI
    {
        public static GUISkin skin;

        // Records the label for the host, and is true once for a press that the host queued for that label.
        public static bool Button(Rect position, string text)
        {
            Engine.buttons.Add(text);
            return Engine.presses.Remove(text);
        }
    }

    public class UnityException : Exception { }

    public class MissingReferenceException : Exception { }
}
