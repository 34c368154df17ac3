using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An item of the crowd (interactive) effect tab in the effect bar; it holds the cheer it plays.
	/// </summary>
	public class GameDanceEffectInteractiveItemButton : TallenorUINormalButton
	{
		public GameDanceEffectItemData DanceEffectItemData;
	}
}
