using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// Hit tests at the finger (the mouse position) or at a screen point; a miss gives an empty hit.
    /// </summary>
    public static class CCCollider
    {
        public static bool IsTouchCollider(Camera camera, Collider collider)
        {
            RaycastHit hit;
            return collider.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue);
        }

        public static RaycastHit GetTouchHit()
        {
            RaycastHit hit;
            Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
            return hit;
        }

        public static RaycastHit GetColliderHit(Collider collider, Vector3 screenPos)
        {
            RaycastHit hit;
            collider.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, float.MaxValue);
            return hit;
        }
    }
}
