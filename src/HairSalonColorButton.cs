using System;
using Game;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// A hair colour swatch for brushing: a tap picks PaintData as the brush's colour.
/// The swatch shows the colour; the selected one stands out a little bigger.
/// </summary>
public class HairSalonColorButton : TallenorUINormalButton
{
	const string PrefabName = "HairSalonColorButton";

	/// <summary>
	/// The colour index (HairPaintingData.index), 1 to 21.
	/// </summary>
	public int texture_index;

	public Action<HairSalonColorButton> onHairColorClick;

	public HairPaintingData PaintData { get; private set; }

	public static HairSalonColorButton Create(Transform pParent)
	{
		return TallenorLoad.GetOrAddComponent<HairSalonColorButton>(TallenorLoad.InstantiateOrCreate<Image>(PrefabName, pParent));
	}

	/// <summary>
	/// pSortIndex is the 1-based place of the swatch in the list.
	/// </summary>
	public void InitInfo(int pTextureIndex, int pSortIndex)
	{
		texture_index = pTextureIndex;
		PaintData = HairColorData.Instance.GetPaintData(pTextureIndex);
		Color _color;
		ColorUtility.TryParseHtmlString("#" + HairColorData.Instance.ParticleColors[pTextureIndex - 1], out _color);
		MainImage.color = _color;
		transform.SetSiblingIndex(pSortIndex - 1);
	}

	protected override void OnClick()
	{
		onHairColorClick(this);
	}

	public void SetSelected()
	{
		transform.localScale = Vector3.one * 1.1f;
	}

	public void SetUnSelected()
	{
		transform.localScale = Vector3.one;
	}
}
