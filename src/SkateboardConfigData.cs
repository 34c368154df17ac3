using LitJson;
using UnityEngine;

/// <summary>
/// Skateboard scores and prices per board level, and points per board texture, read from
/// Resources "config/skateboard_config".
/// </summary>
public class SkateboardConfigData
{
    public int[] style;
    public int[] skate;
    public int[] price;
    public int[] point;

    static SkateboardConfigData _instance;

    public static SkateboardConfigData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = JsonMapper.ToObject<SkateboardConfigData>(Resources.Load<TextAsset>("config/skateboard_config").text);
            }
            return _instance;
        }
    }

    public int GetStyleScore(int level)
    {
        return style[level];
    }

    public int GetSkateScore(int level)
    {
        return skate[level];
    }

    public int GetPrice(int level)
    {
        return price[level];
    }

    /// <summary>
    /// Textures are numbered from 1.
    /// </summary>
    public int GetPoint(int textureIndex)
    {
        return point[textureIndex - 1];
    }
}
