using System;
using ZenmeNia;

/// <summary>
/// One nail item: its category and texture number, how it is locked, and the files and save id
/// named after the category's description (Polish is "nailcolor").
/// </summary>
[Serializable]
public class NailItemData
{
	public NailCategory category;
	public int texture_index;
	public TallenorLockType lockType;

	public string GetIconPath()
	{
		return string.Format ("Sprite/nail/{0}/{0}_icon_{1:D3}", EnumDescAttribute.GetDesc (category), texture_index);
	}

	public string GetToolPath()
	{
		return string.Format ("Sprite/nail/{0}/{0}_tool_{1:D3}", EnumDescAttribute.GetDesc (category), texture_index);
	}

	public string GetTexturePath()
	{
		return string.Format ("texture/nail/{0}/{0}_{1:D3}", EnumDescAttribute.GetDesc (category), texture_index);
	}

	public string GetItemID()
	{
		return string.Format ("{0}_{1:D3}", EnumDescAttribute.GetDesc (category), texture_index);
	}
}
