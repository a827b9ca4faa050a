// Stand-in for the Unity engine, not the engine: frames, time, input, scenes and the application,
// with only the members that the game's scripts call, and the few that the start sets or runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's frame loop, run by the start.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Calls Start once on each behaviour made before this frame, in the order they were made, then
        /// Update on each of them; at the end of the frame destroys what was destroyed and loads the scene
        /// that was asked for.
        /// </summary>
        public static void RunFrame()
        {
            var behaviours = GameObject.Live.SelectMany(gameObject => gameObject.Components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.Started))
            {
                behaviour.Started = true;
                Call(behaviour, "Start");
            }

            foreach (var behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }

            GameObject.Live.RemoveAll(gameObject => gameObject.Destroyed);
            if (SceneManagement.SceneManager.Requested != null)
            {
                GameObject.Live.RemoveAll(gameObject => !gameObject.KeptOnLoad);
                var build = SceneManagement.SceneManager.Scenes[SceneManagement.SceneManager.Requested];
                SceneManagement.SceneManager.Requested = null;
                build();
            }

            Input.ButtonPressed = false;
            Input.KeyPressed = KeyCode.None;
        }

        private static void Call(MonoBehaviour behaviour, string methodName)
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(behaviour, null);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>
    /// The touch screen as the mouse, and the keys; the start sets them, and a press lasts one frame.
    /// </summary>
    public static class Input
    {
        public static bool ButtonHeld;
        public static bool ButtonPressed;
        public static KeyCode KeyPressed;

        /// <summary>
        /// In screen pixels, from the bottom left corner.
        /// </summary>
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && ButtonHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && ButtonPressed;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyPressed;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool QuitRequested;

        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// What builds each scene, by name; the start registers them.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static string Requested;

        /// <summary>
        /// At the end of the frame, destroys every object not kept by DontDestroyOnLoad and builds the scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Requested = sceneName;
        }
    }
}
