using UnityEngine;

/// <summary>
/// The salon's styling lists by category: the grid each is laid out in, how many hairstyles there
/// are, and the order the 21 hair colours are shown in.
/// </summary>
public static class HairsalonCategoryExtension
{
	/// <summary>
	/// Hairstyles per role (girl_hair_001 to girl_hair_004 and the like in the dress configuration).
	/// </summary>
	const int HairDressCount = 4;

	/// <summary>
	/// Natural shades from dark to light (black, black-brown, brown, light brown, gold, silver),
	/// then the dyes round the hue wheel from red to pink.
	/// </summary>
	static readonly int[] ColorSortArray = new int[] { 21, 20, 1, 4, 18, 19, 2, 3, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 };

	/// <summary>
	/// Hairstyles are big picture cells; the colour swatches are smaller.
	/// </summary>
	public static GridInfo GetGridInfo(this HairsalonCategory pCategory)
	{
		GridInfo _info = new GridInfo();
		_info.padding = new RectOffset(10, 10, 10, 10);
		if (pCategory == HairsalonCategory.HairDress)
		{
			_info.cellSize = new Vector2(160f, 160f);
			_info.spacing = new Vector2(10f, 10f);
		}
		else
		{
			_info.cellSize = new Vector2(110f, 110f);
			_info.spacing = new Vector2(8f, 8f);
		}
		return _info;
	}

	public static int GetItemCount(this HairsalonCategory pCategory)
	{
		return pCategory == HairsalonCategory.HairDress ? HairDressCount : ColorSortArray.Length;
	}

	/// <summary>
	/// The colour indices (HairPaintingData.index) in the order their buttons are shown.
	/// </summary>
	public static int[] GetSortArray(this HairsalonCategory pCategory)
	{
		return ColorSortArray;
	}
}
