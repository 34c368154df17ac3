/*
 * Holds a grid layout's padding, cell size and spacing together as one value-type record.
 */
using UnityEngine;

public struct GridInfo
{
    public RectOffset padding;
    public Vector2 cellSize;
    public Vector2 spacing;
}
