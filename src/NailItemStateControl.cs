using Game;
using TabTale;
using ZenmeNia;

/// <summary>
/// The lock state of a nail item: free, bought for good (NailStateModel or the all-items pack) or
/// unlocked by a rewarded video until the scene is left. Work starts the unlock of a video item: it
/// asks for the video, which unlocks the item once watched.
/// </summary>
public class NailItemStateControl : ITallenorLockableStateControl
{
	NailItemData m_Data;
	NailStateModel m_StateModel;

	public NailItemStateControl(NailItemData pData)
	{
		m_Data = pData;
		m_StateModel = TallenorRoot.GetInstance<NailStateModel> ();
	}

	public bool IsPurchased{
		get{
			if (m_Data.lockType == TallenorLockType.Non) {
				return true;
			}
			string _id = m_Data.GetItemID ();
			return m_StateModel.IsItemPurchased (_id) || m_StateModel.IsTempUnlocked (_id) || TallenorStoreControl.Instance.IsPurchased (TallenorStoreID.AllItems);
		}
	}

	public void Work()
	{
		if (m_Data.lockType != TallenorLockType.RV) {
			return;
		}
		TallenorRoot.GetInstance<RewardedAdResultSignal> ().AddListener (OnRvResult);
		TallenorRoot.GetInstance<RequestRewardedAdsSignal> ().Dispatch (new GameElementData (GameElementType.State, GetRVKey (), 0));
	}

	void OnRvResult(bool pWatched, GameElementData pData)
	{
		if (pData.key != GetRVKey ()) {
			return;
		}
		TallenorRoot.GetInstance<RewardedAdResultSignal> ().RemoveListener (OnRvResult);
		if (pWatched) {
			OnRvReleased ();
		}
	}

	public string GetRVKey()
	{
		return m_Data.GetItemID ();
	}

	public void OnRvReleased()
	{
		m_StateModel.TempUnlockItem (GetRVKey ());
	}
}
