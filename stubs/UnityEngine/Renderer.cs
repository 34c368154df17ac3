// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, Mesh, Projector (Unity engine):
// plain state; Renderer.material makes the renderer's own copy of its shared material on first use, as Unity does.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

        public Material material
        {
            get
            {
                if (!instanced && shared != null) shared = (Material)shared.CloneAsset();
                instanced = true;
                return shared;
            }
            set { shared = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public Vector3 GetPosition(int index) { return positions[index]; }

        public void SetPositions(Vector3[] points)
        {
            System.Array.Copy(points, positions, Mathf.Min(points.Length, positions.Length));
        }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
    }
}
