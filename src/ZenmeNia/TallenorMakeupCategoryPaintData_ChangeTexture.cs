namespace ZenmeNia
{
	/// <summary>
	/// A category whose item replaces the whole texture of its layer (eyebrow, eye colour).
	/// </summary>
	public class TallenorMakeupCategoryPaintData_ChangeTexture : TallenorMakeupCategoryPaintData
	{
		public override TallenorMakeupPaintType PaintType{
			get{ return TallenorMakeupPaintType.ChangeTexture; }
		}
	}
}
