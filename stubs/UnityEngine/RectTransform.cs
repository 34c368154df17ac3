// Stand-in for UnityEngine.RectTransform (Unity engine): a Transform with a UI rectangle (anchored position = local x/y).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 size = new Vector2(100f, 100f), min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchoredPosition { get { return new Vector2(lpos.x, lpos.y); } set { lpos = new Vector3(value.x, value.y, lpos.z); } }
        public Vector3 anchoredPosition3D { get { return lpos; } set { lpos = value; } }
        public Vector2 sizeDelta { get { return size; } set { size = value; } }
        public Vector2 anchorMin { get { return min; } set { min = value; } }
        public Vector2 anchorMax { get { return max; } set { max = value; } }
        public Vector2 pivot { get { return piv; } set { piv = value; } }

        Vector2 ParentSize()
        {
            var p = parentT as RectTransform;
            return p == null ? new Vector2(Screen.width, Screen.height) : p.rect.size;
        }
        public Rect rect
        {
            get
            {
                var ps = ParentSize();
                float w = size.x + ps.x * (max.x - min.x), h = size.y + ps.y * (max.y - min.y);
                return new Rect(-piv.x * w, -piv.y * h, w, h);
            }
        }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(size, piv); }
            set { var d = value - offsetMin; size -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - piv); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(size, Vector2.one - piv); }
            set { var d = value - offsetMax; size += d; anchoredPosition += Vector2.Scale(d, piv); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            var ps = ParentSize();
            int i = (int)axis;
            size[i] = value - ps[i] * (max[i] - min[i]);
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin, 0f);
            corners[1] = new Vector3(r.xMin, r.yMax, 0f);
            corners[2] = new Vector3(r.xMax, r.yMax, 0f);
            corners[3] = new Vector3(r.xMax, r.yMin, 0f);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
    }
}
