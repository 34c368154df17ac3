using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The picture a brush lays: where the brush passes, the canvas takes the pattern's colour at
	/// that place.
	/// </summary>
	public class TallenorMakeupPattern
	{
		public enum FillMode
		{
			/// <summary>
			/// The pattern is stretched over the whole canvas.
			/// </summary>
			CanvasArea,
		}

		readonly Color32[] m_Pixels;

		readonly int m_Width;

		readonly int m_Height;

		/// <summary>
		/// pMode says how the pattern covers the canvas; CanvasArea is the only fill there is.
		/// </summary>
		public TallenorMakeupPattern(Texture2D pTexture, FillMode pMode){
			m_Pixels = pTexture.GetPixels32 ();
			m_Width = pTexture.width;
			m_Height = pTexture.height;
		}

		/// <summary>
		/// The pattern colour at a canvas point, u and v from 0 to 1 across the canvas.
		/// </summary>
		public Color32 GetColor(float pU, float pV){
			int _x = Mathf.Min ((int)(pU * m_Width), m_Width - 1);
			int _y = Mathf.Min ((int)(pV * m_Height), m_Height - 1);
			return m_Pixels [_y * m_Width + _x];
		}
	}
}
