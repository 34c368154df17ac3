// Stand-in for UnityEngine.Collider, CapsuleCollider, MeshCollider, Cloth (Unity
// engine): no physics engine; a collider is a box in its transform's space (a mesh collider's box is the unit cube) and
// Raycast hits that box, giving the hit point and a texture coordinate spread over the box's x/y extent.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
        internal virtual Vector3 BoxSize { get { return Vector3.one; } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = BoxCenter - BoxSize * 0.5f, max = BoxCenter + BoxSize * 0.5f;
            float near = 0f, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
                if (near > far) return false;
            }
            Vector3 local = o + d * near;
            Vector3 point = transform.TransformPoint(local);
            float distance = Vector3.Distance(ray.origin, point);
            if (distance > maxDistance) return false;
            // Every collider gets a texture coordinate in this stub, spread over its box; Unity
            // gives a mesh UV only for a MeshCollider hit and Vector2.zero for other colliders.
            hitInfo = new RaycastHit
            {
                collider = this,
                point = point,
                distance = distance,
                textureCoord = new Vector2((local.x - min.x) / (max.x - min.x), (local.y - min.y) / (max.y - min.y))
            };
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Vector3 BoxCenter { get { return center; } }
        internal override Vector3 BoxSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Cloth : Component
    {
        public bool enabled { get; set; } = true;
        public CapsuleCollider[] capsuleColliders { get; set; } = new CapsuleCollider[0];
    }
}
