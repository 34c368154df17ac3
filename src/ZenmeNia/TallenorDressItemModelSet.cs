using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// A dress item worn by a role: its configuration and the renderers of its model.
    /// </summary>
    public class TallenorDressItemModelSet
    {
        public TallenorRoleDressItemHolder ItemHolder;
        public SkinnedMeshRenderer[] ItemRenderers;

        public bool IsActive
        {
            get { return ItemRenderers[0].gameObject.activeSelf; }
        }
    }
}
