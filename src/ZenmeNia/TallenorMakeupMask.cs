using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Where painting is allowed: the mask texture, stretched over the canvas, lets paint through
	/// by its alpha (0 keeps the canvas untouched).
	/// </summary>
	public class TallenorMakeupMask
	{
		readonly Color32[] m_Pixels;

		readonly int m_Width;

		readonly int m_Height;

		public TallenorMakeupMask(Texture2D pTexture){
			m_Pixels = pTexture.GetPixels32 ();
			m_Width = pTexture.width;
			m_Height = pTexture.height;
		}

		public byte GetAlpha(float pU, float pV){
			int _x = Mathf.Min ((int)(pU * m_Width), m_Width - 1);
			int _y = Mathf.Min ((int)(pV * m_Height), m_Height - 1);
			return m_Pixels [_y * m_Width + _x].a;
		}
	}
}
