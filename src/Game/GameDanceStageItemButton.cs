using TabTale;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An item of a stage design tab. A tap on an open item chooses it through the item signal
	/// (with true) and marks it as the tab's selected item; the item already selected is applied
	/// without a tap (with false) when the tab opens. The lock follows m_LockType: an RV item opens
	/// until the scene is left after a rewarded video, an IAP item once the Dancepack is bought.
	/// </summary>
	public class GameDanceStageItemButton : TallenorUINormalButton
	{
		public Image m_Icon;
		public GameObject m_SelectMark;
		public GameObject m_LockMark;

		GameDanceStageUIControl m_Owner;

		[Inject]
		public GameDanceData danceData{ get; set; }
		[Inject]
		public GameItemStateModel itemStateModel{ get; set; }
		[Inject]
		public RequestRewardedAdsSignal requestRvSignal{ get; set; }
		[Inject]
		public RewardedAdResultSignal rvResultSignal{ get; set; }
		[Inject]
		public TallenorStoreUpdateStateSignal storeUpdateSignal{ get; set; }

		public GameDanceStageItemData DanceStageItemData{ get; private set; }

		string ItemKey{
			get{ return string.Format ("DanceStage_{0}_{1}", DanceStageItemData.CategoryID, DanceStageItemData.m_Index); }
		}

		public bool IsLocked{
			get{
				switch (DanceStageItemData.m_LockType) {
				case TallenorLockType.RV:
					return !itemStateModel.IsTempUnlocked (ItemKey);
				case TallenorLockType.IAP:
					return !TallenorStoreControl.Instance.IsPurchased (TallenorStoreID.Dancepack);
				}
				return false;
			}
		}

		public static GameDanceStageItemButton Create(GameDanceStageUIControl pOwner, string pPrefabPath, GameDanceStageItemData pData, Transform pParent){
			GameDanceStageItemButton _button = TallenorLoad.InstantiateOrCreate<GameDanceStageItemButton> (pPrefabPath, pParent);
			_button.m_Owner = pOwner;
			_button.DanceStageItemData = pData;
			if (_button.m_Icon != null) {
				_button.m_Icon.sprite = Resources.Load<Sprite> (pData.m_IconPath);
			}
			_button.ChangeStatus ();
			if (pData.m_Select) {
				pOwner.danceData.stageItemBtnClickSignal.Dispatch (_button, false);
			}
			return _button;
		}

		protected override void AddListeners(){
			base.AddListeners ();
			danceData.stageItemBtnClickSignal.AddListener (OnItemClick);
			rvResultSignal.AddListener (OnRewardedAdResult);
			storeUpdateSignal.AddListener (ChangeStatus);
		}

		protected override void RemoveListeners(){
			danceData.stageItemBtnClickSignal.RemoveListener (OnItemClick);
			rvResultSignal.RemoveListener (OnRewardedAdResult);
			storeUpdateSignal.RemoveListener (ChangeStatus);
			base.RemoveListeners ();
		}

		public void ChangeStatus(){
			if (m_SelectMark != null) {
				m_SelectMark.SetActive (DanceStageItemData.m_Select);
			}
			if (m_LockMark != null) {
				m_LockMark.SetActive (IsLocked);
			}
		}

		protected override void OnClick(){
			if (!IsLocked) {
				Choose ();
			} else if (DanceStageItemData.m_LockType == TallenorLockType.RV) {
				requestRvSignal.Dispatch (new GameElementData (GameElementType.State, ItemKey, 0));
			}
		}

		void Choose(){
			danceData.stageItemBtnClickSignal.Dispatch (this, true);
			// The song picker entry shows the Next button only once a song plays.
			if (!IsSongPicker (this)) {
				m_Owner.ShowNextButton ();
			}
		}

		void OnRewardedAdResult(bool pWatched, GameElementData pData){
			if (pWatched && pData.key == ItemKey) {
				itemStateModel.TempUnlockItem (ItemKey);
				ChangeStatus ();
				Choose ();
			}
		}

		/// <summary>
		/// A tapped item of this tab becomes its only selected item; the song picker entry is
		/// marked by the stage UI once the picked song plays.
		/// </summary>
		void OnItemClick(GameDanceStageItemButton pButton, bool pIsClick){
			if (!pIsClick || pButton.DanceStageItemData.CategoryID != DanceStageItemData.CategoryID || IsSongPicker (pButton)) {
				return;
			}
			DanceStageItemData.m_Select = pButton == this;
			ChangeStatus ();
		}

		static bool IsSongPicker(GameDanceStageItemButton pButton){
			return pButton.DanceStageItemData.CategoryID == DanceStageCategory.DanceStage_Musics && pButton.DanceStageItemData.m_Index == 0;
		}
	}
}
