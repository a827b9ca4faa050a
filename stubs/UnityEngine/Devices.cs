// Stand-in for the Unity engine, not the engine: the speaker and the Android bridge are devices, so the
// audio source only keeps its state and plays nothing, and a Java call that returns nothing is printed.
using System;
using System.Linq;

namespace UnityEngine
{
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

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// A Java object, known by the path that reached it.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string path;

        public AndroidJavaObject(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// A string field reads as its own name; any other field is the object it names.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string))
            {
                return (T) (object) fieldName;
            }

            return (T) (object) new AndroidJavaObject(path + "." + fieldName);
        }

        public T Call<T>(string methodName, params object[] arguments)
        {
            return (T) (object) new AndroidJavaObject(Describe(methodName, arguments));
        }

        public void Call(string methodName, params object[] arguments)
        {
            Console.WriteLine(Describe(methodName, arguments));
        }

        public void Dispose()
        {
        }

        private string Describe(string methodName, object[] arguments)
        {
            return path + "." + methodName + "(" + string.Join(", ", arguments.Select(argument => argument.ToString())) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
