/*
 * Registers the game's audio catalogue. InitAudioDatas binds each TallenorAudioID value to an
 * array of resource paths through the inherited AddAudioData, while AudioKey holds further paths
 * as plain string constants that are not bound to any ID in this file. Paths are relative resource
 * names under sound_effect/, bgm/ or voice/ and carry no file extension. Several files are shared:
 * the same path string is registered under more than one ID, so replacing one such file changes
 * the sound of every ID that points to it.
 */
using ZenmeNia;

namespace Game
{
    /// <summary>
    /// Resource paths of sound effects that are played by key rather than by TallenorAudioID.
    /// </summary>
    public class AudioKey
    {
        /// <summary>
        /// These strings use the same sound_effect/ form as the registrations below, and none of
        /// them is also registered under a TallenorAudioID in InitAudioDatas.
        /// </summary>
        public const string Box_Click = "sound_effect/box_click";
        public const string Box_Open = "sound_effect/box_open";
        public const string Open_Coins = "sound_effect/open_coins";
        public const string Open_Fans = "sound_effect/open_fans";
        public const string Open_Items = "sound_effect/open_items";
    }
    /// <summary>
    /// Maps each TallenorAudioID to its audio resource paths; each ID here gets a single clip.
    /// </summary>
    public class GameAudioData : ZenmeNia.TallenorAudioBaseData
    {
        /// <summary>
        /// Each AddAudioData call registers the listed audio files under one TallenorAudioID.
        /// </summary>
        public override void InitAudioDatas()
        {
            // Seven numbered click clips plus two named variants, with ID suffix and file suffix
            // matching one to one, so a button picks its click sound by the ID it passes.
            AddAudioData(TallenorAudioID.Button_Click_01, new string[] { "sound_effect/button_click_01" });
            AddAudioData(TallenorAudioID.Button_Click_02, new string[] { "sound_effect/button_click_02" });
            AddAudioData(TallenorAudioID.Button_Click_03, new string[] { "sound_effect/button_click_03" });
            AddAudioData(TallenorAudioID.Button_Click_04, new string[] { "sound_effect/button_click_04" });
            AddAudioData(TallenorAudioID.Button_Click_05, new string[] { "sound_effect/button_click_05" });
            AddAudioData(TallenorAudioID.Button_Click_06, new string[] { "sound_effect/button_click_06" });
            AddAudioData(TallenorAudioID.Button_Click_07, new string[] { "sound_effect/button_click_07" });
            AddAudioData(TallenorAudioID.Button_click_skills, new string[] { "sound_effect/button_click_skills" });
            AddAudioData(TallenorAudioID.Button_click_stars, new string[] { "sound_effect/button_click_stars" });

            // The Coins_Drop ID loads the file named coins_fall, so searching the assets by the ID
            // name will not find it.
            AddAudioData(TallenorAudioID.Coins_Drop, new string[] { "sound_effect/coins_fall" });

            AddAudioData(TallenorAudioID.Button_Move, new string[] { "sound_effect/button_move" });

            // Hair salon tool sounds where ID names and file names differ (Pao loads the shampoo
            // clip, Wind the blower, PaintColor the comb), so the path, not the ID, identifies the
            // asset to edit.
            AddAudioData(TallenorAudioID.HairSalon_Pao, new string[] { "sound_effect/hair_salon_shampoo" });
            AddAudioData(TallenorAudioID.HairSalon_Wind, new string[] { "sound_effect/hair_salon_blower" });
            AddAudioData(TallenorAudioID.HairSalon_Scissors, new string[] { "sound_effect/scissors1" });
            AddAudioData(TallenorAudioID.HairSalon_Curler, new string[] { "sound_effect/cruling_hair_rolled_up" });
            AddAudioData(TallenorAudioID.HairSalon_OilMachine, new string[] { "sound_effect/hair_machine" });
            AddAudioData(TallenorAudioID.HairSalon_Effect, new string[] { "sound_effect/hair_salon_changing_color" });
            AddAudioData(TallenorAudioID.HairSalon_PaintColor, new string[] { "sound_effect/hair_salon_comb" });

            // Intro_Crowd, Intro_Contest_Applause and Intro_Smallcheer load the same files as
            // Dance_Buzzz, Dance_BigCheer and Dance_Interactive_01 further down, so editing one of
            // those files changes both sets of sounds.
            AddAudioData(TallenorAudioID.Intro_Crowd, new string[] { "sound_effect/buzzz" });
            // contest_cheering is registered again under Dance_Cheering.
            AddAudioData(TallenorAudioID.Intro_Contest_Cheering, new string[] { "sound_effect/contest_cheering" });
            AddAudioData(TallenorAudioID.Intro_Contest_Applause, new string[] { "sound_effect/big_cheer" });
            AddAudioData(TallenorAudioID.Intro_Smallcheer, new string[] { "sound_effect/small_cheer" });
            AddAudioData(TallenorAudioID.Intro_Alright, new string[] { "sound_effect/alright" });

            AddAudioData(TallenorAudioID.Gym_Count, new string[] { "sound_effect/gym_count" });
            AddAudioData(TallenorAudioID.Gym_Rope, new string[] { "sound_effect/gym_rope" });
            AddAudioData(TallenorAudioID.Gym_Rotate, new string[] { "sound_effect/gym_rotate" });

            AddAudioData(TallenorAudioID.Contest_Miss, new string[] { "sound_effect/contest_miss" });
            AddAudioData(TallenorAudioID.Contest_Plosive, new string[] { "sound_effect/contest_plosive" });

            // Background music lives under bgm/ rather than sound_effect/; the ballet_ IDs load
            // the tallenor_skateboard_ tracks, with theatre music 01 to 05 mapped in order to
            // skating arena music 1 to 5.
            AddAudioData(TallenorAudioID.ballet_activities_music, new string[] { "bgm/tallenor_skateboard_activities_music" });
            AddAudioData(TallenorAudioID.ballet_map_music, new string[] { "bgm/tallenor_skateboard_cover_music" });
            AddAudioData(TallenorAudioID.ballet_theatre_dance_music_01, new string[] { "bgm/tallenor_skateboard_skating_arena_music_1" });
            AddAudioData(TallenorAudioID.ballet_theatre_dance_music_02, new string[] { "bgm/tallenor_skateboard_skating_arena_music_2" });
            AddAudioData(TallenorAudioID.ballet_theatre_dance_music_03, new string[] { "bgm/tallenor_skateboard_skating_arena_music_3" });
            AddAudioData(TallenorAudioID.ballet_theatre_dance_music_04, new string[] { "bgm/tallenor_skateboard_skating_arena_music_4" });
            AddAudioData(TallenorAudioID.ballet_theatre_dance_music_05, new string[] { "bgm/tallenor_skateboard_skating_arena_music_5" });

            // The hiphop_ IDs use file names identical to their ID names, so the five theatre
            // tracks line up by number.
            AddAudioData(TallenorAudioID.hiphop_activities_music, new string[] { "bgm/hiphop_activities_music" });
            AddAudioData(TallenorAudioID.hiphop_map_music, new string[] { "bgm/hiphop_map_music" });
            AddAudioData(TallenorAudioID.hiphop_theatre_dance_music_01, new string[] { "bgm/hiphop_theatre_dance_music_01" });
            AddAudioData(TallenorAudioID.hiphop_theatre_dance_music_02, new string[] { "bgm/hiphop_theatre_dance_music_02" });
            AddAudioData(TallenorAudioID.hiphop_theatre_dance_music_03, new string[] { "bgm/hiphop_theatre_dance_music_03" });
            AddAudioData(TallenorAudioID.hiphop_theatre_dance_music_04, new string[] { "bgm/hiphop_theatre_dance_music_04" });
            AddAudioData(TallenorAudioID.hiphop_theatre_dance_music_05, new string[] { "bgm/hiphop_theatre_dance_music_05" });

            // dance_clash_cover_music is registered alone, with no activities, map or theatre
            // tracks beside it.
            AddAudioData(TallenorAudioID.dance_clash_cover_music, new string[] { "bgm/dance_clash_cover_music" });

            AddAudioData(TallenorAudioID.Dance_Interactive_01, new string[] { "sound_effect/small_cheer" });
            AddAudioData(TallenorAudioID.Dance_Interactive_02, new string[] { "sound_effect/7.07" });
            AddAudioData(TallenorAudioID.Dance_CoinsBling, new string[] { "sound_effect/coins_bling" });
            AddAudioData(TallenorAudioID.Dance_Cheering, new string[] { "sound_effect/contest_cheering" });
            AddAudioData(TallenorAudioID.Dance_ScoreRaising, new string[] { "sound_effect/score_sequence" });
            AddAudioData(TallenorAudioID.Dance_FireWorks, new string[] { "sound_effect/contest_fireworks" });
            AddAudioData(TallenorAudioID.Dance_CardsIn, new string[] { "sound_effect/contest_cards_in" });
            AddAudioData(TallenorAudioID.Dance_Crowd02, new string[] { "sound_effect/dance_crowd_02" });
            // These two clips come from the voice/ folder; the @ is part of the resource name and
            // must be kept as written.
            AddAudioData(TallenorAudioID.Dance_SalonMirror01, new string[] { "voice/player@salon_mirror_01" });
            AddAudioData(TallenorAudioID.Dance_DuNotSatisfied, new string[] { "voice/player01@du_not_satisfied" });

            AddAudioData(TallenorAudioID.Dance_Buzzz, new string[] { "sound_effect/buzzz" });
            AddAudioData(TallenorAudioID.Dance_BigCheer, new string[] { "sound_effect/big_cheer" });
            AddAudioData(TallenorAudioID.Dance_Woooo, new string[] { "sound_effect/woooo" });
            AddAudioData(TallenorAudioID.Dance_CheerLoop, new string[] { "sound_effect/cheer_loop" });
            // The numbered prefixes _1 to _4 follow the same order as the IDs: Firework,
            // Electricity, Smoke, Stars.
            AddAudioData(TallenorAudioID.Dance_Firework, new string[] { "sound_effect/_1firework" });
            AddAudioData(TallenorAudioID.Dance_Electricity, new string[] { "sound_effect/_2electricity" });
            AddAudioData(TallenorAudioID.Dance_Smoke, new string[] { "sound_effect/_3smoke" });
            AddAudioData(TallenorAudioID.Dance_Stars, new string[] { "sound_effect/_4stars" });

            // Spa clip numbers do not follow the ID order: Cleanser is spa_01, the pimple and nose
            // strip tools take spa_04 to spa_07, and Spa_Water, registered last, loads spa_02.
            AddAudioData(TallenorAudioID.Spa_Cleanser, new string[] { "sound_effect/spa_01" });
            AddAudioData(TallenorAudioID.Spa_PimpleSwab, new string[] { "sound_effect/spa_04" });
            AddAudioData(TallenorAudioID.Spa_Pimple, new string[] { "sound_effect/spa_05" });
            AddAudioData(TallenorAudioID.Spa_NosestripUp, new string[] { "sound_effect/spa_06" });
            AddAudioData(TallenorAudioID.Spa_NosestripDown, new string[] { "sound_effect/spa_07" });
            // Spa_Steam and Spa_Pouch are started on their drag buttons by SpaSteamButton and
            // SpaPouchButton when a drag begins and stopped when it ends.
            AddAudioData(TallenorAudioID.Spa_Steam, new string[] { "sound_effect/spa_08" });
            AddAudioData(TallenorAudioID.Spa_Pouch, new string[] { "sound_effect/spa_09" });
            AddAudioData(TallenorAudioID.Spa_Concealer, new string[] { "sound_effect/spa_10" });
            AddAudioData(TallenorAudioID.Spa_Perfume, new string[] { "sound_effect/spa_11" });
            AddAudioData(TallenorAudioID.Spa_Water, new string[] { "sound_effect/spa_02" });

        }
    }
}
