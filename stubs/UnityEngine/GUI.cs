// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI): what a frame's OnGUI draws is kept as
// text for the host to print, and a button drawn with the label that the host pressed answers true
// once.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>
        /// What the last frame drew, a line each.
        /// </summary>
        public static readonly List<string> Drawn = new List<string>();

        /// <summary>
        /// The label of the button that the player pressed and no button has taken yet.
        /// </summary>
        public static string Pressed;

        public delegate void WindowFunction(int id);

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Drawn.Add("window \"" + text + "\"");
            func(id);
            return clientRect;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Drawn.Add("label \"" + text.Replace("\n", "\\n") + "\"");
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Drawn.Add("button " + text);
            if (text != Pressed)
            {
                return false;
            }
            Pressed = null;
            return true;
        }
    }

    public sealed class GUIStyle
    {
        public float fixedHeight, fixedWidth;

        public int fontSize;

        public RectOffset padding, border;

        public TextAnchor alignment;

        public GUIStyleState normal = new GUIStyleState();

        public Font font;
    }

    public sealed class GUIStyleState
    {
        public Texture2D background;

        public Color textColor;
    }
}
