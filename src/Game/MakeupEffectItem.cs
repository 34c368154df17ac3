/*
 * Tags a particle effect with a makeup category and near or far state, and plays the
 * ParticleSystem on the same object when one exists.
 */
using UnityEngine;
using ZenmeNia;

namespace Game
{
    public class MakeupEffectItem : MonoBehaviour
    {
        public TallenorMakeupCategory category;
        public MakeupEffectState state;
        ParticleSystem m_Particle;
        void Awake()
        {
            m_Particle = GetComponent<ParticleSystem>();
        }

        public void Play()
        {
            if (null != m_Particle)
            {
                m_Particle.Play();
            }
        }

    }
}
