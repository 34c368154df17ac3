/*
 * Holds game-wide data built in code: stage item catalogs per category, a skate trick catalog for
 * the Ballet role, a role-to-dress-holder table and a scene-to-store table, all filled by Init
 * from the constructor. It also builds random rival videos, stored as JSON strings in the video
 * model when that list is empty, and rebuilds a role entity from such a video. Player state,
 * meaning the current role, per-role records, fans and rank, lives in the record state model
 * fetched at construction and is persisted through SaveRoleInfos. The score properties combine
 * per-session flags, cleared by CleanGLD, with store purchases and the board item's scores, and
 * each caps its result at 100. The last two methods compute a centred crop rect so a texture fills
 * a RawImage without stretching.
 */
using System;
using System.Collections.Generic;
using ZenmeNia;
using UnityEngine;
using TabTale;
using LitJson;
using UnityEngine.UI;
using Game;
using System.Linq;
using Random = UnityEngine.Random;


namespace Game
{
	/// <summary>
	/// Derives from TallenorGlobalData; ClearRvRelease overrides a member of that base.
	/// </summary>
	public class GameGlobalData : TallenorGlobalData {
		
		//public fields
		public const string introEnterKey = "introEnterKey";

		const int StartFans = 0;

		public const int BaseFansGain = 1800;

		public const int ShowFactor = 20;
		
		/// <summary>
		/// Points PlayerDUScore adds when DURVUsed is set and when the SPA or all-items product is
		/// owned.
		/// </summary>
		const int DURVBonus = 15;
		const int DUIAPBonus = 25;

		const int FitnessRVBonus = 0;
		/// <summary>
		/// Added by PlayerFitnessScore when the Doctor product is owned.
		/// </summary>
		const int FitnessIAPBonus = 25;

		/// <summary>
		/// Added to PlayerDanceScore's base when DanceRVUsed is set and when the Dancepack product
		/// is owned.
		/// </summary>
		const int DanceRVBonus = 15;
		const int DanceIAPBonus = 25;

		public const int FTUECount = 4;

		GameAnimatorData animatorData;

		/// <summary>
		/// Stage items per category, built by InitStageItemData and rebuilt by ResetStageItemData.
		/// In every list an item's position equals its m_Index, which InitSceneStage relies on when
		/// it indexes a list by item number.
		/// </summary>
		Dictionary<DanceStageCategory, List<GameDanceStageItemData>> m_StageCategoryItemList;
		/// <summary>
		/// Skills per role; InitSkillsData fills only the Ballet key, with 32 entries (four move
		/// groups of eight).
		/// </summary>
		public Dictionary<GameRoleID, List<GameSkillsData>> m_DanceSkills;
		/// <summary>
		/// The initializer's empty list is replaced by InitWowAudioData during construction.
		/// </summary>
		public List<string> needWowAudioAnims = new List<string> ();

		/// <summary>
		/// Fetched in Init; holds the current role, the per-role records and the dance entry count
		/// read by GetRoleRank.
		/// </summary>
		public GameRecordStateModel recordStateModel;
		/// <summary>
		/// Set by InitVideoData, not by Init, so it stays null until InitVideoData has run.
		/// </summary>
		public GameVideoRecordModel recordVideoModel;

		/// <summary>
		/// Coins per hit grade. CoinPerMiss has no initializer and so starts at 0. All four are
		/// static, so every instance shares them.
		/// </summary>
		public static int CoinPerMiss;
		public static int CoinPerGood = 3;
		public static int CoinPerCool = 5;
		public static int CoinPerPerfect = 10;

		public bool canRotate = true;
		public string bgAudioID = string.Empty;
		public bool recordSoundState = true;
		public int ShowCBTime;
		public List<GameRoleID> LoadedRole = new List<GameRoleID> ();

		/// <summary>
		/// Maps each role ID to the dress-holder id used to create roles and look up dress holders;
		/// InitPlayer fills four entries. CreateRandomVideoData and GetRoleByVideoData index it
		/// directly, so a role ID missing here throws KeyNotFoundException.
		/// </summary>
		public Dictionary<GameRoleID, string> m_RoleBaseInfoDic;

		/// <summary>
		/// Scene-to-store product table read by GetSceneStoreID; scenes not in it fall back to
		/// AllItems.
		/// </summary>
		Dictionary<TallenorSceneID, TallenorStoreID> m_SceneStoreData;

		/// <summary>
		/// Each array has five entries, one per step. PlayerFTUEFansGained holds the step-to-step
		/// differences of PlayerFTUEFans (1049 - 337 = 712, 2019 - 1049 = 970), so changing one
		/// array means changing the other to match.
		/// </summary>
		public int[] PlayerFTUEDUScore = new int[]{ 80, 90, 70, 55, 85 };
		public int[] PlayerFTUEFitnessScore = new int[]{ 20, 20, 55, 50, 65 };
		public int[] PlayerFTUEShowScore = new int[]{ 40, 45, 55, 25, 60 };
		public int[] PlayerFTUEFans = new int[]{ 337, 1049, 2019, 2144, 3644 };
		public int[] PlayerFTUEFansGained = new int[]{ 337, 712, 970, 125, 1500 };
		public int[] PlayerFTUEStarNum = new int[]{ 2, 2, 2, 1, 3 };

		/// <summary>
		/// Per-session flags read by the score properties and reset together by CleanGLD.
		/// </summary>
		public bool DuMessionCompleted;
		public bool DURVUsed;
		public bool FitnessRVUsed;
		public bool DanceRVUsed;
		public int GymHardLevel;

		/// <summary>
		/// Init runs inside the constructor, before any [Inject] property can be set, so nothing
		/// Init calls may use StoreControl or CurRoleChangeSignal.
		/// </summary>
		public GameGlobalData(){
			Init ();
		}

		/// <summary>
		/// Fetches the animator data instance, then builds the stage, skill and wow-audio catalogs.
		/// The three builders do not read each other's data.
		/// </summary>
		void InitDanceData(){
			animatorData = TallenorRoot.GetInstance<GameAnimatorData>();
			InitStageItemData();
			InitSkillsData();
			InitWowAudioData();
		}

		/// <summary>
		/// The clear has to come first, because InitStageItemData uses Dictionary.Add, which throws
		/// ArgumentException for a key that is already present. Rebuilding also sets every item's
		/// m_Select back to its default.
		/// </summary>
		public void ResetStageItemData(){
			m_StageCategoryItemList.Clear ();
			InitStageItemData ();
		}

