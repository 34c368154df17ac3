using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An item of the crowd (interactive) effect tab in the effect bar; it holds the cheer it plays,
	/// and a tap sends it on effectInteractiveItemCliskSignal.
	/// </summary>
	public class GameDanceEffectInteractiveItemButton : TallenorUINormalButton
	{
		public GameDanceEffectItemData DanceEffectItemData;

		[Inject]
		public GameDanceData danceData{ get; set; }

		protected override void OnClick(){
			danceData.effectInteractiveItemCliskSignal.Dispatch (this);
		}
	}
}
