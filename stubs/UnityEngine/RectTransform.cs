// Stand-in for UnityEngine.RectTransform (Unity engine): a Transform with a UI rectangle centred on it.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 size = new Vector2(100f, 100f);

        internal RectTransform() { }

        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta { get { return size; } set { size = value; } }
        /// <summary>
        /// Assumes a centred pivot and sizeDelta as the full size, while Unity's rect follows the
        /// real pivot and anchors.
        /// </summary>
        public Rect rect { get { return new Rect(-size.x / 2f, -size.y / 2f, size.x, size.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float value) { size[(int)axis] = value; }

        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }
}
