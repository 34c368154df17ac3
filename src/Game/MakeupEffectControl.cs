/*
 * Collects the MakeupEffectItem components under this object when it starts, sorting them into
 * near and far lookups keyed by category. It keeps a camera state set from outside and starts one
 * particle system, assigned in the Inspector, when Play is called.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
    public class MakeupEffectControl : MonoBehaviour
    {
        MakeupEffectState m_CameraState;
        Dictionary<TallenorMakeupCategory, MakeupEffectItem> m_EffectDict_Near;
        Dictionary<TallenorMakeupCategory, MakeupEffectItem> m_EffectDict_Far;
        [SerializeField]
        ParticleSystem m_Particle;
        void Start()
        {
            m_EffectDict_Near = new Dictionary<TallenorMakeupCategory, MakeupEffectItem>();
            m_EffectDict_Far = new Dictionary<TallenorMakeupCategory, MakeupEffectItem>();
            // GetComponentsInChildren includes this object and its active descendants.
            // Dictionary.Add throws if two items share both category and state, and items whose
            // state is neither Far nor Near are skipped.
            MakeupEffectItem[] items = GetComponentsInChildren<MakeupEffectItem>();
            foreach (var item in items)
            {
                if (item.state == MakeupEffectState.Far)
                {
                    m_EffectDict_Far.Add(item.category, item);
                }
                else if (item.state == MakeupEffectState.Near)
                {
                    m_EffectDict_Near.Add(item.category, item);
                }
            }
        }
        public void SetCameraState(MakeupEffectState state)
        {
            m_CameraState = state;
        }
        public void Play(TallenorMakeupCategory category)
        {
            // Starts the Inspector-assigned particle system.
            m_Particle.Play();
        }
    }
}
