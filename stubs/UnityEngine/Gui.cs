// Stand-in for Unity's UnityEngine (IMGUI): GUI.Button and the GUILayout calls the test screens
// make. Nothing is laid out or drawn: each label and button is recorded in draw order for
// Host.Drawn, buttons numbered from 1 each pass; a button returns true once when the host pressed
// its number (Host.Press).

namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) => Host.GuiButton(text);
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text, params GUILayoutOption[] options) => Host.GuiLabel(text);
        public static bool Button(string text, params GUILayoutOption[] options) => Host.GuiButton(text);
        public static GUILayoutOption MinWidth(float minWidth) => new GUILayoutOption();
        public static GUILayoutOption MinHeight(float minHeight) => new GUILayoutOption();
    }

    /// <summary>A layout hint; sizes play no part here.</summary>
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }
}
