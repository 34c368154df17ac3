/*
 * Models a skateboard as a texture index and a color index, folding them into a level that keys
 * the shared config lookups for scores and price.
 */
using UnityEngine;
using ZenmeNia;

public class SkateboardItemData
{
	public int 	texture_index 	= 1;
	public int 	color_index 	= 1;

	public SkateboardItemData ()
	{

	}

	public SkateboardItemData (int _texture_index, int _color_index)
	{
		this.texture_index 	= _texture_index;
		this.color_index 	= _color_index;
	}

	public int level {
		// Levels start at zero with two colors per texture, e.g. texture 3, color 2 gives 2*2+1 =
		// 5.
		get { return (texture_index-1)*2 + (color_index-1); }
	}

	public static SkateboardItemData CreateRandomData ()
	{
		int texture_count 	= 13;

		// The integer Range excludes its upper bound, so textures run 1 to 13 and colors 1 to 2.
		int texture_index 	= UnityEngine.Random.Range(1, 1+texture_count);
		int color_index 	= UnityEngine.Random.Range(1, 1+2);
		// Texture 13 always gets color 1.
		if(texture_index == 13) color_index = 1;
		return new SkateboardItemData(texture_index, color_index);
	}

	public string GetName ()
	{
		return GameLocalization.Get(string.Format("txt_board_name_{0:D3}", texture_index));
	}

	#region override

	public override bool Equals (object obj)
	{
		if(obj == null )                    			return false;
		if(this.GetType() != obj.GetType()) 			return false;
		SkateboardItemData data = (SkateboardItemData)obj;

		return data.texture_index == texture_index && data.color_index == color_index;
	}

	#endregion

	public int GetStyleScore ()
	{
		return SkateboardConfigData.Instance.GetStyleScore(level);
	}

	public int GetSkateScore ()
	{
		return SkateboardConfigData.Instance.GetSkateScore(level);
	}

	public int GetPrice ()
	{
		return SkateboardConfigData.Instance.GetPrice(level);
	}

	public int GetPoint ()
	{
		// Keyed by texture rather than level, so both colors of a texture share one point value.
		return SkateboardConfigData.Instance.GetPoint(texture_index);
	}

	public string GetFlurryKey ()
	{
		// The number equals level plus one, e.g. texture 3, color 2 gives 6.
		return string.Format("skateboart_{0:D3}", 2 * (texture_index-1) + color_index);
	}

	public static bool operator ==(SkateboardItemData item_01, SkateboardItemData item_02)
	{
		// object.Equals settles null operands itself before reaching the override.
		return object.Equals(item_01, item_02);
	}

	public static bool operator !=(SkateboardItemData item_01, SkateboardItemData item_02)
	{
		return !object.Equals(item_01, item_02);
	}
}
