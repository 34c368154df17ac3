// Stand-in for UnityEngine.Renderer, SkinnedMeshRenderer, LineRenderer, Mesh, Projector (Unity engine): plain state,
// nothing drawn; Renderer.material makes the renderer's own copy of its shared material on first use, as Unity does.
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

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        public void SetPositions(Vector3[] points) { }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
    }
}
