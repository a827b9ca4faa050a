// Stand-in for the Unity engine, not the engine: objects, components and their lifetime, with only
// the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static T Instantiate<T>(T original) where T : Component
        {
            var copy = new GameObject();
            copy.Components.Clear();
            foreach (var component in original.gameObject.Components)
            {
                copy.Attach((Component) component.MemberwiseClone());
            }

            return (T) copy.Components[original.gameObject.Components.IndexOf(original)];
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.Destroyed = true;
        }

        public static void DontDestroyOnLoad(GameObject gameObject)
        {
            gameObject.KeptOnLoad = true;
        }

        public static T FindObjectOfType<T>()
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.Live.SelectMany(gameObject => gameObject.Components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The objects of the scene, in the order they were made; an asset such as a prefab is not among them.
        /// </summary>
        internal static readonly List<GameObject> Live = new List<GameObject>();

        internal readonly List<Component> Components = new List<Component>();
        internal bool Destroyed;
        internal bool KeptOnLoad;

        public GameObject() : this(true)
        {
        }

        public GameObject(bool live)
        {
            if (live)
            {
                Live.Add(this);
            }

            AddComponent<Transform>();
        }

        public Transform transform
        {
            get
            {
                return GetComponent<Transform>();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T) AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            foreach (RequireComponentAttribute required in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
            {
                if (!Components.Any(required.RequiredType.IsInstanceOfType))
                {
                    AddComponent(required.RequiredType);
                }
            }

            var component = (Component) Activator.CreateInstance(type);
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get
            {
                return gameObject.transform;
            }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        public readonly Type RequiredType;

        public RequireComponentAttribute(Type requiredType)
        {
            RequiredType = requiredType;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// An orthographic camera of size 5 on a 540 x 960 portrait screen: 96 pixels to a world unit, the
    /// screen's centre on the camera's position.
    /// </summary>
    public class Camera : Component
    {
        private const float PixelsPerUnit = 96;
        private const float ScreenWidth = 540;
        private const float ScreenHeight = 960;

        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                return FindObjectOfType<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screenPoint)
        {
            var center = transform.position;
            return new Vector3(center.x + (screenPoint.x - ScreenWidth / 2) / PixelsPerUnit,
                center.y + (screenPoint.y - ScreenHeight / 2) / PixelsPerUnit, center.z);
        }
    }
}
