/*
 * Holds one daily reward: a type plus either a dress item or a coin amount, each constructor
 * filling only the field for its kind.
 */
using UnityEngine;
using ZenmeNia;

/// <summary>
/// 每日奖励的一个实体数据
/// </summary>
public class DailyRewardItemData  {
    public DailyRewardType type;//奖励类型
    public string ItemId;
    public TallenorDressItemHolder itemData;//道具
    public int CoinNum;//金币

    /// <summary>
    /// 是否需要看RV增加奖励
    /// </summary>
    public bool IsNeedRV;//是否需要RV增加奖励
    
	public DailyRewardItemData (DailyRewardType type, TallenorDressItemHolder dressData)
	{
        this.type = type;
        this.itemData = dressData;
	}
    public DailyRewardItemData(DailyRewardType type, int coinnum)
    {
        this.type = type;
        this.CoinNum = coinnum;
    }
}
