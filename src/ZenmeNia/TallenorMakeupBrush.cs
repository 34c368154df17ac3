using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A paint brush: its texture's alpha is the stamp shape, stretched to Size canvas pixels, and
	/// mixColor is the colour it lays. Within a stroke, stamps are no farther apart than
	/// PointMaxSpacing pixels.
	/// </summary>
	public class TallenorMakeupBrush
	{
		public Vector2 Size;

		public Vector2 PointMaxSpacing;

		public Color MixColor;

		readonly Color32[] m_Pixels;

		readonly int m_Width;

		readonly int m_Height;

		/// <summary>
		/// A grey brush at its texture's size, which lays the pattern unchanged in an overlay blend.
		/// </summary>
		public TallenorMakeupBrush(Texture2D pTexture) : this(pTexture, new Vector2(pTexture.width, pTexture.height), Color.gray){
		}

		public TallenorMakeupBrush(Texture2D pTexture, Vector2 pSize, Color pMixColor){
			m_Pixels = pTexture.GetPixels32 ();
			m_Width = pTexture.width;
			m_Height = pTexture.height;
			Size = pSize;
			PointMaxSpacing = pSize / 4;
			MixColor = pMixColor;
		}

		/// <summary>
		/// The brush alpha at a point of the stamp, u and v from 0 to 1 across it.
		/// </summary>
		public byte GetAlpha(float pU, float pV){
			int _x = Mathf.Min ((int)(pU * m_Width), m_Width - 1);
			int _y = Mathf.Min ((int)(pV * m_Height), m_Height - 1);
			return m_Pixels [_y * m_Width + _x].a;
		}
	}
}
