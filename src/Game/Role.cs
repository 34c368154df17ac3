/*
 * Declares role IDs and home customization categories, an interface that returns home category
 * data as a list or by category, and a provider that looks up role bones and skinned mesh
 * renderers by name and holds a renderer dirty flag.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    public enum GameRoleID
    {
        None,
        Ballet,
        HipHop,
        Boy,
        NudeModel,
    }

    public enum GameHomeCategory
    {
        None,
        EyeBall,
        SkinColor,
        FaceSize,
        EyeBrow,
        EyeSize,
        NoseSize,
        MouthSize,
    }

    public interface IGameHomeData
    {
        List<GameHomeCategoryData> CategoryList();
        GameHomeCategoryData GetCategoryData(GameHomeCategory pCategory);
    }
}

namespace ZenmeNia
{
    public interface ITallenorRoleBodyProvider
    {
        Transform GetBone(string boneName);
        SkinnedMeshRenderer GetRenderer(string rendererName);
        bool IsRendererDirty { get; set; }
    }
}
