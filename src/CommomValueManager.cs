/*
 * Declares shared enums for spa tools, tutorial steps, shader transparency, hair salon tools,
 * colors, rewards, drag direction, photo backgrounds and social networks, plus two small
 * interfaces for passing modal data and signalling sign-in.
 */
using UnityEngine;

public enum SpaCategory
{
    None,
    Cleanser,
    Mask,
    Pimple,
    Nosestrip,
    Steam,
    Pouch,
    Concealer,
    Perfume,
    /// <summary>
    /// PimpleSwab is pinned to 20 rather than following Perfume at 8, so values 9 to 19 have no
    /// name.
    /// </summary>
    PimpleSwab = 20,
}



public enum GuideArrowType
{
    Left,
    Right,
    Up,
    Down
}

public enum TutorialProgress
{
    None,
    Tutorial1,
    Tutorial2,
}

public enum CCShaderType
{
    Transparent_Non = 0,
    Transparent_Half,
    Transparent_All,
}


public enum HairsalonCategory
{
    None,
    Scissors,       //剪刀
    Shampoo,
    Shower,         //水
    Direr,          //吹风机
    Curler,         //卷发器

    /// <summary>
    /// HairDress is set to 8, which leaves 6 and 7 unnamed; HairColor, HairColorAuto and ShowRight
    /// follow as 9, 10 and 11.
    /// </summary>
    HairDress = 8,  //染发
    HairColor,
    HairColorAuto,
    ShowRight
}


public enum HailsalonAnimationType
{
    Start,
    End,
}

public enum Colors
{
    aqua,
    black,
    blue,
    brown,
    cyan,
    darkblue,
    fuchsia,
    green,
    grey,
    lightblue,
    lime,
    magenta,
    maroon,
    navy,
    olive,
    purple,
    red,
    silver,
    teal,
    white,
    yellow,
}

public enum DailyRewardType
{
    None,
    Gold,
    Dress,
}

public enum DanceButtonType
{
    DanceButton_One,
    DanceButton_Double,
    DanceButton_Heart,
}

public enum DragDir
{
    None,
    Horiz,
    Ver,
}

/// <summary>
/// The members are powers of two, so statuses combine with bitwise OR, e.g.
/// LocalLibraryAuthorization | AppleMusicSubscription is 5.
/// </summary>
[System.Flags]
public enum GameMusicStatusFlags
{
    None = 0,
    LocalLibraryAuthorization = 1,
    AppleMusicAuthorization = 2,
    AppleMusicSubscription = 4,
    AppleMusicCountryCode = 8,
}

public enum PhotoBgType
{
    ImageBg,
    RealBg_FrontCamera,
    RealBg_BackCamera,
}

public enum SocialNetwork
{
    NoNetwork,
    Facebook,
    GameCenter,
    PlayServices,
}

public interface IModalDataReceiver<TData>
{
    void SetData(TData data);
}

public interface IPsdkCrossDevicePersistencyInternal
{
    void OnSignedInToGooglePlayServices();
}
