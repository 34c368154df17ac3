/*
 * Declares the left and right story prefab sides and the makeup areas that can be cleared.
 */
using UnityEngine;
using Game;
using ZenmeNia;

public enum StoryPerfabType
{
    Left,
    Right
}


public enum MakeupClearTag
{
    Mouth,
    Cheek,
    Eye,
    face
}
