// Stand-in for Unity's immediate-mode GUI (no renderer): drawing does nothing, and a button
// returns true when the host's queued tap falls inside its Rect.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIContent
    {
        public static GUIContent none { get; } = new GUIContent();
    }

    public static class GUI
    {
        public static Color backgroundColor = Color.white;
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static bool Button(Rect position, Texture image, GUIStyle style) => Host.ClickIn(position);
        public static bool Button(Rect position, string text, GUIStyle style) => Host.ClickIn(position);
    }

    public static class GUILayout
    {
        public static void Box(GUIContent content, GUIStyle style) { }
    }
}
