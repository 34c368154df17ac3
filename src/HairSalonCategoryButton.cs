using System;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// A tab of the salon's styling panel (hairstyle, brush colour, one-tap dye); a tap hands it to
/// HairSalonUIControl. The selected tab stands out a little bigger.
/// </summary>
public class HairSalonCategoryButton : TallenorUINormalButton
{
	public HairsalonCategory m_stepType;

	public Action<HairSalonCategoryButton> onCategoryClick;

	protected override void OnClick()
	{
		onCategoryClick(this);
	}

	public void SetSelected()
	{
		transform.localScale = Vector3.one * 1.1f;
	}

	public void SetUnSeclected()
	{
		transform.localScale = Vector3.one;
	}
}
