using TabTale.Plugins.Ads;

namespace ZenmeNia
{
	/// <summary>
	/// The game's view of the rewarded-video plugin; requests go through RequestRewardedAdsSignal.
	/// </summary>
	public class TallenorAdsControl
	{
		public bool RVReady{
			get{ return RewardedAds.Ready; }
		}
	}
}
