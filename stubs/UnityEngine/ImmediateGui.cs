// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, TextAnchor, Event) used by debug
// overlays in OnGUI. There is no screen to draw on: labels are accepted and not shown.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void Label(string text) { }
        public static void EndArea() { }
    }

    /// <summary>The GUI event being handled; its pointer is Input's, flipped to a top-left origin.</summary>
    public class Event
    {
        public Vector2 mousePosition;

        public static Event current
        {
            get { return new Event { mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) }; }
        }
    }
}
