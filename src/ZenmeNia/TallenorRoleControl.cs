using Game;
using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// Holds the roles of the scene and builds a role from its dress configuration.
    /// </summary>
    public class TallenorRoleControl : MonoBehaviour
    {
        public TallenorRoleEntity CurRole { get; set; }

        /// <summary>
        /// Builds a role of pRoleInfo's dress configuration under pParent (or this control), wearing
        /// the configuration's "default" suit.
        /// </summary>
        public TallenorRoleEntity CreateTempRole(string pRoleInfo, string pName, Transform pParent = null, bool pWithShadow = true)
        {
            GameObject _roleObj = new GameObject(pName);
            _roleObj.transform.SetParent(pParent != null ? pParent : transform, false);

            // The animated model is a child, so the scenes move the role through the animator's parent.
            Transform _model = CreateChild(_roleObj.transform, "model");
            Transform _bone = _model;
            foreach (TallenorRoleBoneID _boneID in new TallenorRoleBoneID[] { TallenorRoleBoneID.Root, TallenorRoleBoneID.Body, TallenorRoleBoneID.Head })
            {
                _bone = CreateChild(_bone, TallenorRoleBody.GetBoneName(_boneID));
            }
            foreach (TallenorRoleRendererID _rendererID in new TallenorRoleRendererID[] { TallenorRoleRendererID.Head, TallenorRoleRendererID.EyeBall, TallenorRoleRendererID.EyeBrow, TallenorRoleRendererID.Eyelash })
            {
                CreateRenderer(_bone, _rendererID.ToString());
            }
            CreateRenderer(_bone.parent, TallenorRoleRendererID.Body.ToString());

            TallenorRoleEntity _role = _roleObj.AddComponent<TallenorRoleEntity>();
            _role.Body = _roleObj.AddComponent<TallenorRoleBody>();
            _role.Animation = _roleObj.AddComponent<TallenorRoleAnimation>();
            _role.Animation.animator = _model.gameObject.AddComponent<Animator>();
            if (pWithShadow)
            {
                _role.Shadow = CreateChild(_roleObj.transform, "Shadow").gameObject.AddComponent<TallenorRoleShadow>();
            }

            _role.Dress = _roleObj.AddComponent<TallenorRoleDress>();
            _role.Dress.Body = _role.Body;
            _role.Dress.DressHolder = TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder.GetRoleDressHolder(pRoleInfo);
            _role.Dress.AddDressItem(_role.Dress.DressHolder.GetRandomSuitItemIds("default", false), null);
            return _role;
        }

        /// <summary>
        /// A model part made in code (no art): a mesh named after it and its own material.
        /// </summary>
        public static SkinnedMeshRenderer CreateRenderer(Transform pParent, string pName)
        {
            SkinnedMeshRenderer _renderer = CreateChild(pParent, pName).gameObject.AddComponent<SkinnedMeshRenderer>();
            _renderer.sharedMaterial = new Material(Shader.Find("Standard"));
            _renderer.sharedMesh = new Mesh();
            _renderer.sharedMesh.name = pName;
            return _renderer;
        }

        static Transform CreateChild(Transform pParent, string pName)
        {
            Transform _child = new GameObject(pName).transform;
            _child.SetParent(pParent, false);
            return _child;
        }
    }
}
