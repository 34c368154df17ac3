using System;
using System.Collections.Generic;
using Game;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The daily gift streak: the streak day (1..5, 6 after the last day is claimed) and the time of
/// the last claim, saved in PlayerPrefs; the coin tables and the draw of a box's reward. The gift
/// is due one DailyGift timer interval after the last claim, and a claim restarts that timer, so
/// the map button and the popup agree.
/// </summary>
public class DailyBonusData
{
	const string ProgressKey = "DailyBonus_CurProgress";
	const string ClaimTimeKey = "DailyBonus_ClaimTime";

	public static DailyBonusData Instance{
		get{ return TallenorRoot.GetInstance<DailyBonusData> (); }
	}

	[Inject]
	public GameGLDControl gldControl{ get; set; }

	[Inject]
	public TallenorDressStateModel dressStateModel{ get; set; }

	[Inject]
	public TallenorAssetControl assetControl{ get; set; }

	/// <summary>
	/// Coins of the boxes on days 1 to 4.
	/// </summary>
	public readonly List<DailyRewardItemData> AllRewardItemDatas_Coin = new List<DailyRewardItemData> {
		new DailyRewardItemData (DailyRewardType.Gold, 100),
		new DailyRewardItemData (DailyRewardType.Gold, 150),
		new DailyRewardItemData (DailyRewardType.Gold, 200),
		new DailyRewardItemData (DailyRewardType.Gold, 250),
		new DailyRewardItemData (DailyRewardType.Gold, 300),
		new DailyRewardItemData (DailyRewardType.Gold, 400),
	};

	/// <summary>
	/// Coins of the boxes on day 5, the end of the streak.
	/// </summary>
	public readonly List<DailyRewardItemData> AllRewardItemDatas_Coin_End = new List<DailyRewardItemData> {
		new DailyRewardItemData (DailyRewardType.Gold, 800),
		new DailyRewardItemData (DailyRewardType.Gold, 1000),
		new DailyRewardItemData (DailyRewardType.Gold, 1200),
		new DailyRewardItemData (DailyRewardType.Gold, 1500),
		new DailyRewardItemData (DailyRewardType.Gold, 2000),
		new DailyRewardItemData (DailyRewardType.Gold, 2500),
	};

	/// <summary>
	/// The reward types a box draws from, one entry a chance; the popup fills it on opening.
	/// </summary>
	public List<DailyRewardType> dailyRewardRate;

	/// <summary>
	/// The popup's copy of today's coin table; a drawn amount is taken out, so no two boxes of one
	/// opening show the same amount.
	/// </summary>
	public List<DailyRewardItemData> CoinDatasTemp;

	List<DailyRewardItemData> m_DressRewardItems;

	public int CurDailyProgress{
		get{ return PlayerPrefs.GetInt (ProgressKey, 1); }
		set{
			PlayerPrefs.SetInt (ProgressKey, value);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// The ticks of the last claim; 0 when nothing is claimed.
	/// </summary>
	long ClaimTicks{
		get{ return long.Parse (PlayerPrefs.GetString (ClaimTimeKey, "0")); }
	}

	ITallenorTimerData DailyGiftTimer{
		get{ return gldControl.TimerUnit.GetTimerData (GameGLDTimerID.DailyGift); }
	}

	public bool DailyGiftAvailable{
		get{ return ClaimTicks == 0 || DateTime.Now - new DateTime (ClaimTicks) >= DailyGiftTimer.IntervalTime; }
	}

	/// <summary>
	/// True when the last claim is two intervals or more ago: a day of the streak was missed.
	/// </summary>
	public bool LevelGameOverTwoDays{
		get{ return ClaimTicks != 0 && DateTime.Now - new DateTime (ClaimTicks) >= DailyGiftTimer.IntervalTime + DailyGiftTimer.IntervalTime; }
	}

	/// <summary>
	/// Today's gift is taken: the claim time is saved, the streak moves on a day and the map
	/// button's timer starts its wait for the next gift.
	/// </summary>
	public void RecordTime(){
		PlayerPrefs.SetString (ClaimTimeKey, DateTime.Now.Ticks.ToString ());
		CurDailyProgress = CurDailyProgress + 1;
		DailyGiftTimer.ChangeInterval (DailyGiftTimer.IntervalTime, true);
	}

	/// <summary>
	/// Forgets the last claim, so the gift is due and the streak counts no missed day.
	/// </summary>
	public void ResetTime(){
		PlayerPrefs.SetString (ClaimTimeKey, "0");
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Draws a type from dailyRewardRate: a dress not yet owned, or coins from CoinDatasTemp when
	/// the draw is Gold or no dress is left. Nothing is granted here.
	/// </summary>
	public DailyRewardItemData GetRandomReward(){
		DailyRewardType _type = dailyRewardRate [UnityEngine.Random.Range (0, dailyRewardRate.Count)];
		List<DailyRewardItemData> _dressItems = DressRewardItems;
		if (_type == DailyRewardType.Dress && _dressItems.Count > 0) {
			return _dressItems [UnityEngine.Random.Range (0, _dressItems.Count)];
		}
		DailyRewardItemData _coinData = CoinDatasTemp [UnityEngine.Random.Range (0, CoinDatasTemp.Count)];
		CoinDatasTemp.Remove (_coinData);
		return _coinData;
	}

	/// <summary>
	/// The given dress is won and can not be drawn again.
	/// </summary>
	public void RemoveDressRewardItem(DailyRewardItemData pItemData){
		DressRewardItems.Remove (pItemData);
	}

	/// <summary>
	/// The dresses of the configuration not bought yet, leaving out those of the "default" suit,
	/// which the roles wear from the start.
	/// </summary>
	List<DailyRewardItemData> DressRewardItems{
		get{
			if (m_DressRewardItems == null) {
				m_DressRewardItems = new List<DailyRewardItemData> ();
				List<string> _ids = new List<string> ();
				foreach (TallenorRoleDressHolder _role in assetControl.ConfigHolder.roles) {
					foreach (TallenorRoleDressItemHolder _item in _role.items) {
						if (!_ids.Contains (_item.id) && !_item.suits.Contains ("default") && !dressStateModel.IsItemPurchased (_item.id)) {
							_ids.Add (_item.id);
							m_DressRewardItems.Add (new DailyRewardItemData (DailyRewardType.Dress, _item));
						}
					}
				}
			}
			return m_DressRewardItems;
		}
	}
}
