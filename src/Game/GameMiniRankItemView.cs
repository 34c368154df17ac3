/*
 * Displays one row of the mini ranking. InitInfo shows a medal object for ranks 1 to 3 or the rank
 * number otherwise, highlights the background for the player's own row and sets the name. The row
 * also listens to the injected role-name-change signal and renames itself only when it holds the
 * player's data.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using TabTale;

namespace Game
{
    public class GameMiniRankItemView : GameView
    {
        [SerializeField]
        private Image m_MainRoleBg;
        [SerializeField]
        private GameObject m_FirstNum;
        [SerializeField]
        private GameObject m_SecondNum;
        [SerializeField]
        private GameObject m_ThirdNum;

        [SerializeField]
        private Text m_RankText;
        [SerializeField]
        private Text m_PlayerName;

        private GameRankItemData mItemData;

        [Inject]
        public RoleNameChangeSignal mRoleNameChangeSignal { get; set; }

        public void InitInfo(int pIndex, GameRankItemData pData)
        {
            mItemData = pData;
            if (pIndex == 1)
            {
                m_FirstNum.SetActive(pIndex == 1);
            }
            else if (pIndex == 2)
            {
                m_SecondNum.SetActive(pIndex == 2);
            }
            else if (pIndex == 3)
            {
                m_ThirdNum.SetActive(pIndex == 3);
            }
            else
            {
                m_RankText.gameObject.SetActive(true);
                m_RankText.text = pIndex.ToString();
            }
            // mainRole drives both this background highlight and whether later rename signals
            // apply to the row.
            m_MainRoleBg.enabled = pData.mainRole;
            m_PlayerName.text = pData.name;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            mRoleNameChangeSignal.AddListener(OnMainNameChange);
        }

        protected override void RemoveListeners()
        {
            mRoleNameChangeSignal.RemoveListener(OnMainNameChange);
            base.RemoveListeners();
        }

        private void OnMainNameChange(string pName)
        {
            // mItemData stays null until InitInfo runs, so a rename arriving before that is
            // ignored.
            if (mItemData != null && mItemData.mainRole)
            {
                m_PlayerName.text = pName;
            }
        }
    }

}
