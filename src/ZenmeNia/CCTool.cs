/*
 * Converts a UI element's world position into a screen point through the UI camera.
 */
using UnityEngine;

namespace ZenmeNia
{
    public static class CCTool
    {
        public static Vector3 GetUIToScreenPos(Vector3 uiWorldPos)
        {
            return TallenorMainController.UICamera.WorldToScreenPoint(uiWorldPos);
        }
    }
}
