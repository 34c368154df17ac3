/*
 * Remembers the chosen texture index for the Eyebrow and Eyecolor categories in one shared, lazily
 * created instance. The UI can record a pick and ask whether a given item is the current one.
 * Writes for any other category are ignored, and queries about them report false, or -1 for
 * GetTextureIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
    public class MakeupRoleData
    {
        static MakeupRoleData _this;
        /// <summary>
        /// Created on first access. The constructor is public, so separate instances with their own
        /// data can also exist.
        /// </summary>
        public static MakeupRoleData Instance
        {
            get
            {
                if (null == _this)
                {
                    _this = new MakeupRoleData();
                }
                return _this;
            }
        }
        /// <summary>
        /// Both categories start at index 0, so item 0 counts as chosen before any SetData call.
        /// </summary>
        Dictionary<TallenorMakeupCategory, int> m_SavaData;
        public MakeupRoleData()
        {
            m_SavaData = new Dictionary<TallenorMakeupCategory, int>();
            m_SavaData.Add(TallenorMakeupCategory.Eyebrow, 0);
            m_SavaData.Add(TallenorMakeupCategory.Eyecolor, 0);
        }
        public void SetData(TallenorMakeupCategory category, int textureIndex)
        {
            if (category != TallenorMakeupCategory.Eyebrow && category != TallenorMakeupCategory.Eyecolor)
            {
                return;
            }
            if (m_SavaData.ContainsKey(category))
            {
                m_SavaData[category] = textureIndex;
            }
            else
            {
                m_SavaData.Add(category, textureIndex);
            }
        }

        public bool ContainsData(TallenorMakeupCategory category, int textureIndex)
        {
            if (category != TallenorMakeupCategory.Eyebrow && category != TallenorMakeupCategory.Eyecolor)
            {
                return false;
            }
            if (!m_SavaData.ContainsKey(category))
            {
                return false;
            }
            // For example, after SetData(Eyebrow, 3), asking about (Eyebrow, 3) gives true and
            // (Eyebrow, 0) gives false.
            return m_SavaData[category] == textureIndex ? true : false;
        }

        public void SetData(TallenorMakeupItemData data)
        {
            SetData(data.Category, data.m_Index);
        }
        public bool ContainsData(TallenorMakeupItemData data)
        {
            if (null == data)
            {
                return false;
            }
            return ContainsData(data.Category, data.m_Index);
        }
        public int GetTextureIndex(TallenorMakeupCategory category)
        {
            if (!m_SavaData.ContainsKey(category))
            {
                // Returns -1 for categories that are not tracked, such as Cheek, and 0 for Eyebrow
                // or Eyecolor before any pick.
                return -1;
            }
            return m_SavaData[category];
        }
    }
}
