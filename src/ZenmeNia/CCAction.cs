/*
 * Thin wrappers over LeanTween that tween obj toward one axis of its world or local position, a Z
 * rotation, or a scale, over time seconds with the given ease. Each returns the LTDescr, so
 * callers can chain more settings on it.
 */
using UnityEngine;

namespace ZenmeNia
{
    public static class CCAction
    {
        public static LTDescr MoveX(GameObject obj, float x, float time, LeanTweenType ease)
        {
            return LeanTween.moveX(obj, x, time).setEase(ease);
        }

        public static LTDescr MoveY(GameObject obj, float y, float time, LeanTweenType ease)
        {
            return LeanTween.moveY(obj, y, time).setEase(ease);
        }

        public static LTDescr MoveLocalX(GameObject obj, float x, float time, LeanTweenType ease)
        {
            // The local variants tween the position relative to the parent.
            return LeanTween.moveLocalX(obj, x, time).setEase(ease);
        }

        public static LTDescr MoveLocalY(GameObject obj, float y, float time, LeanTweenType ease)
        {
            return LeanTween.moveLocalY(obj, y, time).setEase(ease);
        }

        public static LTDescr RotateToZ(GameObject obj, float z, float time, LeanTweenType ease)
        {
            return LeanTween.rotateZ(obj, z, time).setEase(ease);
        }

        public static LTDescr ScaleTo(GameObject obj, Vector3 scale, float time, LeanTweenType ease)
        {
            return LeanTween.scale(obj, scale, time).setEase(ease);
        }
    }
}
