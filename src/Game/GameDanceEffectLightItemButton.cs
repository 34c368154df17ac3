using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An item of the light effect tab in the effect bar; it holds the effect it plays.
	/// </summary>
	public class GameDanceEffectLightItemButton : TallenorUINormalButton
	{
		public GameDanceEffectItemData DanceEffectItemData;
	}
}
