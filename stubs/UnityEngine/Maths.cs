// Stand-in for the Unity engine, not the engine: vector, colour, curve and random maths.
using System;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x;
    public float y = y;

    public static Vector2 up => new Vector2(0, 1);

    public static Vector2 operator *(Vector2 vector, float factor) => new Vector2(vector.x * factor, vector.y * factor);

    public static implicit operator Vector3(Vector2 vector) => new Vector3(vector.x, vector.y);

    public static implicit operator Vector2(Vector3 vector) => new Vector2(vector.x, vector.y);
}

public struct Vector3(float x, float y, float z = 0)
{
    public float x = x;
    public float y = y;
    public float z = z;

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator -(Vector3 left, Vector3 right) => new Vector3(left.x - right.x, left.y - right.y, left.z - right.z);
}

public struct Color(float r, float g, float b, float a)
{
    public float r = r;
    public float g = g;
    public float b = b;
    public float a = a;

    public static Color white => new Color(1, 1, 1, 1);

    public static Color Lerp(Color from, Color to, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }

    /// <summary>
    /// Hue, saturation and value from 0 to 1; the colour is opaque.
    /// </summary>
    public static Color HSVToRGB(float h, float s, float v)
    {
        float sector = (h - MathF.Floor(h)) * 6;
        float fraction = sector - MathF.Floor(sector);
        float low = v * (1 - s);
        float falling = v * (1 - s * fraction);
        float rising = v * (1 - s * (1 - fraction));
        switch ((int) sector)
        {
            case 0: return new Color(v, rising, low, 1);
            case 1: return new Color(falling, v, low, 1);
            case 2: return new Color(low, v, rising, 1);
            case 3: return new Color(low, falling, v, 1);
            case 4: return new Color(rising, low, v, 1);
            default: return new Color(v, low, falling, 1);
        }
    }

    public static void RGBToHSV(Color color, out float h, out float s, out float v)
    {
        v = Math.Max(color.r, Math.Max(color.g, color.b));
        float range = v - Math.Min(color.r, Math.Min(color.g, color.b));
        s = v == 0 ? 0 : range / v;
        h = range == 0 ? 0 : v == color.r ? (color.g - color.b) / range : v == color.g ? 2 + (color.b - color.r) / range : 4 + (color.r - color.g) / range;
        h = (h / 6 + 1) % 1;
    }
}

public static class Mathf
{
    public static float Pow(float number, float power) => MathF.Pow(number, power);
}

public static class Random
{
    private static readonly System.Random generator = new System.Random();

    /// <summary>
    /// The upper bound is excluded.
    /// </summary>
    public static int Range(int minimum, int maximum) => generator.Next(minimum, maximum);

    /// <summary>
    /// The maximum is never reached here, since NextSingle stays below 1, whereas Unity's float
    /// Random.Range can return both ends.
    /// </summary>
    public static float Range(float minimum, float maximum) => minimum + generator.NextSingle() * (maximum - minimum);
}

public enum WrapMode
{
    Clamp,
    Loop
}

public struct Keyframe(float time, float value)
{
    public float time = time;
    public float value = value;
}

/// <summary>
/// Linear between its keys, clamped past the ends, or repeating past the last key where it loops.
/// </summary>
public class AnimationCurve(params Keyframe[] keys)
{
    public Keyframe[] keys = keys;
    public WrapMode postWrapMode;

    /// <summary>
    /// Keys here carry no tangents, and values between keys follow straight lines; Unity's
    /// AnimationCurve interpolates with tangent-shaped cubic segments, so values between keys
    /// differ from Unity's.
    /// </summary>
    public float Evaluate(float time)
    {
        var first = keys[0];
        var last = keys[keys.Length - 1];
        if (postWrapMode == WrapMode.Loop && time > last.time)
        {
            time = first.time + (time - first.time) % (last.time - first.time);
        }

        for (int i = 1; i < keys.Length; i++)
        {
            if (time <= keys[i].time)
            {
                float fraction = Math.Max(0, time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * fraction;
            }
        }

        return last.value;
    }
}