		/// <summary>
		/// Each category gets five items except music, which gets six. Item 0 starts selected in
		/// the four scene categories; in music, item 1 does. Lock types are fixed per item as Non,
		/// RV or IAP.
		/// </summary>
		void InitStageItemData(){
			// Creates the dictionary on first use only; ResetStageItemData reuses the cleared
			// instance.
			if(m_StageCategoryItemList==null){
				m_StageCategoryItemList = new Dictionary<DanceStageCategory, List<GameDanceStageItemData>> ();
			}

			List<GameDanceStageItemData> itemList0 = new List<GameDanceStageItemData> ();
			GameDanceStageItemData m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 0;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Audio;
			m_Item0.m_IconPath = "item/decoration_001";
			m_Item0.m_TargetObjPath = "skatepark_decoration_001";
			m_Item0.m_LockType = TallenorLockType.Non;
			m_Item0.m_Select = true;
			itemList0.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 1;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Audio;
			m_Item0.m_IconPath = "item/decoration_002";
			m_Item0.m_TargetObjPath = "skatepark_decoration_002";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList0.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 2;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Audio;
			m_Item0.m_IconPath = "item/decoration_003";
			m_Item0.m_TargetObjPath = "skatepark_decoration_003";
			m_Item0.m_LockType = TallenorLockType.IAP;
			itemList0.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 3;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Audio;
			m_Item0.m_IconPath = "item/decoration_004";
			m_Item0.m_TargetObjPath = "skatepark_decoration_004";
			m_Item0.m_LockType = TallenorLockType.Non;
			itemList0.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 4;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Audio;
			m_Item0.m_IconPath = "item/decoration_005";
			m_Item0.m_TargetObjPath = "skatepark_decoration_005";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList0.Add (m_Item0);

			m_StageCategoryItemList.Add (DanceStageCategory.DanceStage_Audio, itemList0);

			List<GameDanceStageItemData> itemList1 = new List<GameDanceStageItemData> ();
			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 0;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_BG;
			m_Item0.m_IconPath = "item/ground_001";
			m_Item0.m_TargetObjPath = "skatepark_ground_001";
			m_Item0.m_LockType = TallenorLockType.Non;
			m_Item0.m_Select = true;
			itemList1.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 1;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_BG;
			m_Item0.m_IconPath = "item/ground_002";
			m_Item0.m_TargetObjPath = "skatepark_ground_002";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList1.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 2;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_BG;
			m_Item0.m_IconPath = "item/ground_003";
			m_Item0.m_TargetObjPath = "skatepark_ground_003";
			m_Item0.m_LockType = TallenorLockType.IAP;
			itemList1.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 3;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_BG;
			m_Item0.m_IconPath = "item/ground_004";
			m_Item0.m_TargetObjPath = "skatepark_ground_004";
			m_Item0.m_LockType = TallenorLockType.Non;
			itemList1.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 4;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_BG;
			m_Item0.m_IconPath = "item/ground_005";
			m_Item0.m_TargetObjPath = "skatepark_ground_005";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList1.Add (m_Item0);

			m_StageCategoryItemList.Add (DanceStageCategory.DanceStage_BG, itemList1);

			List<GameDanceStageItemData> itemList2 = new List<GameDanceStageItemData> ();
			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 0;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Floor;
			m_Item0.m_IconPath = "item/track_001";
			m_Item0.m_TargetObjPath = "skatepark_track_001";
			m_Item0.m_LockType = TallenorLockType.Non;
			m_Item0.m_Select = true;
			itemList2.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 1;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Floor;
			m_Item0.m_IconPath = "item/track_002";
			m_Item0.m_TargetObjPath = "skatepark_track_002";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList2.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 2;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Floor;
			m_Item0.m_IconPath = "item/track_003";
			m_Item0.m_TargetObjPath = "skatepark_track_003";
			m_Item0.m_LockType = TallenorLockType.IAP;
			itemList2.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 3;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Floor;
			m_Item0.m_IconPath = "item/track_004";
			m_Item0.m_TargetObjPath = "skatepark_track_004";
			m_Item0.m_LockType = TallenorLockType.Non;
			itemList2.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 4;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Floor;
			m_Item0.m_IconPath = "item/track_005";
			m_Item0.m_TargetObjPath = "skatepark_track_005";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList2.Add (m_Item0);

			m_StageCategoryItemList.Add (DanceStageCategory.DanceStage_Floor, itemList2);

			List<GameDanceStageItemData> itemList3 = new List<GameDanceStageItemData> ();
			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 0;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Route;
			m_Item0.m_IconPath = "item/route_01";
			m_Item0.m_TargetObjPath = "skatepark_route_001";
			m_Item0.m_LockType = TallenorLockType.Non;
			m_Item0.m_Select = true;
			itemList3.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 1;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Route;
			m_Item0.m_IconPath = "item/route_02";
			m_Item0.m_TargetObjPath = "skatepark_route_002";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList3.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 2;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Route;
			m_Item0.m_IconPath = "item/route_03";
			m_Item0.m_TargetObjPath = "skatepark_route_003";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList3.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 3;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Route;
			m_Item0.m_IconPath = "item/route_04";
			m_Item0.m_TargetObjPath = "skatepark_route_004";
			m_Item0.m_LockType = TallenorLockType.Non;
			itemList3.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 4;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Route;
			m_Item0.m_IconPath = "item/route_05";
			m_Item0.m_TargetObjPath = "skatepark_route_005";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList3.Add (m_Item0);

			m_StageCategoryItemList.Add (DanceStageCategory.DanceStage_Route, itemList3);

			// Music item 0 has an empty target path and is not the default selection; item 1 is.
			List<GameDanceStageItemData> itemList = new List<GameDanceStageItemData> ();
			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 0;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Musics;
			m_Item0.m_IconPath = "item/apple music";
			m_Item0.m_TargetObjPath = "";
			m_Item0.m_LockType = TallenorLockType.Non;
			itemList.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 1;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Musics;
			m_Item0.m_IconPath = "item/musci_01";
			m_Item0.m_TargetObjPath = "bgm/hiphop_theatre_dance_music_01";
			m_Item0.m_LockType = TallenorLockType.Non;
			m_Item0.m_Select = true;
			itemList.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 2;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Musics;
			m_Item0.m_IconPath = "item/musci_02";
			m_Item0.m_TargetObjPath = "bgm/hiphop_theatre_dance_music_02";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 3;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Musics;
			m_Item0.m_IconPath = "item/musci_03";
			m_Item0.m_TargetObjPath = "bgm/hiphop_theatre_dance_music_03";
			m_Item0.m_LockType = TallenorLockType.IAP;
			itemList.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 4;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Musics;
			m_Item0.m_IconPath = "item/musci_04";
			m_Item0.m_TargetObjPath = "bgm/hiphop_theatre_dance_music_04";
			m_Item0.m_LockType = TallenorLockType.Non;
			itemList.Add (m_Item0);

			m_Item0 = new GameDanceStageItemData ();
			m_Item0.m_Index = 5;
			m_Item0.CategoryID = DanceStageCategory.DanceStage_Musics;
			m_Item0.m_IconPath = "item/musci_05";
			m_Item0.m_TargetObjPath = "bgm/hiphop_theatre_dance_music_05";
			m_Item0.m_LockType = TallenorLockType.RV;
			itemList.Add (m_Item0);

			m_StageCategoryItemList.Add (DanceStageCategory.DanceStage_Musics, itemList);
		}

		/// <summary>
		/// The path depends only on index; roleID is not read and the initial value is always
		/// overwritten. Example: index 3 gives bgm/tallenor_skateboard_skating_arena_music_3.
		/// </summary>
		public string GetDanceAudioID(GameRoleID roleID, int index){
			string _result = "bgm/tallenor_skateboard_skating_arena_music_1";
				_result = string.Format ("bgm/tallenor_skateboard_skating_arena_music_{0}", index);

			return _result;
		}	


		/// <summary>
		/// Returns the stored list itself, not a copy, so a caller that changes m_Select or other
		/// fields changes the catalog. An unknown category gives null.
		/// </summary>
		public List<GameDanceStageItemData> GetItemList(DanceStageCategory category){
			if(m_StageCategoryItemList.ContainsKey(category)){
				return m_StageCategoryItemList [category];
			}

			return null;
		}

