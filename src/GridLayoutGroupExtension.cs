/*
 * Applies a GridInfo's padding, cell size and spacing to a GridLayoutGroup.
 */
using UnityEngine.UI;

public static class GridLayoutGroupExtension
{
    public static void SetInfo(this GridLayoutGroup grid, GridInfo info)
    {
        grid.padding = info.padding;
        grid.cellSize = info.cellSize;
        grid.spacing = info.spacing;
    }
}
