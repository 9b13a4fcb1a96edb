// Stand-in for UnityEngine.GUI, GUILayout and Graphics (Unity engine): nothing is drawn; controls answer as if
// untouched.
namespace UnityEngine
{
    public static class GUI
    {
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) { return false; }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
