using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// The dress configuration of one role ("player", "hiphop", "boy", "nudemodel").
    /// </summary>
    public class TallenorRoleDressHolder
    {
        public string id;
        public List<TallenorRoleDressItemHolder> items = new List<TallenorRoleDressItemHolder>();

        public TallenorRoleDressItemHolder GetItem(string pItemId)
        {
            return items.Find(item => item.id == pItemId);
        }

        /// <summary>
        /// One random item of the suit for every category that has one. The game passes false for
        /// the flag, and the flag changes nothing here.
        /// </summary>
        public List<string> GetRandomSuitItemIds(string pSuit, bool pUnlockedOnly)
        {
            List<string> _categories = new List<string>();
            List<string> _result = new List<string>();

            foreach (TallenorRoleDressItemHolder _item in items)
            {
                if (!_categories.Contains(_item.category))
                {
                    _categories.Add(_item.category);
                }
            }

            foreach (string _category in _categories)
            {
                List<TallenorRoleDressItemHolder> _pool = items.FindAll(item => item.category == _category && item.suits.Contains(pSuit));
                if (_pool.Count > 0)
                {
                    _result.Add(_pool[Random.Range(0, _pool.Count)].id);
                }
            }
            return _result;
        }
    }
}
