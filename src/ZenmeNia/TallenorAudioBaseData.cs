using System.Collections.Generic;
using Game;
using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// The sound registry: each TallenorAudioID maps to one or more clip paths; a subclass fills it
    /// in InitAudioDatas, which runs when the registry is made.
    /// </summary>
    public abstract class TallenorAudioBaseData : ITallenorAudioData
    {
        Dictionary<TallenorAudioID, string[]> m_AudioDatas = new Dictionary<TallenorAudioID, string[]>();

        protected TallenorAudioBaseData()
        {
            InitAudioDatas();
        }

        public abstract void InitAudioDatas();

        protected void AddAudioData(TallenorAudioID pAudioId, string[] pAudioNames)
        {
            m_AudioDatas[pAudioId] = pAudioNames;
        }

        /// <summary>
        /// Returns one of the id's clips at random, or null for an id with none.
        /// </summary>
        public string GetAudioName(TallenorAudioID audioId)
        {
            string[] _names;
            if (!m_AudioDatas.TryGetValue(audioId, out _names))
            {
                return null;
            }
            return _names[Random.Range(0, _names.Length)];
        }
    }
}
