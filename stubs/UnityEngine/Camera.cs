// Stand-in for UnityEngine.Camera and CameraClearFlags (Unity engine): inert, keeps the values set on it.
namespace UnityEngine
{
    /// <summary>
    /// Only Skybox and Depth are declared here, with Unity's values. Unity's enum also has
    /// SolidColor (2) and Nothing (4).
    /// </summary>
    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3,
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }

        /// <summary>The first enabled camera whose GameObject is tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera cam = (Camera)o;
                    if (cam.enabled && cam.gameObject.tag == "MainCamera")
                        return cam;
                }
                return null;
            }
        }
    }
}
