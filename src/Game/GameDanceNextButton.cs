using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The Next button of the stage design (key "StageDone"): hidden until Show pops it in and
	/// makes it pulse.
	/// </summary>
	public class GameDanceNextButton : TallenorUITweenScaleButton
	{
		public void Show(){
			if (!gameObject.activeSelf) {
				gameObject.SetActive (true);
				ShowTweenButton ();
			}
		}
	}
}
