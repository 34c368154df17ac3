using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A tab of the effect bar shown during the show; it holds the tab it opens, and a tap sends it
	/// on effectCategoryBtnClick.
	/// </summary>
	public class GameDanceEffectCategoryButton : TallenorUINormalButton
	{
		public GameDanceEffectCategoryData DanceEffectCategoryData;

		[Inject]
		public GameDanceData danceData{ get; set; }

		protected override void OnClick(){
			danceData.effectCategoryBtnClick.Dispatch (this);
		}
	}
}
