// Stand-in for UnityEngine.Physics, Ray, RaycastHit, LayerMask (Unity engine): no physics engine; Raycast asks each active collider.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; private set; }
        public Vector3 direction { get; private set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Vector2 textureCoord { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool any = false;
            // Every collider on an active object is asked, whatever its layer; Unity's default
            // mask skips the Ignore Raycast layer.
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                RaycastHit h;
                if (!c.Raycast(ray, out h, float.PositiveInfinity)) continue;
                if (!any || h.distance < hitInfo.distance) hitInfo = h;
                any = true;
            }
            return any;
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) { return names.IndexOf(layerName); }
    }
}
