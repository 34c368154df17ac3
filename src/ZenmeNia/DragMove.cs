using UnityEngine;

namespace ZenmeNia
{
    public enum DragMoveType
    {
        Both,
        Horizontal,
        Vertical,
        None,
    }
}

namespace Game
{
    /// <summary>
    /// This has the same name and members as ZenmeNia.DragMoveType, so a file importing both
    /// namespaces must qualify it.
    /// </summary>
    public enum DragMoveType
    {
        Both,
        Horizontal,
        Vertical,
        None,
    }
}
