using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// A guide hand that taps on a spot (ShowHandClick) and a finger that drags from one point to
    /// another (ShowFinger), each loaded once under this object.
    /// </summary>
    public class CCGuideManager : MonoBehaviour
    {
        GameObject m_Hand;
        GameObject m_Finger;

        public static CCGuideManager Create(Transform parent)
        {
            return TallenorLoad.InstantiateOrCreate<CCGuideManager>("CCGuideManager", parent);
        }

        public void ShowHandClick(Vector3 worldPos)
        {
            if (m_Hand == null)
            {
                m_Hand = TallenorLoad.InstantiateOrCreate("GuideHand", transform);
            }
            LeanTween.cancel(m_Hand);
            m_Hand.SetActive(true);
            m_Hand.transform.position = worldPos;
            m_Hand.transform.localScale = Vector3.one;
            LeanTween.scale(m_Hand, Vector3.one * 0.8f, 0.4f).setLoopPingPong();
        }

        public void Hide()
        {
            if (m_Hand != null)
            {
                LeanTween.cancel(m_Hand);
                m_Hand.SetActive(false);
            }
        }

        /// <summary>
        /// The finger repeats the drag from start to end, or goes back and forth with pingPong.
        /// </summary>
        public void ShowFinger(Vector3 from, Vector3 to, bool pingPong)
        {
            if (m_Finger == null)
            {
                m_Finger = TallenorLoad.InstantiateOrCreate("GuideFinger", transform);
            }
            LeanTween.cancel(m_Finger);
            m_Finger.SetActive(true);
            m_Finger.transform.position = from;
            LTDescr move = LeanTween.move(m_Finger, to, 1f);
            if (pingPong)
            {
                move.setLoopPingPong();
            }
            else
            {
                move.setLoopClamp();
            }
        }

        public void HideFinger()
        {
            if (m_Finger != null)
            {
                LeanTween.cancel(m_Finger);
                m_Finger.SetActive(false);
            }
        }
    }
}
