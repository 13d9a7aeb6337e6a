// Stand-in for Unity's value types (UnityEngine): vectors, colours and rects with Unity's meaning,
// only the members that the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color LerpUnclamped(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// Hue, saturation and value, each from 0 to 1.
        /// </summary>
        public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
        {
            float max = Math.Max(rgbColor.r, Math.Max(rgbColor.g, rgbColor.b));
            float delta = max - Math.Min(rgbColor.r, Math.Min(rgbColor.g, rgbColor.b));
            V = max;
            S = max > 0 ? delta / max : 0;
            if (delta == 0)
            {
                H = 0;
            }
            else if (max == rgbColor.r)
            {
                H = ((rgbColor.g - rgbColor.b) / delta + 6) % 6 / 6;
            }
            else if (max == rgbColor.g)
            {
                H = ((rgbColor.b - rgbColor.r) / delta + 2) / 6;
            }
            else
            {
                H = ((rgbColor.r - rgbColor.g) / delta + 4) / 6;
            }
        }

        public static Color HSVToRGB(float H, float S, float V)
        {
            float sector = H % 1 * 6;
            float f = sector - (int)sector;
            float p = V * (1 - S), q = V * (1 - S * f), t = V * (1 - S * (1 - f));
            switch ((int)sector)
            {
                case 0: return new Color(V, t, p);
                case 1: return new Color(q, V, p);
                case 2: return new Color(p, V, t);
                case 3: return new Color(p, q, V);
                case 4: return new Color(t, p, V);
                default: return new Color(V, p, q);
            }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public sealed class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
        /// <summary>
        /// Only two values, so MiddleCenter is 1 here, where Unity's TextAnchor has nine and
        /// MiddleCenter is 4.
        /// </summary>
        MiddleCenter
    }
}
