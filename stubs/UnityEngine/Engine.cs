// Stand-in for the Unity engine, not the engine: frames, time, input, scenes and the application, with
// the few members that the start sets or runs.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// The frame loop, run by the start.
/// </summary>
public static class Engine
{
    /// <summary>
    /// Calls Awake on each behaviour made before this frame, then Start once on each, in the order
    /// they were made, then Update on each; at the end destroys what was destroyed and loads the
    /// scene asked for.
    /// </summary>
    public static void RunFrame()
    {
        var behaviours = GameObject.Live.SelectMany(gameObject => gameObject.Components.OfType<MonoBehaviour>()).ToList();
        var fresh = behaviours.Where(behaviour => !behaviour.Started).ToList();
        foreach (var behaviour in fresh)
        {
            Call(behaviour, "Awake");
        }

        foreach (var behaviour in fresh)
        {
            behaviour.Started = true;
            Call(behaviour, "Start");
        }

        foreach (var behaviour in behaviours)
        {
            Call(behaviour, "Update");
        }

        GameObject.Live.RemoveAll(gameObject => gameObject.Destroyed);
        var sceneName = SceneManagement.SceneManager.Requested;
        if (sceneName != null)
        {
            GameObject.Live.RemoveAll(gameObject => !gameObject.KeptOnLoad);
            SceneManagement.SceneManager.Requested = null;
            SceneManagement.SceneManager.Scenes[sceneName]();
        }

        Input.ButtonPressed = false;
        Input.KeyPressed = KeyCode.None;
    }

    private static void Call(MonoBehaviour behaviour, string methodName) =>
        behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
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
/// The touch screen as the mouse, mousePosition in screen pixels from the bottom left; the start
/// sets them, and a press lasts one frame.
/// </summary>
public static class Input
{
    public static bool ButtonHeld;
    public static bool ButtonPressed;
    public static KeyCode KeyPressed;
    public static Vector3 mousePosition;

    public static bool GetMouseButton(int button) => button == 0 && ButtonHeld;

    public static bool GetMouseButtonDown(int button) => button == 0 && ButtonPressed;

    public static bool GetKeyDown(KeyCode key) => key == KeyPressed;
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

    public static void Quit() => QuitRequested = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
