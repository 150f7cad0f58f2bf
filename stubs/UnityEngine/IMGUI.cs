// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (GUI, GUILayout, styles, Rect, textures).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static readonly Queue<KeyValuePair<string, int>> queued = new Queue<KeyValuePair<string, int>>();
        static List<string> pass = new List<string>();
        static string clickCaption;
        static int clickOccurrence;
        static int clickSeen;

        // Captions drawn in the last finished OnGUI pass, in drawing order.
        public static IReadOnlyList<string> texts { get; private set; } = new List<string>();

        public static void QueueClick(string caption, int occurrence = 1)
        {
            queued.Enqueue(new KeyValuePair<string, int>(caption, occurrence));
        }

        internal static void BeginFrame()
        {
            pass = new List<string>();
            clickCaption = null;
            clickSeen = 0;
            if (queued.Count > 0)
            {
                var click = queued.Dequeue();
                clickCaption = click.Key;
                clickOccurrence = click.Value;
            }
        }

        internal static void EndFrame()
        {
            texts = pass;
            clickCaption = null;
        }

        // For Engine.Reset: drops queued clicks and the last pass's texts.
        internal static void Clear()
        {
            queued.Clear();
            texts = new List<string>();
        }

        internal static void Draw(string caption)
        {
            pass.Add(caption);
        }

        // Draws a clickable control; true when it is the queued click's occurrence of its caption.
        internal static bool Control(string caption)
        {
            pass.Add(caption);
            if (clickCaption == null || caption != clickCaption)
            {
                return false;
            }
            clickSeen++;
            return clickSeen == clickOccurrence;
        }

        /// <summary>
        /// The window function is called at once and the rect is returned unchanged, while Unity
        /// can return a moved rect when the window is dragged.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Draw(text);
            func(id);
            return clientRect;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Draw(text);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Draw(text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Control(text);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Control(text);
        }

        // Held down is a click here, so a queued click makes it true for one pass.
        public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Control(text);
        }

        public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (GUI.Control(texts[i]))
                {
                    selected = i;
                }
            }
            return selected;
        }

        /// <summary>
        /// The position is always returned unchanged because nothing scrolls here, unlike Unity,
        /// which returns the scrolled position.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        /// <summary>
        /// This and the other layout groups and Space do nothing, where Unity arranges the controls
        /// drawn between them.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void Space(float pixels)
        {
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption();
        }
    }

    // Layout is not computed here, so an option holds nothing.
    public class GUILayoutOption
    {
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public TextAnchor alignment;
        public float fixedWidth;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle()
        {
        }

        public GUIStyle(string styleName)
        {
            name = styleName;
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

    // Nothing is drawn here, so a texture holds nothing.
    public class Texture2D : Object
    {
    }
}
