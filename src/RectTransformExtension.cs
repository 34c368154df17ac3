/*
 * Extension methods that read and set a RectTransform's width and height; the setters resize
 * through SetSizeWithCurrentAnchors, keeping the current anchors.
 */
using UnityEngine;

public static class RectTransformExtension
{
    public static float GetWidth(this RectTransform rectTrans)
    {
        // The width of the computed rect, which can differ from sizeDelta when the anchors
        // stretch.
        return rectTrans.rect.width;
    }

    public static float GetHeight(this RectTransform rectTrans)
    {
        return rectTrans.rect.height;
    }

    public static void SetWidth(this RectTransform rectTrans, float width)
    {
        rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    }

    public static void SetHeight(this RectTransform rectTrans, float height)
    {
        rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }
}
