// Stand-in for Unity's IMGUI (GUI, GUILayout and styles), only what the debug overlays call. It
// keeps what the last OnGUI pass drew (window titles, labels, buttons, toggles with their state, in
// order; no layout, sizes or colours) and lets the host click a button or toggle by its label in the
// next pass; GUILayout.Window calls its function.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle toggle { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle horizontalScrollbarThumb { get; set; } = new GUIStyle();
        public GUIStyle verticalScrollbarThumb { get; set; } = new GUIStyle();
    }

    public class GUIContent
    {
        public GUIContent() : this("", "") { }
        public GUIContent(string text) : this(text, "") { }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }

        public string text { get; set; }
        public string tooltip { get; set; }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; set; } = new GUISkin();

        static readonly List<string> s_Drawn = new List<string>();
        static string s_Click, s_Clicking;

        /// <summary>Stand-in only: what the last OnGUI pass drew, a line each ("window Console",
        /// "label text", "button Clear", "toggle Collapse on").</summary>
        public static IReadOnlyList<string> Drawn => s_Drawn.ToArray();

        /// <summary>Stand-in only: the button or toggle with this label is clicked in the next OnGUI pass.</summary>
        public static void Click(string label) => s_Click = label;

        // The player loop starts an OnGUI pass.
        internal static void NewPass()
        {
            s_Drawn.Clear();
            s_Clicking = s_Click;
            s_Click = null;
        }

        internal static void Draw(string kind, string text) => s_Drawn.Add(kind + " " + text);

        internal static bool Clicked(string label)
        {
            if (label != s_Clicking) return false;
            s_Clicking = null;
            return true;
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Draw("label", text);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw("label", text);

        public static bool Button(GUIContent content, params GUILayoutOption[] options)
        {
            GUI.Draw("button", content.text);
            return GUI.Clicked(content.text);
        }

        public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options)
        {
            if (GUI.Clicked(content.text)) value = !value;
            GUI.Draw("toggle", content.text + (value ? " on" : " off"));
            return value;
        }

        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }

        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            GUI.Draw("window", text);
            func(id);
            return screenRect;
        }
    }
}
