using System.Collections.Generic;
using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The move selection: a slot on the route map for every move slot of the route in the stage
	/// (slots marked locked stay locked until Dancetime is bought), and for the slot being filled
	/// a list of the moves of its group. A move sent from the list goes into its slot;
	/// SaveSelectSkill hands the slots' moves, in slot order, to danceData and to the route. The
	/// hand tip points at the next open slot without a move.
	/// </summary>
	public class GameDanceSelectDanceUIControl : GameView
	{
		[SerializeField]
		private GameObject m_StageParent;
		[SerializeField]
		private Transform m_SlotParent;
		[SerializeField]
		private TallenorScrollControl m_SkillScroll;
		[SerializeField]
		private GameObject m_SkillListObj;
		[SerializeField]
		private DancePreviewWindow m_PreviewWindow;

		[Inject]
		public GameDanceData danceData{ get; set; }
		[Inject]
		public GameGlobalData gameGlobalData{ get; set; }

		private DanceRouteManager curRouteManager;
		private List<GameDanceSelectSkillItemButton> m_SlotButtons = new List<GameDanceSelectSkillItemButton> ();
		private List<GameDanceSkillListItemButton> m_ListButtons = new List<GameDanceSkillListItemButton> ();
		private GameDanceSelectSkillItemButton m_CurSlot;
		private CCGuideManager m_CCGuideManager;

		protected override void AddListeners(){
			base.AddListeners ();
			danceData.skillItemBtnClickSignal.AddListener (OnSkillItemClick);
			danceData.showOrHideHandTipSignal.AddListener (OnShowOrHideHandTip);
		}

		protected override void RemoveListeners(){
			danceData.skillItemBtnClickSignal.RemoveListener (OnSkillItemClick);
			danceData.showOrHideHandTipSignal.RemoveListener (OnShowOrHideHandTip);
			base.RemoveListeners ();
		}

		public void Init(){
			curRouteManager = m_StageParent.GetComponentInChildren<DanceRouteManager> ();
			m_SlotParent.RemoveAllChildren ();
			m_SkillScroll.Clear ();
			m_SlotButtons.Clear ();
			m_ListButtons.Clear ();
			m_CurSlot = null;
			bool _dancetime = gameGlobalData.IsPurchased (TallenorStoreID.Dancetime);
			for (int i = 0; i < curRouteManager.selectSkillsList.Count; i++) {
				ReleateSelectSkillItem _item = curRouteManager.selectSkillsList [i];
				GameDanceSelectSkillItemButton _slot = GameDanceSelectSkillItemButton.Create (this, i, m_SlotParent);
				_slot.transform.localPosition = _item.localPos;
				_slot.moveGroup = _item.moveGroup;
				_slot.SetLock (_item.isLock && !_dancetime);
				m_SlotButtons.Add (_slot);
			}
		}

		public void ShowSkillUI(){
			LeanTween.moveLocalX (m_SkillListObj, 0f, 0.3f);
		}

		public void HideSkillUI(){
			HideHandTip ();
			LeanTween.moveLocalX (m_SkillListObj, 450f, 0.3f);
		}

		/// <summary>
		/// Opens the list of the slot's move group, with the slot's move marked.
		/// </summary>
		public void SelectSlot(GameDanceSelectSkillItemButton pSlot){
			HideHandTip ();
			m_CurSlot = pSlot;
			m_SkillScroll.Clear ();
			m_ListButtons.Clear ();
			foreach (GameSkillsData _skill in gameGlobalData.GetDanceSkills (GameRoleID.Ballet)) {
				if (_skill.moveGroup == pSlot.moveGroup) {
					m_ListButtons.Add (GameDanceSkillListItemButton.Create (_skill, pSlot, m_SkillScroll.GridGroup.transform));
				}
			}
			m_SkillScroll.InitSize ();
			m_SkillScroll.SetGridEnable (true);
		}

		void OnSkillItemClick(GameDanceSkillListItemButton pButton, GameDanceSelectSkillItemButton pSlot){
			if (pButton == null || pSlot == null) {
				return;
			}
			pSlot.SetSkill (pButton.DanceSkillData);
			for (int i = 0; i < m_ListButtons.Count; i++) {
				m_ListButtons [i].ChangeStatus ();
			}
			ShowHandTipEffect ();
		}

		/// <summary>
		/// Previews the move of the slot being filled again.
		/// </summary>
		public void ShowCurSelectSkill(){
			if (m_CurSlot == null || m_CurSlot.curSkillData == null) {
				return;
			}
			GameDanceSkillListItemButton _button = m_ListButtons.Find (b => b.DanceSkillData == m_CurSlot.curSkillData);
			danceData.skillItemBtnClickSignal.Dispatch (_button, m_CurSlot);
		}

		public void StopCurSelectSkill(){
			m_PreviewWindow.HidePreviewWindow ();
		}

		public void ShowHandTipEffect(){
			GameDanceSelectSkillItemButton _slot = m_SlotButtons.Find (s => !s.isLock && s.curSkillData == null);
			if (_slot == null) {
				HideHandTip ();
				return;
			}
			if (m_CCGuideManager == null) {
				m_CCGuideManager = CCGuideManager.Create (transform);
			}
			m_CCGuideManager.ShowHandClick (_slot.transform.position);
		}

		void HideHandTip(){
			if (m_CCGuideManager != null) {
				m_CCGuideManager.Hide ();
			}
		}

		void OnShowOrHideHandTip(bool pShow){
			if (pShow) {
				ShowHandTipEffect ();
			} else {
				HideHandTip ();
			}
		}

		/// <summary>
		/// The show and its replays read SelectSkills[i] as the move of slot i, so the moves are
		/// taken in slot order up to the first slot left without one.
		/// </summary>
		public void SaveSelectSkill(){
			danceData.SelectSkills.Clear ();
			for (int i = 0; i < m_SlotButtons.Count && m_SlotButtons [i].curSkillData != null; i++) {
				danceData.AddSelectSkill (m_SlotButtons [i].curSkillData);
				curRouteManager.SetSelectSkillToRoute (m_SlotButtons [i].curSkillData, i);
			}
		}

		public void DestroySelf(){
			Destroy (gameObject);
		}
	}
}
