// Stand-in for UnityEngine.GUI, GUILayout, GUIStyle, GUIContent and Gizmos (Unity engine): immediate-mode GUI and
// gizmos draw nothing; controls answer as if untouched.
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize { get; set; }
        public Color normalTextColor { get; set; } = Color.white;
    }

    public class GUIContent
    {
        public GUIContent() { }

        public GUIContent(string text) { this.text = text; }

        public string text { get; set; }
        public Texture image { get; set; }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }

        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
        public static string TextField(Rect position, string text) { return text; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) { return false; }
        public static string TextField(string text) { return text; }
        public static bool Toggle(bool value, string text) { return value; }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }
}
