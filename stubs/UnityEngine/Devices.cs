// Stand-in for the Unity engine, not the engine: the speaker and the Android bridge are devices, so the
// audio source only keeps its state and plays nothing, and a Java call that returns nothing is printed.
using System;

namespace UnityEngine;

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1;
    public float pitch = 1;
    public float panStereo;

    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

/// <summary>
/// A Java object, known by the path that reached it; a string field reads as its own name.
/// </summary>
public class AndroidJavaObject(string path) : IDisposable
{
    public T GetStatic<T>(string fieldName) =>
        (T) (typeof(T) == typeof(string) ? fieldName : (object) new AndroidJavaObject(path + "." + fieldName));

    public T Call<T>(string methodName, params object[] arguments) =>
        (T) (object) new AndroidJavaObject(Describe(methodName, arguments));

    public void Call(string methodName, params object[] arguments) => Console.WriteLine(Describe(methodName, arguments));

    public void Dispose()
    {
    }

    private string Describe(string methodName, object[] arguments) =>
        path + "." + methodName + "(" + string.Join(", ", arguments) + ")";
}

public class AndroidJavaClass(string className) : AndroidJavaObject(className)
{
}
