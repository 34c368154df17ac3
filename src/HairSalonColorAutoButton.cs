using System;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// A hair colour swatch of the one-tap dye: a tap dyes the whole hair in PaintData's colour.
/// It shows and selects like the brush swatch.
/// </summary>
public class HairSalonColorAutoButton : HairSalonColorButton
{
	const string PrefabName = "HairSalonColorAutoButton";

	public new Action<HairSalonColorAutoButton> onHairColorClick;

	public static new HairSalonColorAutoButton Create(Transform pParent)
	{
		return TallenorLoad.GetOrAddComponent<HairSalonColorAutoButton>(TallenorLoad.InstantiateOrCreate<Image>(PrefabName, pParent));
	}

	protected override void OnClick()
	{
		onHairColorClick(this);
	}
}