		/// <summary>
		/// Builds one list of 32 skills: the groups Banister, Barrier, Jump and Step in that order,
		/// eight each. Lock types follow lockTypeArray by position within the group.
		/// </summary>
		void InitSkillsData(){
			m_DanceSkills = new Dictionary<GameRoleID, List<GameSkillsData>> ();
			List<GameSkillsData> m_SkillsList = new List<GameSkillsData> ();
			GameSkillsData m_Item = null;

			// One lock type per trick position; the array's length sets how many tricks each group
			// gets.
			TallenorLockType[] lockTypeArray = new TallenorLockType[]{ 
				TallenorLockType.Non,TallenorLockType.Non,TallenorLockType.RV,
				TallenorLockType.IAP,TallenorLockType.Non,TallenorLockType.IAP,
				TallenorLockType.IAP,TallenorLockType.IAP 
			};

			for(int i=0;i<lockTypeArray.Length;i++){
				m_Item = new GameSkillsData();
				m_Item.moveGroup = DanceMoveGroup.Banister;
				m_Item.m_Index = i;
				// Names put i+1 after a literal 0. Example: i = 2 gives icon banisters03 and the
				// two animations arena_banister030 and arena_banister032; the other groups get a
				// single animation each.
				m_Item.m_IconPath = string.Format("banisters0{0:D}",i+1);
				m_Item.m_TargetAnis = new List<string> {string.Format("arena_banister0{0}0",i+1),string.Format("arena_banister0{0}2",i+1)};
				m_Item.m_LockType = lockTypeArray [i];
				m_SkillsList.Add (m_Item);
			}

			for(int i=0;i<lockTypeArray.Length;i++){
				m_Item = new GameSkillsData ();
				m_Item.moveGroup = DanceMoveGroup.Barrier;
				m_Item.m_Index = i;
				m_Item.m_IconPath = string.Format ("barrier0{0:D}", i + 1);
				m_Item.m_TargetAnis = new List<string>{ string.Format ("arena_barrier0{0:D}", i + 1) };
				m_Item.m_LockType = lockTypeArray [i];
				m_SkillsList.Add(m_Item);
			}

			for(int i=0;i<lockTypeArray.Length;i++){
				m_Item = new GameSkillsData ();
				m_Item.moveGroup = DanceMoveGroup.Jump;
				m_Item.m_Index = i;
				m_Item.m_IconPath = string.Format ("jump0{0:D}", i + 1);
				m_Item.m_TargetAnis = new List<string>{ string.Format ("arena_jump0{0:D}", i + 1) };
				m_Item.m_LockType = lockTypeArray [i];
				m_SkillsList.Add(m_Item);
			}

			for(int i=0;i<lockTypeArray.Length;i++){
				m_Item = new GameSkillsData ();
				m_Item.moveGroup = DanceMoveGroup.Step;
				m_Item.m_Index = i;
				m_Item.m_IconPath = string.Format ("step0{0:D}", i + 1);
				m_Item.m_TargetAnis = new List<string>{ string.Format ("arena_step0{0:D}", i + 1) };
				m_Item.m_LockType = lockTypeArray [i];
				m_SkillsList.Add(m_Item);
			}

			// Only Ballet receives a list, so GetDanceSkills returns null for every other role.
			m_DanceSkills.Add (GameRoleID.Ballet, m_SkillsList);

		}

		/// <summary>
		/// Returns the stored list itself; a role without an entry gives null.
		/// </summary>
		public List<GameSkillsData> GetDanceSkills(GameRoleID gameRoleID){
			if(m_DanceSkills.ContainsKey (gameRoleID)){
				return m_DanceSkills [gameRoleID];
			}

			return null;
		}

		/// <summary>
		/// Entries follow the animation name patterns of InitSkillsData. Example: arena_banister022
		/// is the second animation of banister trick 2, and arena_jump04 is the animation of jump
		/// trick 4.
		/// </summary>
		void InitWowAudioData(){
			needWowAudioAnims = new List<string>();
			needWowAudioAnims.Add("arena_banister022");
			needWowAudioAnims.Add("arena_banister042");
			needWowAudioAnims.Add("arena_banister082");
			needWowAudioAnims.Add("arena_barrier02");	
			needWowAudioAnims.Add("arena_barrier04");
			needWowAudioAnims.Add("arena_barrier06");
			needWowAudioAnims.Add("arena_barrier08");
			needWowAudioAnims.Add("arena_jump01");
			needWowAudioAnims.Add("arena_jump04");
			needWowAudioAnims.Add("arena_jump06");
			needWowAudioAnims.Add("arena_jump07");
			needWowAudioAnims.Add("arena_step01");
			needWowAudioAnims.Add("arena_step04");
			needWowAudioAnims.Add("arena_step07");
		}

		/// <summary>
		/// Seeds the rank video list once, and only when it is empty: one random video per name in
		/// GameRoleDB.GamePlayersName, each stored as a JSON string.
		/// </summary>
		public void InitVideoData(){
			recordVideoModel = TallenorRoot.GetInstance<GameVideoRecordModel> ();
			if(recordVideoModel.BalletRankVideoList.Count==0){
				for(int i=0;i<GameRoleDB.GamePlayersName.Length;i++){
					GameVideoData videoData = CreateRandomVideoData(GameRoleDB.GamePlayersName[i]);
					string videoString = JsonMapper.ToJson (videoData);
					recordVideoModel.BalletRankVideoList.Add (videoString);
				}

				// The Add calls changed the list in place; this assignment writes it back through
				// BalletRankVideoList itself, so any logic tied to assigning that member runs.
				recordVideoModel.BalletRankVideoList = recordVideoModel.BalletRankVideoList;
			}
		}

		/// <summary>
		/// Builds a Ballet rival: random face values, no makeup, a random common suit from the
		/// role's dress holder, then random stage picks, skills, music track, effects, dance
		/// animations and board.
		/// </summary>
		public GameVideoData CreateRandomVideoData(string pPlayerName){
			GameVideoData _videoData = new GameVideoData ();
			TallenorAssetControl _assetControl = TallenorRoot.GetInstance<TallenorAssetControl> ();

			GameCharacterVideoData _characterVideoData = new GameCharacterVideoData ();
			_characterVideoData.m_CurRoleID = GameRoleID.Ballet;
			_characterVideoData.playerName = pPlayerName;
			_characterVideoData.m_CurPlayerHomeData = GetRandomHomeData ();
			_characterVideoData.m_CurPlayerMakeupData = GetRandomMakeupData ();
			// Ballet maps to the dress-holder id player in InitPlayer.
			string _roleID = this.m_RoleBaseInfoDic [_characterVideoData.m_CurRoleID];
			_characterVideoData.m_CurPlayerDressData = _assetControl.ConfigHolder.GetRoleDressHolder (_roleID).GetRandomSuitItemIds ("common", false);
			_videoData.m_CurCharacterData = _characterVideoData;

			GameSceneVideoData _sceneVideoData = new GameSceneVideoData ();
			// Five stage picks in InitSceneStage's category order: BG, Floor, Audio, Route and
			// music. The int form of Random.Range excludes its upper bound, so the first four are
			// 0..4 and the music pick is 1..5, which skips music item 0 and its empty path.
			// Element 3, the route, drives both the skill list and the dance animations below.
			int[] _danceOptions = new int[]{ Random.Range (0, 5), Random.Range (0, 5), Random.Range (0, 5), Random.Range (0, 5), Random.Range (1, 6) };
			_sceneVideoData.m_CurDanceStageData = _danceOptions;
			_sceneVideoData.m_CurPlayerSkillData = GetDanceSkillData (_danceOptions[3]);
			// The track number is drawn separately (1..5) and need not match the music pick in
			// element 4.
			_sceneVideoData.bgMusicId = string.Format("bgm/tallenor_skateboard_skating_arena_music_{0}",Random.Range(1,6));
			_sceneVideoData.danceEffectList = GetDanceEffectData ();
			_sceneVideoData.danceAnimList = GetRandomDanceAnims(_danceOptions[3]);
			_sceneVideoData.boardData = SkateboardItemData.CreateRandomData ();
			_videoData.m_CurSceneData = _sceneVideoData;

			return _videoData;
		}

