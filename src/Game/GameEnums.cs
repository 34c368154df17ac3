/*
 * Declares game-wide enums for clinic tools, dance scenes and effects, gym difficulty, contest
 * places and types, styling scenes, timers, render layers and route events, plus a parameterless
 * bool delegate.
 */
using UnityEngine;

namespace Game
{
    public enum ClinicNavDir
    {
        Top,
        Bottom,
    }

    public enum GameClinicItemId
    {
        None,
        Injector,
        Termomete,
        Stethoscope,
        Pill,
        Spray,
        Corron,
        IceBag,
        Perspective,
    }

    public enum DanceDialogType
    {
        DanceDialog_DanceVideo,
        DanceDialog_DanceResult,
    }

    public enum DanceEffectCategory
    {
        DanceEffect_None,
        DanceEffect_Dance,
        DanceEffect_Interactive,
        DanceEffect_Light,
        DanceEffect_Stage,
        DanceEffect_TrailHand,
        DanceEffect_TrailBody,
        DanceEffect_TrailSkateboard,
    }

    public enum DanceMoveGroup
    {
        None,
        Banister,
        Barrier,
        Dance,
        Step,
        Jump,
    }

    public enum DanceSceneStatus
    {
        DanceScene_Init,
        DanceScene_Stage,
        DanceScene_SelectDance,
        DanceScene_Dance,
        DanceScene_Finish,
    }

    public enum DanceStageCategory
    {
        DanceStage_BG,
        DanceStage_Floor,
        DanceStage_Audio,
        DanceStage_Lights,
        DanceStage_Musics,
        DanceStage_Route,
    }

    public enum GYMLevelType
    {
        Easy,
        Medium,
        Hard,
    }

    public enum GameGLDContestPlace
    {
        /// <summary>
        /// With Unknown at -1, First is 0, Second 1 and Third 2, so a valid place casts directly to
        /// a zero-based index.
        /// </summary>
        Unknown = -1,
        First,
        Second,
        Third,
    }

    public enum GameGLDContestPlaceChanceType
    {
        Basic,
        UsingRV,
        UsingSticker,
        WinMiniGame,
        UsingIAP,
        UsingPersonalStylist,
        ChangeStylingItem,
    }

    public enum GameGLDContestType
    {
        None,
        Contest_Free,
        Contest_Normal,
        Contest_VIP,
    }

    public enum GameGLDFansLevelType
    {
        E,
        D,
        C,
        B,
        A,
        A_plus,
    }

    public enum GameGLDSceneType
    {
        None,
        HairSalon,
        Dressup,
        Makeup,
        Contest,
    }

    public enum GameGLDStylingSceneAvailableState
    {
        /// <summary>
        /// A field of this type that is never assigned reads as 0, which is Unavailable rather than
        /// Unknown.
        /// </summary>
        Unknown = -1,
        Unavailable,
        Available,
        Highlight,
    }

    public enum GameGLDStylingSceneType
    {
        None,
        Dressup,
        Hair,
        Makeup,
        Stylist,
    }

    public enum GameGLDStylingStateType
    {
        None,
        Dressup,
        Makeup,
        HairStyle,
    }

    public enum GameGLDTimerID
    {
        None,
        DailyGift,
        PersonalStylist,
        ContestStageNormal,
        ContestStageVIP,
        ContestStageVIPResult,
    }

    /// <summary>
    /// The values skip 3, 6 and 7: Water is 4, UI 5, Background 8, Effect 9 and Light 10. The first
    /// five match Unity's built-in layers 0, 1, 2, 4 and 5 by number.
    /// </summary>
    public enum GameLayerID
    {
        Default,
        TransparentFX,
        IgnoreRaycast,
        Water = 4,
        UI,
        Background = 8,
        Effect,
        Light,
    }

    /// <summary>
    /// Takes no arguments and returns a bool, so any parameterless bool method can be assigned to
    /// it.
    /// </summary>
    internal delegate bool GuideDelegate();

    public enum MakeupEffectState
    {
        Far,
        Near,
    }

    public enum PhotoAssetsType
    {
        Inner,
        Album,
    }

    public enum RouteEventType
    {
        /// <summary>
        /// PlayAnim starts at 1, so 0 is not a named event; ScaleTime, End and DanceAnim follow as
        /// 2, 3 and 4.
        /// </summary>
        PlayAnim = 1,
        ScaleTime,
        End,
        DanceAnim,
    }

    public enum SceneEntryFrom
    {
        From_Done_Click,
        From_Map_Click,
        From_Phone_Click,
        From_Invite_Click,
        From_Thought_Bubble_Click,
        From_Other,
        /// <summary>
        /// None is the last member (6), so an unassigned value reads as 0, which is
        /// From_Done_Click, not None.
        /// </summary>
        None,
    }

    public enum SceneProgressType
    {
        Progress_0,
        Progress_1,
        Progress_2,
    }
}
