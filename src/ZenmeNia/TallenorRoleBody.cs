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
        public Transform GetBone(TallenorRoleBoneID pBoneID)
        {
            return transform.FindNode(pBoneID.ToString(), true);
        }

        public SkinnedMeshRenderer GetRenderer(TallenorRoleRendererID pRendererID)
        {
            return Array.Find(GetComponentsInChildren<SkinnedMeshRenderer>(true), renderer => renderer.name == pRendererID.ToString());
        }
    }
}
