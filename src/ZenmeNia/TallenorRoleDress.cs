using System;
using System.Collections.Generic;
using Game;
using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// The dress a role wears, one item per category, each a model under the role's body bone.
    /// </summary>
    public class TallenorRoleDress : MonoBehaviour
    {
        public TallenorRoleDressHolder DressHolder;
        public TallenorRoleBody Body;
        List<TallenorDressItemModelSet> m_Items = new List<TallenorDressItemModelSet>();

        /// <summary>
        /// Puts on the configured items, each replacing the worn item of its category; unknown ids
        /// are skipped.
        /// </summary>
        public void AddDressItem(List<string> pItemIds, Action pOnFinished)
        {
            foreach (string _itemId in pItemIds)
            {
                TallenorRoleDressItemHolder _holder = DressHolder.GetItem(_itemId);
                if (_holder == null)
                {
                    continue;
                }

                foreach (TallenorDressItemModelSet _worn in GetDressItemsByCategory(_holder.category))
                {
                    Destroy(_worn.ItemRenderers[0].gameObject);
                    m_Items.Remove(_worn);
                }

                SkinnedMeshRenderer _renderer = TallenorRoleControl.CreateRenderer(Body.GetBone(TallenorRoleBoneID.Body), _holder.id);
                TallenorDressItemModelSet _modelSet = new TallenorDressItemModelSet();
                _modelSet.ItemHolder = _holder;
                _modelSet.ItemRenderers = new SkinnedMeshRenderer[] { _renderer };
                m_Items.Add(_modelSet);
            }

            if (pOnFinished != null)
            {
                pOnFinished();
            }
        }

        public List<TallenorDressItemModelSet> GetDressItemsByCategory(string pCategory)
        {
            return m_Items.FindAll(item => item.ItemHolder.category == pCategory);
        }
    }
}
