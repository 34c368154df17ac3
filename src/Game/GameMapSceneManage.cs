using System.Collections;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The map scene. After loading it hides the HUD the guide keeps hidden and plays the map guide.
	/// A tap on the character (while TapEnable) brings the scene buttons up one after another and
	/// points the running guide at its button; a tap elsewhere hides them. Dragging the map moves
	/// the background camera; the leaderboard button opens the rank popup and the open contest door
	/// enters the contest.
	/// </summary>
	public class GameMapSceneManage : GameGenericSceneBase, IPointerClickHandler, IDragHandler
	{
		const string RoleButtonKey = "Map_Role";
		const string RankButtonKey = "Map_Rank";
		const string ContestButtonKey = "Map_Contest";

		[SerializeField]
		private Camera m_BGCamera;

		/// <summary>
		/// The guide turns character taps off while its talks play.
		/// </summary>
		public bool TapEnable{ get; set; }

		public bool mSceneEnterAniming;
		public bool mSceneEnterShowed;

		private MapGuideControl m_MapGuide;
		private GameSceneEnterBtnControl[] m_SceneEnterBtns;

		protected override void Start()
		{
			m_MapGuide = GetComponentInChildren<MapGuideControl> (true);
			m_SceneEnterBtns = GetComponentsInChildren<GameSceneEnterBtnControl> (true);
			base.Start ();
		}

		protected override void initCharacter()
		{
			base.initCharacter ();
			GameMapHeadTipView _headTip = GetComponentInChildren<GameMapHeadTipView> (true);
			if (_headTip != null) {
				_headTip.SetBone (m_CurRole.Body.GetBone (TallenorRoleBoneID.Head));
			}
		}

		/// <summary>
		/// Taps are on unless the guide's step turns them off; without a guide step the hint hand
		/// starts, and it starts again when a story talk ends. Pending new stars bring the scene
		/// buttons up, so the stars fly to the bar without a tap, unless a guide step points at a
		/// scene button: then they wait for that guide's character tap.
		/// </summary>
		protected override void OnLoadingFinished()
		{
			base.OnLoadingFinished ();
			TapEnable = true;
			m_MapGuide.OnGuideFinished = m_MapGuide.StartAutoTip;
			m_MapGuide.HideUI ();
			if (!m_MapGuide.PlayGuide ()) {
				m_MapGuide.StartAutoTip ();
			}
			if (GlobalData.haveNewStar && m_MapGuide.GuideSceneID == TallenorSceneID.None) {
				StartCoroutine (ShowSceneEnter ());
			}
		}

		protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string pButtonName)
		{
			base.OnButtonClickWithButtonName (button, pButtonName);
			if (pButtonName == RoleButtonKey) {
				if (TapEnable && !mSceneEnterAniming && !mSceneEnterShowed) {
					StartCoroutine (ShowSceneEnter ());
				}
			} else if (pButtonName == RankButtonKey) {
				TallenorMainController.ShowPopup ("GameRankPopup", IModalMaskType.Masked);
			} else if (pButtonName == ContestButtonKey) {
				GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Map_Click;
				TallenorMainController.EnterScene (TallenorSceneID.Dance);
			}
		}

		/// <summary>
		/// The buttons appear one after another. While a guide points at a scene, its button gets the
		/// hand and the others are darkened and switched off.
		/// </summary>
		IEnumerator ShowSceneEnter()
		{
			mSceneEnterAniming = true;
			m_MapGuide.StopAutoTip ();
			foreach (GameSceneEnterBtnControl _btn in m_SceneEnterBtns) {
				yield return StartCoroutine (_btn.ShowAppearAnim ());
			}
			mSceneEnterAniming = false;
			mSceneEnterShowed = true;

			if (m_MapGuide.GuideSceneID != TallenorSceneID.None) {
				m_MapGuide.StopGuide ();
				foreach (GameSceneEnterBtnControl _btn in m_SceneEnterBtns) {
					bool _guided = _btn.targetSceneId == m_MapGuide.GuideSceneID;
					_btn.SetSceneButtonEnable (_guided);
					if (_guided) {
						_btn.SetComponentColor (Color.white);
						_btn.PlayGuide ();
					} else {
						_btn.SetDark ();
					}
				}
			}
		}

		/// <summary>
		/// A tap on the map itself (not on a button) hides the shown scene buttons.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (!mSceneEnterShowed) {
				return;
			}
			mSceneEnterShowed = false;
			foreach (GameSceneEnterBtnControl _btn in m_SceneEnterBtns) {
				_btn.StopGuide ();
				StartCoroutine (_btn.HideAppearAnim ());
			}
			m_MapGuide.StartAutoTip ();
		}

		/// <summary>
		/// The background camera moves against the finger, measured at the character's depth, so
		/// the map under the finger follows it; the markers over the buildings follow the signal.
		/// </summary>
		public void OnDrag(PointerEventData eventData)
		{
			float _depth = m_BGCamera.WorldToScreenPoint (m_CurRole.transform.position).z;
			Vector3 _from = m_BGCamera.ScreenToWorldPoint (new Vector3 (eventData.position.x - eventData.delta.x, eventData.position.y - eventData.delta.y, _depth));
			Vector3 _to = m_BGCamera.ScreenToWorldPoint (new Vector3 (eventData.position.x, eventData.position.y, _depth));
			m_BGCamera.transform.position -= _to - _from;
			TallenorSignals.MapBuildDragSignal.Dispatch ();
		}
	}
}
