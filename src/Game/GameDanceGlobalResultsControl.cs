/*
 * Shows the fan totals of the two roles side by side: the numbers, a crown for the leader, fill
 * bars split by share, and a VS marker placed at the split. Each instance belongs to one role and
 * hides itself by scaling to zero when that role is not the current one. Start first hides or
 * shows the view, then fills the UI, and UpdateUI can be called again to refresh it.
 */
using TabTale;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class GameDanceGlobalResultsControl : GameView
    {
        [SerializeField]
        Text m_BalletScore;
        [SerializeField]
        Text m_HipHopScore;
        [SerializeField]
        GameObject m_BalletCrown;
        [SerializeField]
        GameObject m_HiphopCrown;
        [SerializeField]
        Image m_BalletImage;
        [SerializeField]
        Image m_HiphopImage;
        [SerializeField]
        Image m_VSImage;

        public Transform m_PlayerScore;
        public Transform m_BattlerScore;
        public ParticleSystem m_PlayerParticle;
        public ParticleSystem m_BattleParticle;

        [SerializeField]
        GameRoleID m_RoleID = GameRoleID.Ballet;

        [Inject]
        public GameGlobalData globalData { get; set; }
        protected override void AddListeners()
        {
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
        }


        /// <summary>
        /// Scaling to zero hides the view while keeping the object active, so UpdateUI still runs
        /// on it.
        /// </summary>
        void RoleChange()
        {
            if (m_RoleID != globalData.curRole) {
                transform.localScale = Vector3.zero;
            } else {
                transform.localScale = Vector3.one;
            }
        }

        protected override void Start()
        {
            base.Start();
            RoleChange();
            UpdateUI();
        }
        /// <summary>
        /// Each share is a role's fan count over the total: 300 and 100 fans give fills of 0.75 and
        /// 0.25.
        /// </summary>
        public void UpdateUI()
        {
            GameRoleDB bRoleDB = globalData.roleInfos(GameRoleID.Ballet);
            GameRoleDB hRoleDB = globalData.roleInfos(GameRoleID.HipHop);
            float balletScore = bRoleDB.fans;
            float hipHopScore = hRoleDB.fans;
            m_BalletScore.text = balletScore.ToString();
            m_HipHopScore.text = hipHopScore.ToString();
            // On a tie neither crown shows.
            bool isBallet = balletScore > hipHopScore;
            m_BalletCrown.SetActive(isBallet);
            m_HiphopCrown.SetActive(hipHopScore > balletScore);

            float balletFillAmount;
            float hipHopFillAmount;
            // Equal counts, including both at 0, get 0.5 each, which also keeps the division below
            // from computing 0 over 0.
            if (balletScore == hipHopScore) {
                balletFillAmount = 0.5f;
                hipHopFillAmount = 0.5f;
            } else {
                balletFillAmount = balletScore / (balletScore + hipHopScore);
                hipHopFillAmount = hipHopScore / (balletScore + hipHopScore);
            }
            m_BalletImage.fillAmount = balletFillAmount;
            m_HiphopImage.fillAmount = hipHopFillAmount;

            // The marker moves from -175 at a zero share to 215 at a full share, using this view's
            // own role. With a 0.75 ballet share it sits at 117.5 in the ballet view and at -77.5
            // in the hip-hop view.
            float vX = -175 + 390 * balletFillAmount;
            if (m_RoleID == GameRoleID.HipHop) {
                vX = -175 + 390 * hipHopFillAmount;
            }

            m_VSImage.transform.SetLocal_X(vX);
        }
    }
}
