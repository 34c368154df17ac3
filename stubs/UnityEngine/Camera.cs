// Stand-in for UnityEngine.Camera (Unity engine): no rendering; projects between world, viewport and screen (perspective or orthographic).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? fixedAspect;

        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public RenderTexture targetTexture { get; set; }
        public float aspect { get { return fixedAspect ?? (float)pixelWidth / pixelHeight; } set { fixedAspect = value; } }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        float ViewHeight(float z) { return orthographic ? 2f * orthographicSize : 2f * z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = ViewHeight(l.z);
            return new Vector3(l.x / (h * aspect) + 0.5f, l.y / h + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = ViewHeight(v.z);
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * h * aspect, (v.y - 0.5f) * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            var v = ScreenToViewportPoint(s);
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
            // A perspective ray starts at the camera's position in this stub, unlike Unity, which
            // starts it on the near clip plane; the direction is the same.
            return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
        }
    }

}
