using System;
using Game;
using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// A role's skeleton and face renderers, found by their TallenorRoleBoneID and
    /// TallenorRoleRendererID names.
    /// </summary>
    public class TallenorRoleBody : MonoBehaviour
    {
        // The biped rig's names, by TallenorRoleBoneID (None, Head, Body, Root).
        static readonly string[] BoneNames = { string.Empty, "Bip001 Head", "Bip001 Pelvis", "Bip001" };

        public static string GetBoneName(TallenorRoleBoneID pBoneID)
        {
            return BoneNames[(int)pBoneID];
        }

        public Transform GetBone(TallenorRoleBoneID pBoneID)
        {
            return transform.FindNode(GetBoneName(pBoneID), true);
        }

        public SkinnedMeshRenderer GetRenderer(TallenorRoleRendererID pRendererID)
        {
            return Array.Find(GetComponentsInChildren<SkinnedMeshRenderer>(true), renderer => renderer.name == pRendererID.ToString());
        }
    }
}
