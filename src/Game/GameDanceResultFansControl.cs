/*
 * Chooses which of two results panels to show from the current role, and hands out that panel's
 * score transforms and particle systems. Start must run before any getter or UpdateUI is called,
 * since until then the chosen panel is null. UpdateUI pulses the player's or the battler's score
 * and then refreshes the panel's fan figures.
 */
using UnityEngine;
using ZenmeNia;
namespace Game
{
    public class GameDanceResultFansControl : MonoBehaviour
    {
        [SerializeField]
        private GameDanceGlobalResultsControl m_BalletResultControl;
        [SerializeField]
        private GameDanceGlobalResultsControl m_HiphopResultControl;

        private GameDanceGlobalResultsControl m_CurResultControl;
        void Start()
        {
            GameGlobalData globalData = TallenorRoot.GetInstance<GameGlobalData>();
            m_BalletResultControl.gameObject.SetActive(false);
            m_HiphopResultControl.gameObject.SetActive(false);
            // Any role other than Ballet gets the hip-hop panel.
            if (globalData.curRole == GameRoleID.Ballet) {
                m_CurResultControl = m_BalletResultControl;
            } else {
                m_CurResultControl = m_HiphopResultControl;
            }
            m_CurResultControl.gameObject.SetActive(true);
        }

        public Transform GetPlayerGlobalScore()
        {
            return m_CurResultControl.m_PlayerScore;
        }

        public Transform GetBattlerGlobalScore()
        {
            return m_CurResultControl.m_BattlerScore;
        }

        public ParticleSystem GetPlayerParticle()
        {
            return m_CurResultControl.m_PlayerParticle;
        }
        public ParticleSystem GetBattlerParticle()
        {
            return m_CurResultControl.m_BattleParticle;
        }

        public void UpdateUI(bool isPlayer)
        {
            if (isPlayer) {
                // Grows the score to 1.4 times its size over 0.2 s, then shrinks it back to normal
                // size over 0.1 s.
                LeanTween.scale(m_CurResultControl.m_PlayerScore.gameObject, Vector3.one * 1.4f, 0.2f).setOnComplete(() => {
                    LeanTween.scale(m_CurResultControl.m_PlayerScore.gameObject, Vector3.one, 0.1f);
                });
            } else {
                LeanTween.scale(m_CurResultControl.m_BattlerScore.gameObject, Vector3.one * 1.4f, 0.2f).setOnComplete(() => {
                    LeanTween.scale(m_CurResultControl.m_BattlerScore.gameObject, Vector3.one, 0.1f);
                });
            }

            // Runs at once rather than after the pulse, so the new figures appear while the score
            // is still growing.
            m_CurResultControl.UpdateUI();
        }
    }
}
