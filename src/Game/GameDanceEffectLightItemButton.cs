using ZenmeNia;

namespace Game
{
	/// <summary>
	/// An item of the light effect tab in the effect bar; it holds the effect it plays, and a tap
	/// sends it on effectLightItemClickSignal.
	/// </summary>
	public class GameDanceEffectLightItemButton : TallenorUINormalButton
	{
		public GameDanceEffectItemData DanceEffectItemData;

		[Inject]
		public GameDanceData danceData{ get; set; }

		protected override void OnClick(){
			danceData.effectLightItemClickSignal.Dispatch (this);
		}
	}
}
