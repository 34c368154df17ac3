using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An item of the stage effect tab in the effect bar; it holds the effect it plays.
	/// </summary>
	public class GameDanceEffectStageItemButton : TallenorUINormalButton
	{
		public GameDanceEffectItemData DanceEffectItemData;
	}
}
