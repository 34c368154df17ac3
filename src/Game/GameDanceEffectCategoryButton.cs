using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A tab of the effect bar shown during the show; it holds the tab it opens.
	/// </summary>
	public class GameDanceEffectCategoryButton : TallenorUINormalButton
	{
		public GameDanceEffectCategoryData DanceEffectCategoryData;
	}
}
