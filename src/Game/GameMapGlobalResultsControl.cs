/*
 * Shows the fan counts of the Ballet and HipHop roles side by side. It fills two bar images in
 * proportion to each role's share, gives the leader a crown, and slides a VS marker to the viewed
 * role's share. The view is hidden by scaling it to zero unless its configured role is the current
 * one, and it re-checks this on each role-change signal. UpdateUI runs once on Start.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using UnityEngine.UI;
using ZenmeNia;
using TabTale;

namespace Game
{
	public class GameMapGlobalResultsControl : GameView 
	{
		[SerializeField]
		private Text m_BalletScore;
		[SerializeField]
		private Text m_HipHopScore;

		[SerializeField]
		private GameObject m_BalletCrown;
		[SerializeField]
		private GameObject m_HiphopCrown;


		[SerializeField]
		private Image m_BalletImage;
		[SerializeField]
		private Image m_HiphopImage;

		[SerializeField]
		private Image m_VSImage;

		[SerializeField]
		private GameRoleID m_RoleID = GameRoleID.Ballet;


        [Inject]
        public GameGlobalData globalData { get; set; }

        [Inject]
        public GameCurrentRoleChangeSignal CurRoleChange { get; set; }
			
		protected override void AddListeners()
		{
			base.AddListeners();
			CurRoleChange.AddListener (RoleChange);
		}

		protected override void RemoveListeners()
		{
			CurRoleChange.RemoveListener (RoleChange);
			base.RemoveListeners();
		}

		void RoleChange()
		{
			if(m_RoleID != globalData.curRole){
				// Scaling to zero hides the view while leaving the object active, so its listeners
				// stay registered.
				transform.localScale = Vector3.zero;
			}
			else{
				transform.localScale = Vector3.one;
			}
		}

		protected override void Start()
		{
			base.Start ();
			RoleChange ();

			UpdateUI ();
		}

		public void UpdateUI(){
			GameRoleDB BalletDB = globalData.roleInfos(GameRoleID.Ballet);
			GameRoleDB HiPHopDB = globalData.roleInfos(GameRoleID.HipHop);

			float bScore = BalletDB.fans;
			float hhScore = HiPHopDB.fans;

			m_BalletScore.text = bScore.ToString();
			m_HipHopScore.text = hhScore.ToString();

			bool bWin = bScore > hhScore;

			m_BalletCrown.SetActive (bWin);
			m_HiphopCrown.SetActive (!bWin);

			// On a tie, including both roles at zero fans, neither role gets a crown, even though
			// the line above gave one to HipHop.
			if (bScore == hhScore) {
				m_BalletCrown.SetActive (false);
				m_HiphopCrown.SetActive (false);
			}

			float bP, hhP;

			// The tie branch also stops the shares below from dividing zero by zero when both
			// counts are 0.
			if (bScore == hhScore) {
				bP = 0.5f;
				hhP = 0.5f;
			} else {
				bP = bScore/(bScore+hhScore);
				hhP = hhScore/(bScore+hhScore);
			}

			m_BalletImage.fillAmount = bP;
			m_HiphopImage.fillAmount = hhP;

			// Maps a share from 0 to 1 onto local X from -175 to 215; for example, a share of 0.5
			// gives -175 + 195 = 20. The HipHop view uses its own share instead.
			float pos = -175f+390f *bP;
			if (m_RoleID == GameRoleID.HipHop) {
				pos = -175f+390f *hhP;
			}

			m_VSImage.transform.SetLocal_X (pos);
			m_VSImage.GetComponentInChildren<ParticleSystem> ().Play ();
		}


	}
}
