using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Colour blends of the paint kit, done on the CPU as the hair shader does them from the same
	/// settings (HairColorData: hue, saturation fix, light fix).
	/// </summary>
	public static class TallenorColorBlend
	{
		/// <summary>
		/// Gives the colour the hue hue01 (0..1) and reshapes its saturation and lightness: each is
		/// raised to the power fix.x, scaled by fix.y and moved by fix.z, then kept within 0..1.
		/// Alpha is kept.
		/// </summary>
		public static Color ReplaceHue(Color pColor, float pHue01, Vector3 pSaturationFix, Vector3 pLightFix){
			float _h, _s, _v;
			Color.RGBToHSV (pColor, out _h, out _s, out _v);
			_s = Mathf.Clamp01 (Mathf.Pow (_s, pSaturationFix.x) * pSaturationFix.y + pSaturationFix.z);
			_v = Mathf.Clamp01 (Mathf.Pow (_v, pLightFix.x) * pLightFix.y + pLightFix.z);
			Color _result = Color.HSVToRGB (pHue01, _s, _v);
			_result.a = pColor.a;
			return _result;
		}
	}
}