		/// <summary>
		/// Routes 0 and 1 get one dance animation, routes 2 and 3 get two, and any other route,
		/// including 4, gets an empty list. Random.Range(1, 5) gives 1..4, so the names run from
		/// arena_dance01 to arena_dance04.
		/// </summary>
		List<string> GetRandomDanceAnims(int pRouteIndex){
			List<string> _danceAnims = new List<string> ();
			switch(pRouteIndex){
			case 0:
			case 1:
				_danceAnims = new List<string>{ "arena_dance0" + Random.Range (1, 5).ToString () };
				break;
			case 2:
			case 3:
				_danceAnims = new List<string>{ "arena_dance0" + Random.Range (1, 5).ToString (), "arena_dance0" + Random.Range (1, 5).ToString() };
				break;
			}

			return _danceAnims;
		}

		/// <summary>
		/// For routes 0..4, walks a fixed sequence of move groups (eight groups, or ten for route
		/// 4) and picks one random skill from that group in the Ballet catalog; the same skill can
		/// be picked more than once. Any other route gives an empty list. The Ballet list must
		/// exist and every named group must have a skill: Random.Range(0, 0) returns 0, and
		/// indexing an empty tList then throws.
		/// </summary>
		public List<GameSkillsData> GetDanceSkillData(int pRouteIndex){
			List<GameSkillsData> _globalSkillDatas = GetDanceSkills (GameRoleID.Ballet);
			List<GameSkillsData> _srcSkillDatas = new List<GameSkillsData> ();

			List<DanceMoveGroup> _movegroupList = new List<DanceMoveGroup> ();
			switch (pRouteIndex) {
			case 0:
				_movegroupList = new List<DanceMoveGroup> { 
					DanceMoveGroup.Jump, DanceMoveGroup.Banister, DanceMoveGroup.Barrier, 
					DanceMoveGroup.Banister, DanceMoveGroup.Jump, DanceMoveGroup.Step, 
					DanceMoveGroup.Banister, DanceMoveGroup.Jump }; 
				for (int i = 0; i < _movegroupList.Count; i++) {
					// The lambda captures i, but ToList runs the filter at once, so each pass
					// filters with its own value of i.
					List<GameSkillsData> tList = _globalSkillDatas.Where(s=>s.moveGroup==_movegroupList[i]).ToList();
					_srcSkillDatas.Add(tList[Random.Range(0,tList.Count)]);
				}
				break;
			case 1:
				_movegroupList = new List<DanceMoveGroup> { 
					DanceMoveGroup.Banister, DanceMoveGroup.Jump, DanceMoveGroup.Jump, 
					DanceMoveGroup.Jump, DanceMoveGroup.Banister, DanceMoveGroup.Step, 
					DanceMoveGroup.Banister, DanceMoveGroup.Barrier }; 
				for (int i = 0; i < _movegroupList.Count; i++) {
					List<GameSkillsData> tList = _globalSkillDatas.Where(s=>s.moveGroup==_movegroupList[i]).ToList();
					_srcSkillDatas.Add(tList[Random.Range(0,tList.Count)]);
				}
				break;
			case 2:
				_movegroupList = new List<DanceMoveGroup> { 
					DanceMoveGroup.Banister, DanceMoveGroup.Jump, DanceMoveGroup.Barrier,
					DanceMoveGroup.Jump, DanceMoveGroup.Banister, DanceMoveGroup.Jump,
					DanceMoveGroup.Jump, DanceMoveGroup.Banister }; 
				for (int i = 0; i < _movegroupList.Count; i++) {
					List<GameSkillsData> tList = _globalSkillDatas.Where(s=>s.moveGroup==_movegroupList[i]).ToList();
					_srcSkillDatas.Add(tList[Random.Range(0,tList.Count)]);
				}
				break;
			case 3:
				_movegroupList = new List<DanceMoveGroup> { 
					DanceMoveGroup.Barrier, DanceMoveGroup.Banister, DanceMoveGroup.Barrier,
					DanceMoveGroup.Barrier, DanceMoveGroup.Jump, DanceMoveGroup.Jump, DanceMoveGroup.Jump,
					DanceMoveGroup.Banister }; 
				for (int i = 0; i < _movegroupList.Count; i++) {
					List<GameSkillsData> tList = _globalSkillDatas.Where(s=>s.moveGroup==_movegroupList[i]).ToList();
					_srcSkillDatas.Add(tList[Random.Range(0,tList.Count)]);
				}
				break;
			case 4:
				_movegroupList = new List<DanceMoveGroup> { 
					DanceMoveGroup.Jump, DanceMoveGroup.Barrier, DanceMoveGroup.Banister,
					DanceMoveGroup.Jump, DanceMoveGroup.Barrier, DanceMoveGroup.Jump,
					DanceMoveGroup.Jump,DanceMoveGroup.Jump,DanceMoveGroup.Jump,
					DanceMoveGroup.Jump}; 
				for (int i = 0; i < _movegroupList.Count; i++) {
					List<GameSkillsData> tList = _globalSkillDatas.Where(s=>s.moveGroup==_movegroupList[i]).ToList();
					_srcSkillDatas.Add(tList[Random.Range(0,tList.Count)]);
				}
				break;
			}

			return _srcSkillDatas;
		}

		/// <summary>
		/// Adds effects at random times, starting at 0.05..0.15 and stepping by 0.09..0.19 while
		/// the time stays below 0.8. The float bounds are inclusive, so the count ranges from 4
		/// (0.15, 0.34, 0.53, 0.72) to 9 (0.05 up to 0.77 in steps of 0.09).
		/// </summary>
		public List<GameSceneEffectData> GetDanceEffectData(){
			List<GameSceneEffectData> _srcEffectDatas = new List<GameSceneEffectData> ();

			for (float i = Random.Range (0.05f, 0.15f); i < 0.8f; i += Random.Range (0.09f, 0.19f)) {
				GameSceneEffectData _effectData = new GameSceneEffectData ();
				_effectData.m_Time = i;
				_effectData.m_EffectCategory = GetRandomEffectCategory ();
				_effectData.m_Index = GetRandomEffectIndex (_effectData.m_EffectCategory);
				_srcEffectDatas.Add (_effectData);
			}

			return _srcEffectDatas;
		}

		/// <summary>
		/// Random.Range(0, 3) gives 0..2, so only TrailHand, TrailSkateboard and Interactive are
		/// returned and the None default is never kept.
		/// </summary>
		DanceEffectCategory GetRandomEffectCategory(){
			DanceEffectCategory _effectCategory = DanceEffectCategory.DanceEffect_None;
			switch (Random.Range (0, 3)) {
			case 0:
				_effectCategory = DanceEffectCategory.DanceEffect_TrailHand;
				break;
			case 1:
				_effectCategory = DanceEffectCategory.DanceEffect_TrailSkateboard;
				break;
			case 2:
				_effectCategory = DanceEffectCategory.DanceEffect_Interactive;
				break;
			}

			return _effectCategory;
		}

		/// <summary>
		/// Each category has its own index range. Stage and TrailHand draw 0..3, Dance and Light
		/// draw 0..2, and Interactive and TrailSkateboard draw 0..1. Any other category gives 0.
		/// </summary>
		public int GetRandomEffectIndex (DanceEffectCategory effectCategory)
		{
			int _effectIndex = 0;

			switch (effectCategory) {
			case DanceEffectCategory.DanceEffect_Dance:
				_effectIndex = Random.Range (0, 3);
				break;
			case DanceEffectCategory.DanceEffect_Interactive:
				_effectIndex = Random.Range (0, 2);
				break;
			case DanceEffectCategory.DanceEffect_Light:
				_effectIndex = Random.Range (0, 3);
				break;
			case DanceEffectCategory.DanceEffect_Stage:
				_effectIndex = Random.Range (0, 4);
				break;
			case DanceEffectCategory.DanceEffect_TrailHand:
				_effectIndex = Random.Range (0, 4);
				break;
			case DanceEffectCategory.DanceEffect_TrailSkateboard:
				_effectIndex = Random.Range (0, 2);
				break;
			}

			return _effectIndex;
		}

