using System.Collections.Generic;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A move in the list of the slot being filled. A tap on an open move sends it with its slot
	/// through the skill signal (the slot takes it and the scene previews it). The lock follows
	/// m_LockType: an RV move opens until the scene is left after a rewarded video, an IAP move once
	/// Allmoves (or the Dancepack) is bought; a move tied to a board opens the board popup instead.
	/// </summary>
	public class GameDanceSkillListItemButton : TallenorUINormalButton
	{
		const string PrefabPath = "DanceSkill/DanceSkill_ListItemPrefabs";

		public Image m_Icon;
		public GameObject m_SelectMark;
		public GameObject m_LockMark;

		GameDanceSelectSkillItemButton m_Slot;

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

		public GameSkillsData DanceSkillData{ get; private set; }

		string ItemKey{
			get{ return string.Format ("DanceSkill_{0}_{1}", DanceSkillData.moveGroup, DanceSkillData.m_Index); }
		}

		public bool IsLocked{
			get{
				switch (DanceSkillData.m_LockType) {
				case TallenorLockType.RV:
					return !itemStateModel.IsTempUnlocked (ItemKey);
				case TallenorLockType.IAP:
					return !TallenorStoreControl.Instance.IsPurchased (TallenorStoreID.Allmoves);
				}
				return false;
			}
		}

		public static GameDanceSkillListItemButton Create(GameSkillsData pSkillData, GameDanceSelectSkillItemButton pSlot, Transform pParent){
			GameDanceSkillListItemButton _button = TallenorLoad.InstantiateOrCreate<GameDanceSkillListItemButton> (PrefabPath, pParent);
			_button.DanceSkillData = pSkillData;
			_button.m_Slot = pSlot;
			if (_button.m_Icon != null) {
				_button.m_Icon.sprite = Resources.Load<Sprite> (pSkillData.m_IconPath);
			}
			_button.ChangeStatus ();
			return _button;
		}

		protected override void AddListeners(){
			base.AddListeners ();
			rvResultSignal.AddListener (OnRewardedAdResult);
			storeUpdateSignal.AddListener (ChangeStatus);
		}

		protected override void RemoveListeners(){
			rvResultSignal.RemoveListener (OnRewardedAdResult);
			storeUpdateSignal.RemoveListener (ChangeStatus);
			base.RemoveListeners ();
		}

		public void ChangeStatus(){
			if (m_SelectMark != null) {
				m_SelectMark.SetActive (m_Slot.curSkillData == DanceSkillData);
			}
			if (m_LockMark != null) {
				m_LockMark.SetActive (IsLocked);
			}
		}

		protected override void OnClick(){
			if (IsLocked) {
				if (DanceSkillData.m_LockType == TallenorLockType.RV) {
					requestRvSignal.Dispatch (new GameElementData (GameElementType.State, ItemKey, 0));
				}
			} else if (DanceSkillData.lockSkateboard) {
				danceData.relatedSkateboards = new List<string> (DanceSkillData.relatedSkateboards);
				TallenorMainController.ShowPopup ("DanceUnlockSkateboardPopup", IModalMaskType.Masked);
			} else {
				danceData.skillItemBtnClickSignal.Dispatch (this, m_Slot);
			}
		}

		void OnRewardedAdResult(bool pWatched, GameElementData pData){
			if (pWatched && pData.key == ItemKey) {
				itemStateModel.TempUnlockItem (ItemKey);
				ChangeStatus ();
				danceData.skillItemBtnClickSignal.Dispatch (this, m_Slot);
			}
		}
	}
}
