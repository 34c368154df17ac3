/*
 * Keeps one group's unlocks in two sets: purchases in T's purchasedItems, read from PlayerPrefs at
 * construction and saved as JSON under the state name on each new purchase, and rewarded-video
 * unlocks held only in memory. The two are checked separately.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// Item lock states of one group: purchases are saved with PlayerPrefs under the state name;
    /// rewarded-video unlocks last until ClearTempUnlockFlags.
    /// </summary>
    public class TallenorLockableStateModel<T> : ITallenorLockStateModel where T : TallenorLockableStateData, new()
    {
        T m_Data;
        List<string> m_TempUnlocked = new List<string>();

        public TallenorLockableStateModel()
        {
            // A fresh T supplies the default data and the state name used as the save key; without
            // a saved string that default stays.
            m_Data = (T)new T().Create();
            string _json = PlayerPrefs.GetString(m_Data.GetStateName(), string.Empty);
            if (_json.Length > 0)
            {
                m_Data = JsonMapper.ToObject<T>(_json);
            }
        }

        public void TempUnlockItem(string itemId)
        {
            if (!m_TempUnlocked.Contains(itemId))
            {
                m_TempUnlocked.Add(itemId);
            }
        }

        public bool IsTempUnlocked(string itemId)
        {
            return m_TempUnlocked.Contains(itemId);
        }

        public void ClearTempUnlockFlags()
        {
            m_TempUnlocked.Clear();
        }

        public void PurchaseItem(string itemId)
        {
            // A repeat id is ignored and skips the save, so each id is stored at most once.
            if (IsItemPurchased(itemId))
            {
                return;
            }
            m_Data.purchasedItems.Add(itemId);
            PlayerPrefs.SetString(m_Data.GetStateName(), JsonMapper.ToJson(m_Data));
            PlayerPrefs.Save();
        }

        public bool IsItemPurchased(string itemId)
        {
            return m_Data.purchasedItems.Contains(itemId);
        }
    }
}