		/// <summary>
		/// Eyeball and eyebrow draw 0..11 and the five size and colour values draw 0..5. Readers
		/// find entries by category, so their order does not matter.
		/// </summary>
		List<GameCharacterRoleData> GetRandomHomeData(){
			List<GameCharacterRoleData> _srcRoleData = new List<GameCharacterRoleData> ();
			_srcRoleData.Add (new GameCharacterRoleData (GameHomeCategory.EyeBall, Random.Range(0,12)));
			_srcRoleData.Add (new GameCharacterRoleData (GameHomeCategory.EyeBrow, Random.Range(0,12)));
			_srcRoleData.Add (new GameCharacterRoleData (GameHomeCategory.SkinColor, Random.Range(0,6)));
			_srcRoleData.Add (new GameCharacterRoleData (GameHomeCategory.FaceSize, Random.Range(0,6)));
			_srcRoleData.Add (new GameCharacterRoleData (GameHomeCategory.EyeSize, Random.Range(0,6)));
			_srcRoleData.Add (new GameCharacterRoleData (GameHomeCategory.NoseSize, Random.Range(0,6)));
			_srcRoleData.Add (new GameCharacterRoleData (GameHomeCategory.MouthSize, Random.Range(0,6)));

			return _srcRoleData;
		}

		/// <summary>
		/// Returning null makes GetRoleByVideoData skip its makeup block for generated videos.
		/// </summary>
		List<GameCharacterMakeupData> GetRandomMakeupData(){
			return null;
		}

        /// <summary>
        /// Creates a temporary role from the dress-holder id mapped to the video's role. It then
        /// applies the dress, hair colour, face values and makeup in that order, runs ChangeHair,
        /// and sets the hair colour again.
        /// </summary>
        public TallenorRoleEntity GetRoleByVideoData(GameVideoData pVideoData)
        {
            TallenorRoleControl _roleControl = TallenorRoot.GetInstance<TallenorRoleControl>();

            GameHomeData _homeData = TallenorRoot.GetInstance<GameHomeData>();

            string _roleID = this.m_RoleBaseInfoDic[pVideoData.m_CurCharacterData.m_CurRoleID];

            TallenorRoleEntity _role = _roleControl.CreateTempRole(_roleID, _roleID);

            GameCharacterVideoData _characterVideoData = pVideoData.m_CurCharacterData;

            _role.Dress.AddDressItem(_characterVideoData.m_CurPlayerDressData, null);

            HairColorData.Instance.SetHairMaterial(_role, _characterVideoData.m_CurPlayerHairColorIndex);

            // Face values are looked up by category, so list order does not matter.
            // GetRandomHomeData and GetCurRoleHomeData both supply all seven categories.
            if (_characterVideoData.m_CurPlayerHomeData != null)
            {
                _homeData.SetEyeBall(_role, _characterVideoData.m_CurPlayerHomeData.Find(match => match.m_CurHomeCategory == GameHomeCategory.EyeBall).m_Index);
                _homeData.SetEyeBrow(_role, _characterVideoData.m_CurPlayerHomeData.Find(match => match.m_CurHomeCategory == GameHomeCategory.EyeBrow).m_Index);
                _homeData.SetEyeSize(_role, _characterVideoData.m_CurPlayerHomeData.Find(match => match.m_CurHomeCategory == GameHomeCategory.EyeSize).m_Index);
                _homeData.SetFaceSize(_role, _characterVideoData.m_CurPlayerHomeData.Find(match => match.m_CurHomeCategory == GameHomeCategory.FaceSize).m_Index);
                _homeData.SetMouthSize(_role, _characterVideoData.m_CurPlayerHomeData.Find(match => match.m_CurHomeCategory == GameHomeCategory.MouthSize).m_Index);
                _homeData.SetNoseSize(_role, _characterVideoData.m_CurPlayerHomeData.Find(match => match.m_CurHomeCategory == GameHomeCategory.NoseSize).m_Index);
                _homeData.SetSkinColor(_role, _characterVideoData.m_CurPlayerHomeData.Find(match => match.m_CurHomeCategory == GameHomeCategory.SkinColor).m_Index);
            }

            // Skipped when makeup is null, as with generated videos. Otherwise each category's
            // entry is passed on as Find returns it, and ClearPaintKit runs after the painting
            // layer is set.
            if (_characterVideoData.m_CurPlayerMakeupData != null)
            {
                _homeData.SetMakeupCheek(_role, _characterVideoData.m_CurPlayerMakeupData.Find(match => match.m_CurMakeupCategory == TallenorMakeupCategory.Cheek));
                _homeData.SetMakeupEyelish(_role, _characterVideoData.m_CurPlayerMakeupData.Find(match => match.m_CurMakeupCategory == TallenorMakeupCategory.Eyelash));
                _homeData.SetMakeupEyeline(_role, _characterVideoData.m_CurPlayerMakeupData.Find(match => match.m_CurMakeupCategory == TallenorMakeupCategory.Eyeline));
                _homeData.SetMakeupEyeshadow(_role, _characterVideoData.m_CurPlayerMakeupData.Find(match => match.m_CurMakeupCategory == TallenorMakeupCategory.Eyeshadow));
                _homeData.SetMakeupLipgloss(_role, _characterVideoData.m_CurPlayerMakeupData.Find(match => match.m_CurMakeupCategory == TallenorMakeupCategory.Lipgloss));
                _homeData.SetMakeupLipstick(_role, _characterVideoData.m_CurPlayerMakeupData.Find(match => match.m_CurMakeupCategory == TallenorMakeupCategory.Lipstick));
                _homeData.SetMakeupPainting(_role, _characterVideoData.m_CurPlayerMakeupData.Find(match => match.m_CurMakeupCategory == TallenorMakeupCategory.Painting));
                _homeData.ClearPaintKit();
            }

            // ChangeHair can swap the hair mesh, and the hair colour is set both before and after
            // it.
            ChangeHair(_role);
            HairColorData.Instance.SetHairMaterial(_role, _characterVideoData.m_CurPlayerHairColorIndex);
            return _role;
        }			

		//properties
		public int bgMusicIndex{ get; set; }

		/// <summary>
		/// Categories 0..3 select BG, Floor, Audio and Route and instantiate that item's target
		/// prefab under parentTrans. Category 4 only records the music index, and other values do
		/// nothing. itemIndex is a list position, so a value out of range throws.
		/// </summary>
		public void InitSceneStage(int categoryIndex, int itemIndex, Transform parentTrans){
			switch (categoryIndex) {
			case 0:
				TallenorLoad.Instantiate (GetItemList (DanceStageCategory.DanceStage_BG) [itemIndex].m_TargetObjPath, parentTrans, TallenorLoad.TransStayOption.Non);
				break;
			case 1:
				TallenorLoad.Instantiate (GetItemList (DanceStageCategory.DanceStage_Floor) [itemIndex].m_TargetObjPath, parentTrans, TallenorLoad.TransStayOption.Non);
				break;
			case 2:
				TallenorLoad.Instantiate (GetItemList (DanceStageCategory.DanceStage_Audio) [itemIndex].m_TargetObjPath, parentTrans, TallenorLoad.TransStayOption.Non);
				break;
			case 3:
				TallenorLoad.Instantiate (GetItemList (DanceStageCategory.DanceStage_Route) [itemIndex].m_TargetObjPath, parentTrans, TallenorLoad.TransStayOption.Non);
				break;
			case 4:
				bgMusicIndex = itemIndex;
				break;
			}
		}

