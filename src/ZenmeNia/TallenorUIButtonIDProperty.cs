namespace ZenmeNia
{
	/// <summary>
	/// Names a button by its key.
	/// </summary>
	public class TallenorUIButtonIDProperty
	{
		public readonly string ButtonKey;

		public TallenorUIButtonIDProperty(string pButtonKey){
			ButtonKey = pButtonKey;
		}
	}
}
