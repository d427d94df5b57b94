// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, skins and styles): each frame
// it records what is drawn, for the start program's picture of the screen, and answers the pending
// click or typed text. There is no real layout: GUILayout controls are reached by their text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Texture : Object
    {
        public Texture(string name = "") { this.name = name; }
    }

    // Missing art: a named texture with no pixels.
    public class Texture2D : Texture
    {
        public Texture2D(string name = "") : base(name) { }
    }

    public class Font : Object { }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public RectOffset margin = new RectOffset(), padding = new RectOffset();
        public GUIStyleState normal = new GUIStyleState();

        /// <summary>
        /// A name outside the four built-in styles gets a new empty style here, kept for later
        /// calls, whereas Unity's GetStyle logs a warning that the style is not found.
        /// </summary>
        public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }

        // A rough height: lines of half-em wide characters wrapped at the width.
        public float CalcHeight(GUIContent content, float width)
        {
            float size = fontSize > 0 ? fontSize : 20;
            int length = content.text == null ? 0 : content.text.Length;
            float lines = Math.Max(1, (float)Math.Ceiling(length * size * 0.5f / Math.Max(1, width - padding.left - padding.right)));
            return lines * size * 1.2f + padding.top + padding.bottom;
        }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), box = new GUIStyle();
        private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        public GUIStyle GetStyle(string styleName)
        {
            switch (styleName.ToLowerInvariant())
            {
                case "label": return label;
                case "button": return button;
                case "textfield": return textField;
                case "box": return box;
            }
            GUIStyle style;
            if (!styles.TryGetValue(styleName, out style)) styles[styleName] = style = new GUIStyle();
            return style;
        }
    }

    public class GUILayoutOption { }

    public static class GUIUtility
    {
        /// <summary>
        /// Does nothing here, whereas Unity's RotateAroundPivot changes GUI.matrix so that later
        /// controls draw rotated about the pivot.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
    }

    public static class GUI
    {
        public class Pending
        {
            public string text;
            public Vector2? point;
            public int index = -1;
        }

        internal static Pending pending;
        internal static KeyValuePair<int, string>? typed;
        internal static List<string> lastFrame = new List<string>();
        private static List<string> current = new List<string>();
        private static readonly Stack<Vector2> groups = new Stack<Vector2>();
        private static int fields;
        private static readonly GUISkin defaultSkin = new GUISkin();
        private static GUISkin _skin = defaultSkin;

        public static GUISkin skin { get { return _skin; } set { _skin = value ?? defaultSkin; } }
        /// <summary>
        /// color, depth and matrix are stored but never read here, whereas Unity tints controls by
        /// color, orders scripts' GUI by depth and transforms it by matrix.
        /// </summary>
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix;

        internal static void BeginFrame()
        {
            current = new List<string>();
            groups.Clear();
            groups.Push(Vector2.zero);
            fields = 0;
        }

        internal static void EndFrame()
        {
            lastFrame = current;
            pending = null;
            typed = null;
        }

        private static string Name(Texture image) { return "[" + (image == null ? "" : image.name) + "]"; }
        private static string Quote(string text) { return "\"" + (text ?? "").Replace("\n", " | ") + "\""; }

        internal static void Draw(string kind, string what)
        {
            current.Add("  #" + current.Count + " " + kind + " " + what);
        }

        // A control drawn at a screen rect (null for GUILayout ones) that takes the pending click.
        internal static bool Control(string kind, string label, string shown, Rect? rect)
        {
            int index = current.Count;
            Draw(kind, shown);
            if (pending == null) return false;
            bool hit = pending.text != null ? pending.text == label
                : pending.point.HasValue ? rect.HasValue && Offset(rect.Value).Contains(pending.point.Value)
                : pending.index == index;
            if (hit) pending = null;
            return hit;
        }

        private static Rect Offset(Rect r) { Vector2 o = groups.Peek(); return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }

        internal static string Field(string text, int maxLength, string shown)
        {
            int index = fields++;
            Draw("field " + index, Quote(shown));
            if (!typed.HasValue || typed.Value.Key != index) return text;
            string value = typed.Value.Value;
            typed = null;
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        internal static int Grid(int selected, string[] labels, int xCount, Rect? rect)
        {
            int chosen = selected;
            int rows = Math.Max(1, (labels.Length + xCount - 1) / xCount);
            for (int i = 0; i < labels.Length; i++)
            {
                Rect? cell = null;
                if (rect.HasValue)
                {
                    Rect r = rect.Value;
                    cell = new Rect(r.x + i % xCount * r.width / xCount, r.y + i / xCount * r.height / rows, r.width / xCount, r.height / rows);
                }
                if (Control(i == selected ? "option*" : "option", labels[i], labels[i].StartsWith("[") ? labels[i] : Quote(labels[i]), cell)) chosen = i;
            }
            return chosen;
        }

        public static void Label(Rect position, string text, GUIStyle style = null)
        {
            if (!string.IsNullOrEmpty(text)) Draw("label", Quote(text));
        }

        public static void Box(Rect position, string text) { Draw("box", Quote(text)); }
        public static void DrawTexture(Rect position, Texture image) { Draw("texture", Name(image)); }
        public static bool Button(Rect position, string text, GUIStyle style = null) { return Control("button", text, Quote(text), position); }
        public static bool Button(Rect position, Texture image, GUIStyle style = null) { return Control("button", Name(image), Name(image), position); }
        /// <summary>
        /// Gives true only on the frame of a click, as Button does, whereas Unity's RepeatButton
        /// stays true every frame while it is held down.
        /// </summary>
        public static bool RepeatButton(Rect position, Texture image, GUIStyle style = null) { return Button(position, image, style); }
        public static void BeginGroup(Rect position) { groups.Push(Offset(position).position); }
        public static void EndGroup() { groups.Pop(); }
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return Grid(selected, texts, xCount, position); }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Control("button", text, "\"" + text + "\"", null); }

        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options)
        {
            string name = "[" + (image == null ? "" : image.name) + "]";
            return GUI.Control("button", name, name, null);
        }

        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.Field(text, maxLength, text); }

        public static string PasswordField(string password, char maskChar, int maxLength, params GUILayoutOption[] options)
        {
            return GUI.Field(password, maxLength, new string(maskChar, password.Length));
        }

        public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Grid(selected, texts, xCount, null);
        }

        public static int SelectionGrid(int selected, Texture[] images, int xCount, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Grid(selected, images.Select(i => "[" + (i == null ? "" : i.name) + "]").ToArray(), xCount, null);
        }
    }
}
