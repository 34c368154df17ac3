/*
 * Extension helpers on Transform that change one axis of the local position, search the children
 * by name, and destroy every child.
 */
using UnityEngine;

public static class TransformExtension
{
    public static void SetLocal_X(this Transform trans, float x)
    {
        // Vector3 is a struct, so the position is copied, changed on one axis and assigned back.
        Vector3 pos = trans.localPosition;
        pos.x = x;
        trans.localPosition = pos;
    }

    public static void SetLocal_Y(this Transform trans, float y)
    {
        Vector3 pos = trans.localPosition;
        pos.y = y;
        trans.localPosition = pos;
    }

    /// <summary>
    /// Looks among the children by name; recursive (the default) also searches their descendants, depth first.
    /// </summary>
    public static Transform FindNode(this Transform trans, string name, bool recursive = true)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            // Each child is tested before its subtree, so the first match in depth-first order
            // wins.
            if (child.name == name)
            {
                return child;
            }
            if (recursive)
            {
                Transform found = child.FindNode(name, true);
                if (found != null)
                {
                    return found;
                }
            }
        }
        // Null when nothing matches or there are no children.
        return null;
    }

    public static void RemoveAllChildren(this Transform trans)
    {
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same until
            // then.
            Object.Destroy(trans.GetChild(i).gameObject);
        }
    }
}
