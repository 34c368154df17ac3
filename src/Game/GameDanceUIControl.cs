using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The HUD of the run: the pause button ("DancePause") and the effect bar built from
	/// danceData's effect tabs. A tab with items opens them; a tab without items (the trails) is
	/// the effect itself. Every tapped effect plays on the dancer and is recorded with the route
	/// time in danceData.danceEffectRecordList, which the replays play back.
	/// </summary>
	public class GameDanceUIControl : GameView
	{
		[SerializeField]
		private GameObject m_PauseBtn;

		[SerializeField]
		private Transform m_CategoryParent;

		[SerializeField]
		private Transform m_ItemParent;

		[SerializeField]
		private CommonShadowControl m_ShadowControl;

		[Inject]
		public GameDanceData danceData{ get; set; }

		[Inject]
		public GameGlobalData GlobalData{ get; set; }

		[Inject]
		public TallenorRoleControl roleControl{ get; set; }

		public DancePlayEffectControl playEffectControl{ get; private set; }

		private Transform m_PlayerTrans;

		private Transform m_SkateboardTrans;

		protected override void AddListeners()
		{
			base.AddListeners ();
			danceData.effectCategoryBtnClick.AddListener (OnEffectCategoryClick);
			danceData.effectLightItemClickSignal.AddListener (OnEffectLightItemClick);
			danceData.effectInteractiveItemCliskSignal.AddListener (OnEffectInteractiveItemClick);
		}

		protected override void RemoveListeners()
		{
			danceData.effectCategoryBtnClick.RemoveListener (OnEffectCategoryClick);
			danceData.effectLightItemClickSignal.RemoveListener (OnEffectLightItemClick);
			danceData.effectInteractiveItemCliskSignal.RemoveListener (OnEffectInteractiveItemClick);
			base.RemoveListeners ();
		}

		/// <summary>
		/// Loads the effect player (its light effects paint the shadow projector), finds the dancer
		/// and the board, and builds the effect tabs; the HUD stays hidden until the run.
		/// </summary>
		public void Init()
		{
			GameObject _effectObj = TallenorLoad.Instantiate ("DancePlayEffectControl", null, TallenorLoad.TransStayOption.Non);
			playEffectControl = _effectObj.GetComponentInChildren<DancePlayEffectControl> ();
			playEffectControl.shadowMat = m_ShadowControl.GetComponentInChildren<Projector> (true).material;

			m_PlayerTrans = roleControl.CurRole.Animation.animator.transform;
			m_SkateboardTrans = FindObjectOfType<SkateboardControl> ().Animation.animator.transform;

			m_CategoryParent.RemoveAllChildren ();
			m_ItemParent.RemoveAllChildren ();
			for (int i = 0; i < danceData.danceEffectCategoryList.Count; i++) {
				GameDanceEffectCategoryData _categoryData = danceData.danceEffectCategoryList [i];
				CreateButton<GameDanceEffectCategoryButton> (_categoryData.m_ItemPrefabsPath, m_CategoryParent).DanceEffectCategoryData = _categoryData;
			}

			m_PauseBtn.SetActive (false);
			m_CategoryParent.gameObject.SetActive (false);
			m_ItemParent.gameObject.SetActive (false);
		}

		public void ShowDanceUI()
		{
			m_PauseBtn.SetActive (true);
		}

		public void HideDanceUI()
		{
			m_PauseBtn.SetActive (false);
			HideEffectCategory ();
		}

		public void ShowEffectCategory()
		{
			m_CategoryParent.gameObject.SetActive (true);
		}

		public void HideEffectCategory()
		{
			m_CategoryParent.gameObject.SetActive (false);
			m_ItemParent.gameObject.SetActive (false);
		}

		private void OnEffectCategoryClick(GameDanceEffectCategoryButton pButton)
		{
			GameDanceEffectCategoryData _categoryData = pButton.DanceEffectCategoryData;
			if (_categoryData.m_DanceItems == null) {
				PlayTrail (_categoryData.CategoryID);
				return;
			}
			m_ItemParent.RemoveAllChildren ();
			for (int i = 0; i < _categoryData.m_DanceItems.Count; i++) {
				if (_categoryData.CategoryID == DanceEffectCategory.DanceEffect_Light) {
					CreateButton<GameDanceEffectLightItemButton> (_categoryData.m_ItemPrefabsPath, m_ItemParent).DanceEffectItemData = _categoryData.m_DanceItems [i];
				} else {
					CreateButton<GameDanceEffectInteractiveItemButton> (_categoryData.m_ItemPrefabsPath, m_ItemParent).DanceEffectItemData = _categoryData.m_DanceItems [i];
				}
			}
			m_ItemParent.gameObject.SetActive (true);
		}

		/// <summary>
		/// A trail tab has no items: a tap plays one of its trails, as many as the rivals' videos use.
		/// </summary>
		private void PlayTrail(DanceEffectCategory pCategory)
		{
			int _index = GlobalData.GetRandomEffectIndex (pCategory);
			if (pCategory == DanceEffectCategory.DanceEffect_TrailHand) {
				playEffectControl.PlayHandEffectByIndex (_index, m_PlayerTrans);
			} else {
				playEffectControl.PlaySkateboardEffectByIndex (_index, m_SkateboardTrans);
			}
			RecordEffect (pCategory, _index);
		}

		/// <summary>
		/// A button from the tab's item prefab.
		/// </summary>
		private T CreateButton<T>(string pPrefabPath, Transform pParent) where T : TallenorUINormalButton
		{
			return TallenorLoad.InstantiateOrCreate<T> (pPrefabPath, pParent);
		}

		private void OnEffectLightItemClick(GameDanceEffectLightItemButton pButton)
		{
			playEffectControl.SetShadowTextureByIndex (pButton.DanceEffectItemData.m_Index);
			RecordEffect (DanceEffectCategory.DanceEffect_Light, pButton.DanceEffectItemData.m_Index);
		}

		private void OnEffectInteractiveItemClick(GameDanceEffectInteractiveItemButton pButton)
		{
			playEffectControl.PlayCheerEffectByIndex (pButton.DanceEffectItemData.m_Index);
			RecordEffect (DanceEffectCategory.DanceEffect_Interactive, pButton.DanceEffectItemData.m_Index);
		}

		/// <summary>
		/// Kept at the route's current normalized time, so the list stays in time order.
		/// </summary>
		private void RecordEffect(DanceEffectCategory pCategory, int pIndex)
		{
			GameSceneEffectData _effectData = new GameSceneEffectData ();
			_effectData.m_Time = danceData.dancePercent;
			_effectData.m_Index = pIndex;
			_effectData.m_EffectCategory = pCategory;
			danceData.danceEffectRecordList.Add (_effectData);
		}
	}
}
