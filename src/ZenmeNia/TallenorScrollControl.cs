using UnityEngine;
using UnityEngine.UI;

namespace ZenmeNia
{
    /// <summary>
    /// A ScrollRect whose content carries a GridLayoutGroup laid out in one line.
    /// </summary>
    public class TallenorScrollControl : MonoBehaviour
    {
        Vector3 m_GridOrigin;

        public ScrollRect ScrollRect
        {
            get { return GetComponent<ScrollRect>(); }
        }

        public GridLayoutGroup GridGroup
        {
            get { return ScrollRect.content.GetComponent<GridLayoutGroup>(); }
        }

        void Awake()
        {
            m_GridOrigin = GridGroup.transform.localPosition;
        }

        public void Clear()
        {
            GridGroup.transform.RemoveAllChildren();
        }

        /// <summary>
        /// Sizes the grid to hold its children along the scroll direction.
        /// </summary>
        public void InitSize()
        {
            GridLayoutGroup grid = GridGroup;
            int count = grid.transform.childCount;
            RectTransform rectTrans = grid.GetComponent<RectTransform>();
            if (ScrollRect.vertical)
            {
                rectTrans.SetHeight(grid.padding.vertical + count * grid.cellSize.y + Mathf.Max(0, count - 1) * grid.spacing.y);
            }
            else
            {
                rectTrans.SetWidth(grid.padding.horizontal + count * grid.cellSize.x + Mathf.Max(0, count - 1) * grid.spacing.x);
            }
        }

        /// <summary>
        /// Enabling lays the grid out again from its start position, so a list slid away comes back.
        /// </summary>
        public void SetGridEnable(bool isEnable)
        {
            GridGroup.enabled = isEnable;
            if (isEnable)
            {
                GridGroup.transform.localPosition = m_GridOrigin;
            }
        }
    }
}
