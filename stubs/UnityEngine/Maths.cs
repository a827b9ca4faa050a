// Stand-in for the Unity engine, not the engine: the vector, colour, curve and random maths that the
// game's scripts and the start call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up
        {
            get
            {
                return new Vector2(0, 1);
            }
        }

        public static Vector2 operator *(Vector2 vector, float factor)
        {
            return new Vector2(vector.x * factor, vector.y * factor);
        }

        public static implicit operator Vector3(Vector2 vector)
        {
            return new Vector3(vector.x, vector.y, 0);
        }

        public static implicit operator Vector2(Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get
            {
                return (float) Math.Sqrt(x * x + y * y + z * z);
            }
        }

        public static Vector3 operator -(Vector3 left, Vector3 right)
        {
            return new Vector3(left.x - right.x, left.y - right.y, left.z - right.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get
            {
                return new Color(1, 1, 1, 1);
            }
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        /// <summary>
        /// Hue, saturation and value from 0 to 1; the result is opaque.
        /// </summary>
        public static Color HSVToRGB(float h, float s, float v)
        {
            float sector = (h - (float) Math.Floor(h)) * 6;
            float fraction = sector - (float) Math.Floor(sector);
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
            if (range == 0)
            {
                h = 0;
            }
            else if (v == color.r)
            {
                h = (color.g - color.b) / range;
            }
            else if (v == color.g)
            {
                h = 2 + (color.b - color.r) / range;
            }
            else
            {
                h = 4 + (color.r - color.g) / range;
            }

            h = (h / 6 + 1) % 1;
        }
    }

    public static class Mathf
    {
        public static float Pow(float number, float power)
        {
            return (float) Math.Pow(number, power);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int minimum, int maximum)
        {
            return generator.Next(minimum, maximum);
        }

        public static float Range(float minimum, float maximum)
        {
            return minimum + (float) generator.NextDouble() * (maximum - minimum);
        }
    }

    public enum WrapMode
    {
        Clamp,
        Loop
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// Linear between its keys, clamped past the ends, or repeating past the last key where it loops.
    /// </summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode postWrapMode;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            var first = keys[0];
            var last = keys[keys.Length - 1];
            float span = last.time - first.time;
            if (postWrapMode == WrapMode.Loop && time > last.time && span > 0)
            {
                time = first.time + (time - first.time) % span;
            }

            if (time <= first.time)
            {
                return first.value;
            }

            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    float fraction = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * fraction;
                }
            }

            return last.value;
        }
    }
}
