/*
 * Declares nail salon categories tagged with EnumDesc strings, states for nail buttons and hands,
 * and talk bubble directions and icons.
 */
using UnityEngine;

public enum NailCategory
{
    [EnumDesc("shape")]
    Shape,

    [EnumDesc("nailcolor")]
    Polish,

    [EnumDesc("pattern")]
    Pattern,

    [EnumDesc("ring")]
    Ring,

    /// <summary>
    /// Bracelets carries the description accessories, not a string derived from its own name.
    /// </summary>
    [EnumDesc("accessories")]
    Bracelets,
    [EnumDesc("sticker")]
    Sticker  , 

    [EnumDesc("rhinestones")]
    Rhinestone

}

public enum NailButtonState
{
    Hand,
    Guide,
    Finger,
}

public enum NailHandState
{
    Close,
    Open,
}

public enum TalkDirection
{
    Left,
    Right,
    Middle,
}

public enum TalkIcon
{
    Null,
    Heart,
    HeartTwo,
    Sad,
    Sad_002,
    Like,
    Happy,
}
