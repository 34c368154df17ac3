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
		/// Gives the colour the hue hue01 (0..1) and fixes its saturation and lightness as the shader's
		/// _SaturMin/_SaturRatio/_SaturAdd and _LightMax/_LightRatio/_LightAdd: a saturation below
		/// fix.x, or a lightness above fix.x, is scaled by fix.y and moved by fix.z, then kept within
		/// 0..1. Alpha is kept.
		/// </summary>
		public static Color ReplaceHue(Color pColor, float pHue01, Vector3 pSaturationFix, Vector3 pLightFix){
			float _h, _s, _v;
			Color.RGBToHSV (pColor, out _h, out _s, out _v);
			if (_s < pSaturationFix.x) _s = Mathf.Clamp01 (_s * pSaturationFix.y + pSaturationFix.z);
			if (_v > pLightFix.x) _v = Mathf.Clamp01 (_v * pLightFix.y + pLightFix.z);
			Color _result = Color.HSVToRGB (pHue01, _s, _v);
			_result.a = pColor.a;
			return _result;
		}
	}
}
