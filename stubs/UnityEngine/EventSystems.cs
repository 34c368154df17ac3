// Stand-in for UnityEngine.EventSystems (Unity UI): the event system, pointer event data and the handler interfaces.
// IsPointerOverGameObject hits every raycast-target Graphic under an enabled GraphicRaycaster whose screen rectangle
// holds the pointer; tests deliver pointer events by calling the handlers.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 pos = Input.mousePosition;
            for (int i = 0; i < Input.touchCount; i++)
                if (Input.GetTouch(i).fingerId == pointerId) pos = Input.GetTouch(i).position;
            foreach (Graphic g in FindObjectsOfType<Graphic>())
            {
                var raycaster = g.GetComponentInParent<GraphicRaycaster>();
                if (!g.raycastTarget || raycaster == null || !raycaster.enabled || g.rectTransform == null) continue;
                var canvas = raycaster.GetComponent<Canvas>();
                Camera cam = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
                var corners = new Vector3[4];
                g.rectTransform.GetWorldCorners(corners);
                Vector3 a = cam != null ? cam.WorldToScreenPoint(corners[0]) : corners[0];
                Vector3 b = cam != null ? cam.WorldToScreenPoint(corners[2]) : corners[2];
                if (pos.x >= Mathf.Min(a.x, b.x) && pos.x <= Mathf.Max(a.x, b.x) && pos.y >= Mathf.Min(a.y, b.y) && pos.y <= Mathf.Max(a.y, b.y))
                    return true;
            }
            return false;
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, while Unity's BaseEventData keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