		//properties
		public bool havePickedSong
		{
			get;
			set;
		}
		public MusicSongInfo pickedSongInfo{ get; set;}

		public string currMusicModelName{ get; set; }

		public bool DanceSceneFinished{get;set;}

			
		public bool IsDebugMode{
			get{ 
				return true;
			}
		}

		//properties
		public int getMaxStar{ 
			// Allows 1 star while the contest guide is enabled, otherwise 3.
			get{ 
				if(GuideData.GetGuideEnable("guide_contest")){
					return 1;
				}else{
					return 3;
				}
			}
		}

		public bool flowEnterMakeup{get;set;}

		/// <summary>
		/// The record state model is fetched first; the role, dance and store tables are filled
		/// after it.
		/// </summary>
		private void Init(){
			this.recordStateModel = TallenorRoot.GetInstance<GameRecordStateModel>();

			InitPlayer ();
			InitDanceData ();
			InitStoreData ();
        }

		/// <summary>
		/// ChangeHair checks for the holder ids player and hiphop from this table, and
		/// AddHiphopPantsCloth checks for hiphop.
		/// </summary>
		private void InitPlayer(){
			m_RoleBaseInfoDic = new Dictionary<GameRoleID, string> ();
			m_RoleBaseInfoDic.Add (GameRoleID.Ballet, "player");
			m_RoleBaseInfoDic.Add (GameRoleID.HipHop, "hiphop");
			m_RoleBaseInfoDic.Add (GameRoleID.Boy, "boy");
			m_RoleBaseInfoDic.Add (GameRoleID.NudeModel, "nudemodel");
		}

		/// <summary>
		/// TryGetValue sets _result to null when ID is absent, so an unknown role gives null rather
		/// than the empty string.
		/// </summary>
		public string GetRoleName(GameRoleID ID){
			string _result = string.Empty;
			m_RoleBaseInfoDic.TryGetValue (ID, out _result);

			return _result;
		}

		/// <summary>
		/// Stores the role in the record state model and then dispatches the change signal, so
		/// listeners read the new value. The signal is injected, so setting this before injection
		/// throws a NullReferenceException.
		/// </summary>
		public GameRoleID curRole{
			get{ 
				return recordStateModel.CurrentRoleID;
			}
			set{
				recordStateModel.CurrentRoleID = value;
				CurRoleChangeSignal.Dispatch ();
			}
		}

		//properties
		public GameRoleDB curRoleInfos
		{
			get 
			{ 
				return  roleInfos(this.curRole);
			}
		}

		/// <summary>
		/// Finds a role's record, or creates, adds and saves one on first request; reading
		/// curRoleInfos can therefore cause a save.
		/// </summary>
		public GameRoleDB roleInfos(GameRoleID pGameRoleID)
		{
			GameRoleDB _result = recordStateModel.roleDB.Find (info => info.roleID == pGameRoleID);
			if(_result==null){
				_result = new GameRoleDB (pGameRoleID);
				recordStateModel.roleDB.Add (_result);
				this.SaveRoleInfos();
			}

			return _result;
		}

		/// <summary>
		/// Role records live inside the record state model, so changes to a GameRoleDB are
		/// persisted through this call.
		/// </summary>
		public void SaveRoleInfos()
		{
			recordStateModel.PublicSave ();
		}

		//public methods
		/// <summary>
		/// 获取玩家的排名，从100名到第1名
		/// </summary>
		/// <returns>The role rank.</returns>
		public int GetRoleRank(bool pAdjustGLD=false){
			// This is the stored rank list, so the changes below alter saved rival fans. On the
			// second dance entry, rivals 69 and 70 get fixed fans; this needs at least 71 entries.
			// On the third entry, two different random rivals at indices 70..98 get fixed fans;
			// this needs at least 99 entries.
			List<GameRankItemData>	_subRankData = curRoleInfos.rankData;

			if (pAdjustGLD) {
				if(recordStateModel.EnterDanceTime==2){
					_subRankData [69].fans = 1970;
					_subRankData [70].fans = 1950;
				}else if (recordStateModel.EnterDanceTime==3){
					int _random0 = Random.Range(70,99);
					int _random1 = Random.Range(70,99);
					while(_random1==_random0){
						_random1 = Random.Range(70,99);
					}

					_subRankData[_random0].fans = 2156;
					_subRankData[_random1].fans = 2183;
				}

				this.SaveRoleInfos();
			}

			// Copies the list so that adding the player and sorting leave the stored order
			// untouched.
			List<GameRankItemData>	_tListData = new List<GameRankItemData> (curRoleInfos.rankData);

			GameRankItemData _mainRoleRank = new GameRankItemData();
			_mainRoleRank.fans = curRoleInfos.fans;
			_mainRoleRank.mainRole = true;
			_tListData.Add (_mainRoleRank);
			// Sort uses GameRankItemData's own comparison, and the player's position afterwards
			// gives the rank. Example: if 12 items sort before the player, FindIndex returns 12
			// and the rank is 13.
			_tListData.Sort ();

			int tRank = _tListData.FindIndex (match => match.mainRole == true);
			tRank++;

			Debug.LogError ("curRoleInfos.fans : " + curRoleInfos.fans + " rank : " + tRank);
			// The clamp keeps the reported rank within 1..100 even when the list holds more than
			// 99 rivals.
			return Mathf.Clamp (tRank, 1, 100);
		}

		/// <summary>
		/// Copies the current role's face values into the category-tagged form used in video data,
		/// in the same category order as GetRandomHomeData.
		/// </summary>
		public List<GameCharacterRoleData> GetCurRoleHomeData(){
			List<GameCharacterRoleData> _result = new List<GameCharacterRoleData> ();
			_result.Add (new GameCharacterRoleData (GameHomeCategory.EyeBall, curRoleInfos.eyeball));
			_result.Add (new GameCharacterRoleData (GameHomeCategory.EyeBrow, curRoleInfos.eyebrow));
			_result.Add (new GameCharacterRoleData (GameHomeCategory.SkinColor, curRoleInfos.skincolor));
			_result.Add (new GameCharacterRoleData (GameHomeCategory.FaceSize, curRoleInfos.facesize));
			_result.Add (new GameCharacterRoleData (GameHomeCategory.EyeSize, curRoleInfos.eyesize));
			_result.Add (new GameCharacterRoleData (GameHomeCategory.NoseSize, curRoleInfos.nosesie));
			_result.Add (new GameCharacterRoleData (GameHomeCategory.MouthSize, curRoleInfos.mouthsize));

			return _result;
		}

		/// <summary>
		/// Makeup choices for the current role, kept in memory; SetCurRoleMakeupData keeps at most
		/// one entry per category.
		/// </summary>
		private List<GameCharacterMakeupData> m_CurRoleMakeupDatas = new List<GameCharacterMakeupData> ();
		public List<GameCharacterMakeupData> GetCurRoleMakeupData{
			get{ return m_CurRoleMakeupDatas;} 
		}

