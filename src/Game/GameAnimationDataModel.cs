namespace Game
{
	/// <summary>
	/// The next animation a replacing animation source hands out (IRelaceAnimationData): the
	/// animation, and whether it plays as a normal state or is loaded first.
	/// </summary>
	public class GameAnimationDataModel
	{
		public CCAnimationData animData;
		public AnimationDataType type;
	}
}
