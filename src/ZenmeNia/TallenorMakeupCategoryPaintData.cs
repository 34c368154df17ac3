namespace ZenmeNia
{
	/// <summary>
	/// How a makeup category puts its items on the face: painted with a brush, or a whole texture
	/// swapped in.
	/// </summary>
	public abstract class TallenorMakeupCategoryPaintData
	{
		public abstract TallenorMakeupPaintType PaintType{ get; }
	}
}