		/// <summary>
		/// Replaces any entry of the same category, and lipgloss and lipstick exclude each other:
		/// setting one removes the other. Example: {Lipstick 2, Cheek 1} after setting Lipgloss 4
		/// becomes {Cheek 1, Lipgloss 4}.
		/// </summary>
		public void SetCurRoleMakeupData(TallenorMakeupCategory pCategory, int pIndex){
			GameCharacterMakeupData _srcItem = m_CurRoleMakeupDatas.Find (match => match.m_CurMakeupCategory == pCategory);
			GameCharacterMakeupData _tgtItem = new GameCharacterMakeupData (pCategory, pIndex);

			if (_srcItem != null) {
				m_CurRoleMakeupDatas.Remove (_srcItem);
			}

			if (pCategory == TallenorMakeupCategory.Lipgloss) {
				_srcItem = m_CurRoleMakeupDatas.Find (match => match.m_CurMakeupCategory == TallenorMakeupCategory.Lipstick);
				if (_srcItem != null) {
					m_CurRoleMakeupDatas.Remove (_srcItem);
				}
			} else if (pCategory == TallenorMakeupCategory.Lipstick) {
				_srcItem = m_CurRoleMakeupDatas.Find (match => match.m_CurMakeupCategory == TallenorMakeupCategory.Lipgloss);
				if (_srcItem != null) {
					m_CurRoleMakeupDatas.Remove (_srcItem);
				}
			}

			m_CurRoleMakeupDatas.Add (_tgtItem);
		}

		/// <summary>
		/// Removes the entry of that category if there is one; otherwise nothing changes.
		/// </summary>
		public void RemoveCurRoleMakeupData(TallenorMakeupCategory pCategory){
			GameCharacterMakeupData _srcItem = m_CurRoleMakeupDatas.Find (match => match.m_CurMakeupCategory == pCategory);

			if (_srcItem != null) {
				m_CurRoleMakeupDatas.Remove (_srcItem);
			}
		}

		public void ClearAllCurRoleMakeupData(){
			m_CurRoleMakeupDatas.Clear ();
		}

		private GameCharacterHairData m_CharacterHairData = new GameCharacterHairData ();
		public GameCharacterHairData CharacterHairData{ 
			get{ return m_CharacterHairData;} 
			set{ m_CharacterHairData = value;} 
		}

		//properties
		public bool haveNewStar
		{
			// True when the current role has any entry in hadNewStarList; reading it may create
			// that role's record through curRoleInfos.
			get 
			{
				if (curRoleInfos.hadNewStarList.Count > 0)
					return true;

				return false;
			}
		}

		public bool ActivityOpen{
			get;
			set;
		}

		/// <summary>
		/// Chooses the background track by scene. roleID is not read, and any scene not listed gets
		/// the activities track.
		/// </summary>
		public string GetSceneBG(TallenorSceneID sceneID,GameRoleID roleID){
			switch (sceneID) {
			case TallenorSceneID.Map:
				return "bgm/tallenor_skateboard_cover_music";
			case TallenorSceneID.Dance:
				return "bgm/tallenor_skateboard_skating_arena_music_1";
			case TallenorSceneID.Intro:
			case TallenorSceneID.CoverPage:
				return "bgm/tallenor_skateboard_cover_music";
			case TallenorSceneID.GYM:
			case TallenorSceneID.Clinic:
			case TallenorSceneID.Home:
			case TallenorSceneID.Photo:
			case TallenorSceneID.Makeup:
			case TallenorSceneID.Spa:
			case TallenorSceneID.Hairsalon:
			case TallenorSceneID.DressupBallet:
			case TallenorSceneID.DressupHiphop:
				return "bgm/tallenor_skateboard_activities_music";
			}

			return "bgm/tallenor_skateboard_activities_music";
		}

		/// <summary>
		/// Applies only to the player holder. With no active hat, a hair mesh whose name ends in _t
		/// is swapped for the normal model; with an active hat, a normal mesh is swapped for the _t
		/// model. Each branch returns early when the mesh is already the right kind.
		/// </summary>
		public void ChangeHair(TallenorRoleEntity pRole)
		{
			if(pRole.Dress.DressHolder.id!="player"){
				return;
			}

			List<TallenorDressItemModelSet> _tList = pRole.Dress.GetDressItemsByCategory("hat");
			// Having no hat item, or an inactive first hat item, counts as hatless. This branch
			// indexes the hair list without a count check, so a hair item must exist.
			if (_tList.Count == 0 || _tList [0].IsActive == false) {
				TallenorDressItemModelSet _tModelSet = pRole.Dress.GetDressItemsByCategory ("hair") [0];
				if(!_tModelSet.ItemRenderers[0].sharedMesh.name.EndsWith("_t")){
					return;
				}

				// Remove(13) keeps the first 13 characters of the hair item id, so the id must be
				// at least 13 characters long or it throws. The prefab must exist under Resources;
				// otherwise the cast gives null and the next line throws.
				string _assetName = string.Format ("role/hair/common/models/{0}", _tModelSet.ItemHolder.id.Remove(13));
				var _prefab = (GameObject)Resources.Load (_assetName);
				SkinnedMeshRenderer hairSkinRenderer = _prefab.GetComponentInChildren<SkinnedMeshRenderer> ();
				_tModelSet.ItemRenderers [0].sharedMesh = hairSkinRenderer.sharedMesh;
			}else {
				List<TallenorDressItemModelSet>	_tList2= pRole.Dress.GetDressItemsByCategory ("hair");
				if(_tList2.Count==0){
					return;
				}
				TallenorDressItemModelSet _tModelSet = _tList2 [0];
				if(_tModelSet.ItemRenderers[0].sharedMesh.name.EndsWith("_t")){
					return;
				}

				// Same id trimming as the other branch; the _t variant is loaded from hair_t with
				// the suffix appended.
				string _assetName = string.Format ("hair_t/{0}_t", _tModelSet.ItemHolder.id.Remove(13));
				var _prefab = (GameObject)Resources.Load (_assetName);
				SkinnedMeshRenderer hairSkinRenderer = _prefab.GetComponentInChildren<SkinnedMeshRenderer> ();
				_tModelSet.ItemRenderers [0].sharedMesh = hairSkinRenderer.sharedMesh;
			}
		}

		/// <summary>
		/// Applies only to the hiphop holder. Gives the first pants item's Cloth the capsule
		/// colliders found under the root bone and turns the cloth on or off from the global
		/// cloth-state flag. A missing renderer, transform or Cloth makes it do nothing.
		/// </summary>
		public void AddHiphopPantsCloth(TallenorRoleEntity pRole){
			if(pRole.Dress.DressHolder.id!="hiphop"){
				return;
			}

			List<TallenorDressItemModelSet> _tList = pRole.Dress.GetDressItemsByCategory("pants");
			if(_tList.Count>0){
				TallenorDressItemModelSet _tModelSet = _tList[0];
				SkinnedMeshRenderer _baseRenderer = _tModelSet.ItemRenderers [0];
				if (_baseRenderer != null) {
					Transform baseTransform = _baseRenderer.transform;
					if (baseTransform != null) {
						Cloth baseCloth = baseTransform.GetComponent ("Cloth") as Cloth;
						if (baseCloth != null) {
							CapsuleCollider[] tColliders = pRole.Body.GetBone (TallenorRoleBoneID.Root).GetComponentsInChildren<CapsuleCollider> ();
							baseCloth.capsuleColliders = tColliders;
							baseCloth.enabled = TallenorSignals.DressClothState;
						} 
					} 
				}
			}
		}

		/// <summary>
		/// Clears the temporary unlock flags in the dress, item and nail state models.
		/// </summary>
		public override void ClearRvRelease(){
			TallenorRoot.GetInstance<TallenorDressStateModel>().ClearTempUnlockFlags();
			TallenorRoot.GetInstance<GameItemStateModel>().ClearTempUnlockFlags();
			TallenorRoot.GetInstance<NailStateModel>().ClearTempUnlockFlags();
		}

