// Stand-in for the Unity engine, not the engine: loading scenes, which the start registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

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
    public static void LoadScene(string sceneName) => Requested = sceneName;
}
