// Stand-in for the Unity engine, not the engine: objects, components and their lifetime.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Clones the original's whole object and returns the clone's matching component.
    /// </summary>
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
    public static void Destroy(GameObject gameObject) => gameObject.Destroyed = true;

    public static void DontDestroyOnLoad(GameObject gameObject) => gameObject.KeptOnLoad = true;

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() => GameObject.Live.SelectMany(gameObject => gameObject.Components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    /// <summary>
    /// The scene's objects in the order they were made; an asset such as a prefab is not among them.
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

    public Transform transform => GetComponent<Transform>();

    public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

    private Component AddComponent(Type type)
    {
        foreach (RequireComponentAttribute required in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
        {
            if (!Components.Any(required.RequiredType.IsInstanceOfType))
            {
                AddComponent(required.RequiredType);
            }
        }

        return Attach((Component) Activator.CreateInstance(type));
    }

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        Components.Add(component);
        return component;
    }

    public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool Started;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponentAttribute(Type requiredType) : Attribute
{
    public readonly Type RequiredType = requiredType;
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
/// Orthographic, of size 5, on a 540 x 960 portrait screen: 96 pixels to a world unit, the screen's
/// centre on the camera.
/// </summary>
public class Camera : Component
{
    public Color backgroundColor;

    public static Camera main => FindObjectOfType<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 screenPoint)
    {
        var center = transform.position;
        return new Vector3(center.x + (screenPoint.x - 270) / 96, center.y + (screenPoint.y - 480) / 96, center.z);
    }
}