		/// <summary>
		/// Injected after construction; IsPurchased, IsSceneLock and all three score properties
		/// call it.
		/// </summary>
		[Inject]
		public TallenorStoreControl StoreControl{ get; set;}

		[Inject]
		public GameCurrentRoleChangeSignal CurRoleChangeSignal{ get; set;}

		private void InitStoreData(){
			m_SceneStoreData = new Dictionary<TallenorSceneID, TallenorStoreID> ();

			m_SceneStoreData.Add (TallenorSceneID.Spa, TallenorStoreID.SPA);
			m_SceneStoreData.Add (TallenorSceneID.Clinic, TallenorStoreID.Doctor);
			m_SceneStoreData.Add (TallenorSceneID.Photo, TallenorStoreID.Photobooth);
		}

		/// <summary>
		/// Spa, Clinic and Photo map to their own products; every other scene maps to AllItems.
		/// </summary>
		public TallenorStoreID GetSceneStoreID(TallenorSceneID sceneID){
			if (m_SceneStoreData.ContainsKey (sceneID)) {
				return m_SceneStoreData [sceneID];
			}

			return TallenorStoreID.AllItems;
		}


		/// <summary>
		/// A scene is locked only when it is Spa, Clinic or Photo and that scene's product is not
		/// purchased; every other scene is open.
		/// </summary>
		public bool IsSceneLock(TallenorSceneID pSceneID){
			bool _result = false;

			switch (pSceneID) {
			case TallenorSceneID.Spa:
				_result = !IsPurchased (TallenorStoreID.SPA);
				break;
			case TallenorSceneID.Clinic:
				_result = !IsPurchased (TallenorStoreID.Doctor);
				break;
			case TallenorSceneID.Photo:
				_result = !IsPurchased (TallenorStoreID.Photobooth);
				break;
			}

			return _result;
		}

		public bool IsPurchased(TallenorStoreID storeID){
			return StoreControl.IsPurchased (storeID);
		}

		/// <summary>
		/// The opponent is HipHop when the player is Ballet, otherwise Ballet.
		/// </summary>
		public GameRoleID GetBattleRoleID(){
			GameRoleID _result = GameRoleID.Ballet;
			if (curRole == GameRoleID.Ballet) {
				_result = GameRoleID.HipHop;
			}

			return _result;
		}

		/// <summary>
		/// Resets the four per-session flags read by the scores; GymHardLevel is not touched.
		/// </summary>
		public void CleanGLD(){
			DURVUsed = false;
			FitnessRVUsed = false;
			DanceRVUsed = false;
			DuMessionCompleted = false;
		}

		/// <summary>
		/// A completed mission gives a base of 40..69, otherwise 20. Bonuses are added and
		/// the total is capped at 100. Example: 50 + 15 RV + 25 IAP + style 20 = 110, which becomes
		/// 100.
		/// </summary>
		public int PlayerDUScore{
			get{
				int _score = 0;

				if (DuMessionCompleted) {
					// A new random base is drawn on every read, so two reads can differ; a caller
					// that needs a stable score must keep the value it got.
					_score = Random.Range (40, 70);
				} else {
					_score = 20;
				}

				if (DURVUsed) {
					_score += DURVBonus;
				}

				if (StoreControl.IsPurchased(TallenorStoreID.SPA)||StoreControl.IsPurchased(TallenorStoreID.AllItems)) {
					_score += DUIAPBonus;
				}

				_score += curRoleInfos.BoardItemData.GetStyleScore();

				return Mathf.Min (100, _score);
			}
		}

		/// <summary>
		/// Gives 50..79 if the RV was used, otherwise 20, plus 25 for the Doctor product, capped at
		/// 100 and redrawn on each read. Example: 70 + 25 = 95.
		/// </summary>
		public int PlayerFitnessScore{
			get{
				int _score = 0;

				if (FitnessRVUsed) {
					_score = Random.Range(50,80);
				}else{
					_score = 20;
				}

				if (StoreControl.IsPurchased(TallenorStoreID.Doctor)) {
					_score += FitnessIAPBonus;
				}

				return Mathf.Min(100,_score);
			}
		}

		public int PlayerDanceScore{
			get{
				int _baseScore = 0;

				if (DanceRVUsed) {
					_baseScore += DanceRVBonus;
				}

				if (StoreControl.IsPurchased(TallenorStoreID.Dancepack)) {
					_baseScore += DanceIAPBonus;
				}

				_baseScore += curRoleInfos.BoardItemData.GetSkateScore();

				// Adds a random 10..39 to the bonuses and the board's skate score. The clamp
				// raises any total below 10 to 10, and Min caps it at 100. Example: 30 + 15 + 25 +
				// 40 = 110, which is returned as 100.
				return Mathf.Min(100,Mathf.Clamp(Random.Range(10,40) + _baseScore,10,int.MaxValue));
			}
		}

		/// <summary>
		/// Sums the scene's finish counts over every stored role record; with no records the result
		/// is 0.
		/// </summary>
		public int GetSceneFinishedCount(TallenorSceneID pSceneID){
			int tCount = 0;

			recordStateModel.roleDB.ForEach (action => {
				tCount += action.GetSceneFinishCount(pSceneID);
			});

			return tCount;
		}

		/// <summary>
		/// Reads only the given role's record and, unlike roleInfos, does not create one; a missing
		/// record gives 0.
		/// </summary>
		public int GetSceneFinishedCountWithRole(TallenorSceneID pSceneID, GameRoleID pRoleID){
			int tCount = 0;

			GameRoleDB tRoleDB = recordStateModel.roleDB.Find(match=>match.roleID==pRoleID);
			if(tRoleDB!=null){
				tCount = tRoleDB.GetSceneFinishCount(pSceneID);
			}

			return tCount;
		}

		/// <summary>
		/// Sets uvRect so the texture fills the RawImage's rect at the texture's own aspect ratio.
		/// When no texture is set, it logs and returns without changes.
		/// </summary>
		public void SetRawImageAdjustUV(RawImage pRawImage)
		{
			if(pRawImage.texture==null){
				Debug.LogError ("SetRawImageAdjustUV Null " + pRawImage.name);
				return;
			}

			RectTransform _localRect = pRawImage.GetComponent<RectTransform>();

			Vector2 _textureSize = new Vector2(pRawImage.texture.width,pRawImage.texture.height);
			Vector2 _size = new Vector2(_localRect.GetWidth(), _localRect.GetHeight());

			pRawImage.uvRect = GetRawImageAdjustUv(_textureSize,_size);
		}

		/// <summary>
		/// Compares height-over-width ratios. A relatively taller texture fits by width and shows a
		/// centred band of its height; otherwise it fits by height and shows a centred band of its
		/// width. Example: a 100x200 texture in a 100x100 rect has ratio 2 &gt; 1, so the real
		/// height is 200, the uv height is 0.5 and y is 0.25. A zero width or height gives infinite
		/// or NaN values instead of an exception.
		/// </summary>
		public Rect GetRawImageAdjustUv(Vector2 pTextureSize,Vector2 pSize)
		{
			bool _verticalNormal = ((pTextureSize.y / pTextureSize.x) > (pSize.y / pSize.x));

			Rect _result = new Rect(0,0,1,1);
			if(_verticalNormal){
				float _realHeight = pSize.x/pTextureSize.x * pTextureSize.y;
				_result.height = pSize.y/_realHeight;
				_result.y = Mathf.Abs(1-_result.height)/2;
			}else{
				float _realWidth =  pSize.y/pTextureSize.y * pTextureSize.x;
				_result.width = pSize.x/_realWidth;
				_result.x = Mathf.Abs(1-_result.width)/2;
			}

			return _result;
		}
	}
}
