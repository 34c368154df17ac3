using System.Collections.Generic;
using Game;

namespace ZenmeNia
{
    /// <summary>
    /// The store catalogue: one product key per store ID, and the bundles a subclass lists in GetSlot.
    /// </summary>
    public class TallenorStoreConfigData : ITallenorStoreConfigData
    {
        Dictionary<TallenorStoreID, string> m_StoreKeys = new Dictionary<TallenorStoreID, string>();

        protected void AddItem(TallenorStoreID pID, string pKey)
        {
            m_StoreKeys.Add(pID, pKey);
        }

        public string GetStoreKey(TallenorStoreID ID)
        {
            string _key;
            m_StoreKeys.TryGetValue(ID, out _key);
            return _key;
        }

        public List<string> GetStoreKeyList()
        {
            return new List<string>(m_StoreKeys.Values);
        }

        public virtual Dictionary<TallenorStoreID, List<TallenorStoreID>> GetSlot()
        {
            return new Dictionary<TallenorStoreID, List<TallenorStoreID>>();
        }
    }
}
