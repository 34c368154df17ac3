using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A category painted with a brush: the brush texture and size, the mask that clips it to a
	/// face region ("" = no mask), the canvas layer it paints on, and whether the brush colour is
	/// blended and the face turned to the camera while painting.
	/// </summary>
	public class TallenorMakeupCategoryPaintData_PaintTexture : TallenorMakeupCategoryPaintData
	{
		public string paintBrushPath;
		public string paintMaskPath;
		public int paintLayerId;
		public Vector2 BrushSize;
		public bool paintBlendColor;
		public bool faceToCameraWhenPaint;

		public override TallenorMakeupPaintType PaintType{
			get{ return TallenorMakeupPaintType.PaintTexture; }
		}
	}
}
