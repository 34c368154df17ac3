using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// A role's ground shadow; it follows the role and, once frozen, keeps a fixed height.
    /// </summary>
    public class TallenorRoleShadow : MonoBehaviour
    {
        bool m_FreezeY;
        float m_FreezeYValue;

        public void EnableFollowFreezeY(float pY)
        {
            m_FreezeY = true;
            m_FreezeYValue = pY;
        }

        void LateUpdate()
        {
            if (m_FreezeY)
            {
                Vector3 _pos = transform.position;
                _pos.y = m_FreezeYValue;
                transform.position = _pos;
            }
        }
    }
}
