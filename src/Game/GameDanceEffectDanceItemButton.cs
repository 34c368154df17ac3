using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An item of the dance effect tab in the effect bar; it holds the effect it plays.
	/// </summary>
	public class GameDanceEffectDanceItemButton : TallenorUINormalButton
	{
		public GameDanceEffectItemData DanceEffectItemData;
	}
}
