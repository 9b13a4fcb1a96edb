// Stand-in for UnityEngine.Camera and CameraClearFlags (Unity engine): inert, keeps the values set on it;
// the screen/world maps are plain linear maps over the camera's position.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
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
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public DepthTextureMode depthTextureMode { get; set; }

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

        /// <summary>The camera being rendered; nothing renders here.</summary>
        public static Camera current { get { return null; } }

        public static Camera[] allCameras
        {
            get
            {
                var list = new System.Collections.Generic.List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)o).enabled)
                        list.Add((Camera)o);
                return list.ToArray();
            }
        }

        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } set { } }

        /// <summary>World units per screen pixel at the camera's view height.</summary>
        float UnitsPerPixel { get { return pixelHeight > 0f ? 2f * orthographicSize / pixelHeight : 0f; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float u = UnitsPerPixel;
            Rect p = pixelRect;
            return new Vector3(p.center.x + (u > 0f ? local.x / u : 0f), p.center.y + (u > 0f ? local.y / u : 0f), local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float u = UnitsPerPixel;
            Rect p = pixelRect;
            return transform.TransformPoint(new Vector3((position.x - p.center.x) * u, (position.y - p.center.y) * u, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            Rect p = pixelRect;
            return new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return ScreenToWorldPoint(new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
        }

        public void Render() { }
    }

    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
    }
}
