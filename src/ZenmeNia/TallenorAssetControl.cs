using LitJson;
using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// Gives the configuration files the game ships under Resources, loaded on first use.
    /// </summary>
    public class TallenorAssetControl
    {
        TallenorConfigHolder m_ConfigHolder;

        public TallenorConfigHolder ConfigHolder
        {
            get
            {
                if (m_ConfigHolder == null)
                {
                    m_ConfigHolder = JsonMapper.ToObject<TallenorConfigHolder>(Resources.Load<TextAsset>("config/dress_config").text);
                }
                return m_ConfigHolder;
            }
        }
    }
}
