/*
 * Declares numeric IDs for store products, scenes, languages, role bones and renderers, UI buttons
 * and audio clips. Fixed values open numbered blocks that group related entries, and each member
 * without a value counts up from the one before it.
 */
using UnityEngine;
using ZenmeNia;

namespace Game
{
    #region Game ID Define
    public enum TallenorStoreID
    {
        /// <summary>
        /// None is -1, so FullVersion is 0, and an unassigned field reads as FullVersion, not None.
        /// </summary>
        None = -1,

        FullVersion,
        AllItems,
        NoAds,

        SPA,
        Doctor,
        Photobooth,
        Allmoves,
        Dancetime,
        Dancepack,
    }

    public enum TallenorSceneID
    {
        None,
        CoverPage,
        Map,
        /// <summary>
        /// NailSalon is fixed at 4, leaving 3 unnamed, and Spa and Hairsalon follow as 5 and 6.
        /// Later jumps give DressupHiphop 15, DressupBallet 20, Dressup through Home 21 to 27,
        /// Intro 29, SkateShop 30 and Test 100.
        /// </summary>
        NailSalon = 4,
        Spa,
        Hairsalon,
        DressupHiphop = 15,
        DressupBallet = 20,
        Dressup,
        Dance,
        GYM,
        Clinic,
        Photo,
        Makeup,
        Home,
        Intro = 29,
        SkateShop,
        Test = 100,
    }

    public enum TallenorLanguage
    {
        English,
        ChineseSimplified,
        Japanese,
        Korean,
        ChineseTraditional,
        Russia,
        French,
        Italien,
        German,
        Spanish,
        Portuguese,
    }

    public enum TallenorRoleBoneID
    {
        None,
        Head,
        Body,
        Root,
    }

    public enum TallenorRoleRendererID
    {
        None,
        Head,
        Body,
        Eyelash,
        EyeBall,
        EyeBrow,
        Hair,
    }

    public enum TallenorUIButtonID
    {
        None,
        Common_Back,
        Common_Ok,
        Common_Complete,
        Common_Return,
        Common_MainStore,
        Common_MiniStore,

        /// <summary>
        /// Buttons fall into ranges: common ones from 1, dress at 50, popups from 100 and photo
        /// from 201, so Photo_SavePhoto is 208.
        /// </summary>
        Dress_Romdom = 50,

        Popup_Close = 100,
        Popup_Save,

        Photo_SwitchToCamera = 201,
        Photo_ChangeCamera,
        Photo_SwitchToImageBg,
        Photo_PickImageByAlbum,
        Photo_ScreenShot,
        Photo_ParticleEffect,
        Photo_ChangeRole,
        Photo_SavePhoto,
    }

    public enum TallenorAudioID
    {
        None,
        Button_Click_01,
        Button_Click_02,
        Button_Click_03,
        Button_Click_04,
        Button_Click_05,
        Button_Click_06,
        Button_Click_07,
        Coins_Drop,
        Button_click_skills,
        Button_click_stars,
        Button_Move,

        /// <summary>
        /// HairSalon_Scissors opens a block at 600 and the members after it count up, e.g.
        /// HairSalon_PaintColor is 606.
        /// </summary>
        HairSalon_Scissors = 600,
        HairSalon_Pao,
        HairSalon_Wind,
        HairSalon_Curler,
        HairSalon_OilMachine,
        HairSalon_Effect,
        HairSalon_PaintColor,

        Intro_Crowd = 800,
        Intro_Contest_Cheering,
        Intro_Contest_Applause,
        Intro_Smallcheer,
        Intro_Alright,

        Gym_Count = 1001,
        Gym_Rope,
        Gym_Rotate,
        Contest_Miss,
        Contest_Plosive,

        ballet_activities_music = 3001,
        ballet_map_music,
        ballet_theatre_dance_music_01,
        ballet_theatre_dance_music_02,
        ballet_theatre_dance_music_03,
        ballet_theatre_dance_music_04,
        ballet_theatre_dance_music_05,

        /// <summary>
        /// The hip-hop block starts at 3011, ten above the ballet block, so each hip-hop track is
        /// its ballet counterpart plus 10; dance_clash_cover_music lands on 3018.
        /// </summary>
        hiphop_activities_music = 3011,
        hiphop_map_music,
        hiphop_theatre_dance_music_01,
        hiphop_theatre_dance_music_02,
        hiphop_theatre_dance_music_03,
        hiphop_theatre_dance_music_04,
        hiphop_theatre_dance_music_05,
        dance_clash_cover_music,

        Dance_Interactive_01 = 5001,
        Dance_Interactive_02,

        Spa_Cleanser = 8101,
        Spa_Pimple,
        Spa_PimpleSwab,
        Spa_NosestripUp,
        Spa_NosestripDown,
        Spa_Steam,
        Spa_Pouch,
        Spa_Concealer,
        Spa_Perfume,
        Spa_Water,

        Dance_CoinsBling = 9001,
        Dance_Cheering,
        Dance_ScoreRaising,
        Dance_FireWorks,
        Dance_CardsIn,
        Dance_Crowd02,
        Dance_SalonMirror01,
        Dance_DuNotSatisfied,

        /// <summary>
        /// Dance_Buzzz restarts at 9011. The block above ends with Dance_DuNotSatisfied at 9008, so
        /// 9009 and 9010 are unused.
        /// </summary>
        Dance_Buzzz = 9011,
        Dance_BigCheer,
        Dance_Woooo,
        Dance_CheerLoop,
        Dance_Firework,
        Dance_Electricity,
        Dance_Smoke,
        Dance_Stars,
    }
    #endregion
}
