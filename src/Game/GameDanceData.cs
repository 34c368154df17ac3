/*
 * Holds the state of one dance session: the stage and effect category menus, the skills picked for
 * a battle, the scores, and a set of signals that views share through one instance. The
 * constructor fills everything in a fixed order. Stage items and role skills come from
 * GameGlobalData, while effect items come from a table built in this class. The category and skill
 * lists are handed out as the same list objects on every read, so a change made through one holder
 * is seen by all. Sub-scores are rolled afresh on every read and are never stored.
 */
using System;
using System.Collections.Generic;
using ZenmeNia;
using UnityEngine;
using strange.extensions.signal.impl;
using TabTale;

namespace Game
{
    /// <summary>
    /// Has no base class, so it is created with new and lives for as long as whoever holds a
    /// reference to it.
    /// </summary>
    public class GameDanceData
    {
        private const int SkillCount = 8;
        public List<GameSceneEffectData> danceEffectRecordList;
        public int teachStep;
        public int stageTipStep;
        public bool needComPos;
        /// <summary>
        /// Resolved when the object is created, so GameGlobalData must already be registered with
        /// TallenorRoot before this class is constructed.
        /// </summary>
        private GameGlobalData gameGlobalData = TallenorRoot.GetInstance<GameGlobalData>();
        public string BalletSkill_01 = string.Empty;

        public List<string> m_CurBattleDressData;
        public Texture2D m_CurVideoImage;
        /// <summary>
        /// Five ints, filled with 0,0,0,0,1 by InitSaveVideo during construction.
        /// </summary>
        public int[] m_CurDanceStageData;

        /// <summary>
        /// Set independently of pickedSongInfo; nothing in this class keeps the two values in step.
        /// </summary>
        public bool havePickedSong{get;set;}
        public MusicSongInfo pickedSongInfo{get;set;}
        /// <summary>
        /// Starts true and is never changed in this class, so it stays true until other code clears
        /// it.
        /// </summary>
        public bool canChangeTimeScale = true;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can Add to it without a null check.
        /// </summary>
        public List<string> relatedSkateboards = new List<string>();
        public float dancePercent{get;set;}
        /// <summary>
        /// Default background music resource path; any holder of the instance can overwrite it.
        /// </summary>
        public string bgMusicId = "bgm/tallenor_skateboard_skating_arena_music_1";


        /// <summary>
        /// Static, so both values are shared by every GameDanceData instance, and a change made
        /// through one is seen by all.
        /// </summary>
        public static float RankScoreHeight = 600;
        public static float HightScore = 300;

        public List<string> danceAnimsList = new List<string>();
        
        /// <summary>
        /// Starts at 1 rather than 0; nothing in this class changes it.
        /// </summary>
        public int DanceMusicIndex = 1;

		/// <summary>
		/// The init order matters. InitEffectItemData must run before InitDanceEffectCategoryData,
		/// because GetEffectItemList calls ContainsKey on the dictionary that InitEffectItemData
		/// creates; swapping them throws a NullReferenceException. Field initializers, including
		/// gameGlobalData, run before this body, so InitDanceStage can already call GetItemList.
		/// </summary>
		public GameDanceData()
        {
			InitDanceStage(); 
			// Creates the empty selected-skill list, so AddSelectSkill works as soon as
			// construction ends.
			InitSkillsData(); 
			InitSaveVideo();
            InitEffectItemData();
            InitDanceEffectCategoryData();
        }

        /// <summary>
        /// Called once from the constructor; calling it again replaces the array with a new one
        /// holding the same starting values.
        /// </summary>
        private void InitSaveVideo()
        {
            m_CurDanceStageData = new int[] { 0,0,0,0,1 };
        }

        /// <summary>
        /// Rolls a four-skill battle hand for a role from GameGlobalData.m_DanceSkills. Each draw
        /// is independent and with replacement, so the same skill can appear more than once. A role
        /// with no entry yields an empty list, never null.
        /// </summary>
        public List<GameSkillsData> GetBattleSkillData(GameRoleID pRoleID)
        {
            List<GameSkillsData> skillDataList = new List<GameSkillsData>();
            if (gameGlobalData.m_DanceSkills.ContainsKey(pRoleID))
            {
                // Always four draws, whatever the size of the role's skill list.
                for (int i = 0; i < 4; i++)
                {
                    var skillInfo = gameGlobalData.m_DanceSkills[pRoleID];
                    // The int overload of Random.Range excludes its upper bound, so the index runs
                    // from 0 to Count-1; with 3 skills it is 0, 1 or 2.
                    skillDataList.Add(skillInfo[UnityEngine.Random.Range(0, skillInfo.Count)]);
                }
            }
            // A new list on each call, so callers may keep or change it without altering the
            // role's list in GameGlobalData.
            return skillDataList;
        }

		#region 编导
        private List<GameDanceEffectCategoryData> m_EffectCategoryList;
        /// <summary>
        /// Returns the list built in the constructor, not a copy; edits made through it change the
        /// menu for every reader.
        /// </summary>
        public List<GameDanceEffectCategoryData> danceEffectCategoryList{
            get
            {
                return m_EffectCategoryList;
            }
        }

        /// <summary>
        /// Builds the four effect tabs in list order: hand trail, skateboard trail, light and
        /// interactive. All four share the same background sprites and item prefab path, and only
        /// the icons and the category ID differ.
        /// </summary>
        private void InitDanceEffectCategoryData()
        {
            m_EffectCategoryList = new List<GameDanceEffectCategoryData>();

            GameDanceEffectCategoryData categoryData = new GameDanceEffectCategoryData();
            categoryData.CategoryID = DanceEffectCategory.DanceEffect_TrailHand;
            categoryData.m_IconNormalPath = "category/icon_hand";
            categoryData.m_IconSelectedPath = "category/icon_hand_s";
            categoryData.m_BGNormalPath = "Category/common_category_btn_normal";
            categoryData.m_BGSelectPath = "Category/common_category_btn_focus";
            categoryData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
            // Looks the items up in the table built by InitEffectItemData; that table has no
            // TrailHand entry, so this assignment stores null.
            categoryData.m_DanceItems = GetEffectItemList(categoryData.CategoryID);
            m_EffectCategoryList.Add(categoryData);

            categoryData = new GameDanceEffectCategoryData();
            categoryData.CategoryID = DanceEffectCategory.DanceEffect_TrailSkateboard;
            categoryData.m_IconNormalPath = "category/icon_skateboard";
            categoryData.m_IconSelectedPath = "category/icon_skateboard_s";
            categoryData.m_BGNormalPath = "Category/common_category_btn_normal";
            categoryData.m_BGSelectPath = "Category/common_category_btn_focus";
            categoryData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
            // There is no TrailSkateboard entry in the table either, so m_DanceItems is null for
            // this tab too.
            categoryData.m_DanceItems = GetEffectItemList(categoryData.CategoryID);
            m_EffectCategoryList.Add(categoryData);

            categoryData = new GameDanceEffectCategoryData();
            categoryData.CategoryID = DanceEffectCategory.DanceEffect_Light;
            categoryData.m_IconNormalPath = "category/icon_role";
            categoryData.m_IconSelectedPath = "category/icon_role_s";
            categoryData.m_BGNormalPath = "Category/common_category_btn_normal";
            categoryData.m_BGSelectPath = "Category/common_category_btn_focus";
            categoryData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
            // Light and Interactive do have table entries, so these last two tabs each receive the
            // four-item list stored there.
            categoryData.m_DanceItems = GetEffectItemList(categoryData.CategoryID);
            m_EffectCategoryList.Add(categoryData);

            categoryData = new GameDanceEffectCategoryData();
            categoryData.CategoryID = DanceEffectCategory.DanceEffect_Interactive;
            categoryData.m_IconNormalPath = "category/icon_cheer";
            categoryData.m_IconSelectedPath = "category/icon_cheer_s";
            categoryData.m_BGNormalPath = "Category/common_category_btn_normal";
            categoryData.m_BGSelectPath = "Category/common_category_btn_focus";
            categoryData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
            categoryData.m_DanceItems = GetEffectItemList(categoryData.CategoryID);
            m_EffectCategoryList.Add(categoryData);
        }

       private Dictionary<DanceEffectCategory,List<GameDanceEffectItemData>> m_EffectCategoryItemList;
       /// <summary>
       /// Returns the list object stored in the table, so a tab and the table share the same items;
       /// a category with no entry gives null.
       /// </summary>
       private List<GameDanceEffectItemData> GetEffectItemList(DanceEffectCategory category)
        {
            if(m_EffectCategoryItemList.ContainsKey(category))
            {
                return m_EffectCategoryItemList[category];
            }
            return null;
        }

        /// <summary>
        /// Builds the effect item table with four categories (Dance, Interactive, Light and Stage),
        /// each holding four items indexed 0 to 3. Every item starts selected and points at the
        /// same target object, and only the first Dance item has an icon of its own.
        /// </summary>
        private void InitEffectItemData()
        {
            m_EffectCategoryItemList = new Dictionary<DanceEffectCategory, List<GameDanceEffectItemData>>();

            List<GameDanceEffectItemData> dataList;
            GameDanceEffectItemData itemData;
            dataList = new List<GameDanceEffectItemData>();

            // m_Index matches the item's position in its list, from 0 to 3.
            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 0;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Dance;
            itemData.m_IconPath = "item/effect_dance_01";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 1;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Dance;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);


            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 2;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Dance;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 3;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Dance;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);
            // Dictionary.Add throws on a duplicate key, so each category may appear only once in
            // this method.
            m_EffectCategoryItemList.Add(DanceEffectCategory.DanceEffect_Dance, dataList);

            // A fresh list for each category; reusing the previous list would make two categories
            // share the same items.
            dataList = new List<GameDanceEffectItemData>();
            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 0;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Interactive;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 1;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Interactive;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);


            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 2;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Interactive;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 3;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Interactive;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);
            m_EffectCategoryItemList.Add(DanceEffectCategory.DanceEffect_Interactive, dataList);

            dataList = new List<GameDanceEffectItemData>();
            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 0;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Light;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 1;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Light;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);


            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 2;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Light;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 3;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Light;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);
            m_EffectCategoryItemList.Add(DanceEffectCategory.DanceEffect_Light, dataList);

            dataList = new List<GameDanceEffectItemData>();
            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 0;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Stage;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 1;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Stage;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);


            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 2;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Stage;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);

            itemData = new GameDanceEffectItemData();
            itemData.m_Index = 3;
            itemData.CategoryID = DanceEffectCategory.DanceEffect_Stage;
            itemData.m_IconPath = "item/dance_01_ornament";
            itemData.m_TargetObjPath = "dance_decoration_01";
            itemData.m_Select = true;
            dataList.Add(itemData);
            m_EffectCategoryItemList.Add(DanceEffectCategory.DanceEffect_Stage, dataList);
        }


        #endregion

		#region 技能选择相关
		/// <summary>
		/// 舞台按钮点击.
		/// </summary>
		public Signal<GameDanceStageCategoryButton> stageCategoryBtnClickSignal = new Signal<GameDanceStageCategoryButton>();
		/// <summary>
		/// Each Signal is a shared channel: any holder of this instance can add listeners or
		/// dispatch it, and every listener on this instance receives each dispatch. This one sends
		/// a bool along with the clicked stage item.
		/// </summary>
		public Signal<GameDanceStageItemButton, bool> stageItemBtnClickSignal = new Signal<GameDanceStageItemButton, bool>();
        public Signal<bool> showOrHideHandTipSignal = new Signal<bool>();

        /// <summary>
        /// Sends the skill list button and the select-skill button in one dispatch, so a listener
        /// receives the pair together.
        /// </summary>
        public Signal<GameDanceSkillListItemButton,GameDanceSelectSkillItemButton> skillItemBtnClickSignal = new Signal<GameDanceSkillListItemButton, GameDanceSelectSkillItemButton>();
		/// <summary>
		/// 对话关闭信号.
		/// </summary>
		public Signal<DanceDialogType> talkDialogCloseSignal = new Signal<DanceDialogType>();

		/// <summary>
		/// One signal for each effect button type, so a listener hears only clicks from its own
		/// kind of button.
		/// </summary>
		public Signal<GameDanceEffectCategoryButton> effectCategoryBtnClick = new Signal<GameDanceEffectCategoryButton>();
		public Signal<GameDanceEffectStageItemButton> effectStageItemClickSignal = new Signal<GameDanceEffectStageItemButton>();
		public Signal<GameDanceEffectLightItemButton> effectLightItemClickSignal = new Signal<GameDanceEffectLightItemButton>();
		public Signal<GameDanceEffectDanceItemButton> effectDanceItemClickSignal = new Signal<GameDanceEffectDanceItemButton>();
		public Signal<GameDanceEffectInteractiveItemButton> effectInteractiveItemCliskSignal = new Signal<GameDanceEffectInteractiveItemButton>();

		private List<GameSkillsData> m_SelectSkills;
		/// <summary>
		/// Exposes the list itself, so skills added through AddSelectSkill show up here at once; it
		/// is never null after construction.
		/// </summary>
		public List<GameSkillsData> SelectSkills{
			get{
				return m_SelectSkills;
			}
		}


        /// <summary>
        /// Sends a state name and a float together, in one dispatch, to whoever listens on this
        /// instance.
        /// </summary>
        public Signal<string,float> setAnimStateSignal = new Signal<string,float>();
        public Signal<string> playAnimByStateSignal = new Signal<string>();

        /// <summary>
        /// Appends with no duplicate check and no size limit, so the same skill can be added twice.
        /// </summary>
        public void AddSelectSkill(GameSkillsData skillData)
		{
			m_SelectSkills.Add (skillData);
		}

		private void InitSkillsData()
		{
			m_SelectSkills = new List<GameSkillsData>();
		}
		#endregion

		#region 舞台配置
		private List<GameDanceStageCategoryData> m_StageCategoryList;
        /// <summary>
        /// Has no setter, but it returns the constructor-built list itself, so callers can still
        /// change its contents.
        /// </summary>
        public List<GameDanceStageCategoryData> StageCategoryList
        {
            get
            {
                return m_StageCategoryList;
            }
        }

        private void InitDanceStage()
		{
			InitStageCategoryData();
		}

		private Dictionary<DanceStageCategory,List<GameDanceStageItemData>> m_StageCategoryItemList;

		/// <summary>
		/// Virtual, so a subclass can give a category its own grid. Here the category is ignored
		/// and every category gets the same layout: no padding, 200 by 140 cells and no spacing.
		/// Because this runs from the constructor, an override executes before the subclass
		/// constructor body and must not rely on fields that body sets.
		/// </summary>
		protected virtual GridInfo GetGridInfo (DanceStageCategory categoryID)
		{

			GridInfo gridInfo;
			gridInfo = new GridInfo ();
			gridInfo.padding = new RectOffset (0, 0, 0, 0);
			gridInfo.cellSize = new Vector2 (200, 140);
			gridInfo.spacing = new Vector2 (0, 0);
			return gridInfo;
		}
		/// <summary>
		/// Builds the five stage tabs in list order: Musics, Floor, BG, Audio and Route. Each tab
		/// stores whatever GameGlobalData.GetItemList returns for its category, so the global data
		/// must already hold those items when this object is created.
		/// </summary>
		private void InitStageCategoryData()
		{
			m_StageCategoryList = new List<GameDanceStageCategoryData>();

			GameDanceStageCategoryData cData = new GameDanceStageCategoryData();
			// Musics is the only stage category that sets no camera position or angles.
			cData.CategoryID = DanceStageCategory.DanceStage_Musics;
			cData.m_IconNormalPath = "category/stage_setting_musics";
			cData.m_IconSelectedPath = "category/stage_setting_musics_s";
			cData.m_BGNormalPath = "Category/common_category_btn_normal";
			cData.m_BGSelectPath = "Category/common_category_btn_focus";
			cData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
			cData.m_ItemGridInfo  = GetGridInfo (cData.CategoryID);
            // Stage items come from GameGlobalData, unlike effect items, which come from this
            // class's own table.
            cData.m_DanceItems = gameGlobalData.GetItemList(cData.CategoryID);
			m_StageCategoryList.Add (cData);

			cData = new GameDanceStageCategoryData();
			cData.CategoryID = DanceStageCategory.DanceStage_Floor;
			cData.m_IconNormalPath = "category/stage_setting_bg";
			cData.m_IconSelectedPath = "category/stage_setting_bg_s";
			cData.m_BGNormalPath = "Category/common_category_btn_normal";
			cData.m_BGSelectPath = "Category/common_category_btn_focus";
			cData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
			cData.m_ItemGridInfo = GetGridInfo (cData.CategoryID);
            cData.m_DanceItems = gameGlobalData.GetItemList(cData.CategoryID);
            // A camera position and Euler angles in degrees, stored for this category alongside
            // its items.
            cData.m_CameraPos = new Vector3(-26.6f, 23, 24.8f);
            cData.m_CameraEulerAngles = new Vector3(32.6f, 145.4f, 0);
			m_StageCategoryList.Add (cData);

			cData = new GameDanceStageCategoryData();
			cData.CategoryID = DanceStageCategory.DanceStage_BG;
			cData.m_IconNormalPath = "category/stage_setting_floor";
			cData.m_IconSelectedPath = "category/stage_setting_floor_s";
			cData.m_BGNormalPath = "Category/common_category_btn_normal";
			cData.m_BGSelectPath = "Category/common_category_btn_focus";
			cData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
			cData.m_ItemGridInfo = GetGridInfo (cData.CategoryID);
            cData.m_DanceItems = gameGlobalData.GetItemList(cData.CategoryID);
            cData.m_CameraPos = new Vector3(-35.7f, 12.8f, 13);
            cData.m_CameraEulerAngles = new Vector3(21.3f, 104, 0);
			m_StageCategoryList.Add (cData);

			cData = new GameDanceStageCategoryData();
			cData.CategoryID = DanceStageCategory.DanceStage_Audio;
			cData.m_IconNormalPath = "category/stage_setting_lights";
			cData.m_IconSelectedPath = "category/stage_setting_lights_s";
			cData.m_BGNormalPath = "Category/common_category_btn_normal";
			cData.m_BGSelectPath = "Category/common_category_btn_focus";
			cData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
			cData.m_ItemGridInfo = GetGridInfo (cData.CategoryID);
            cData.m_DanceItems = gameGlobalData.GetItemList(cData.CategoryID);
            cData.m_CameraPos = new Vector3(3.4f, 4.8f, 10.2f);
            cData.m_CameraEulerAngles = new Vector3(1.08f, 190.9f, 0);
			m_StageCategoryList.Add (cData);

            // Route follows the same pattern as the others and adds its own camera pose.
            cData = new GameDanceStageCategoryData();
            cData.CategoryID = DanceStageCategory.DanceStage_Route;
            cData.m_IconNormalPath = "category/stage_setting_route";
            cData.m_IconSelectedPath = "category/stage_setting_route_s";
            cData.m_BGNormalPath = "Category/common_category_btn_normal";
            cData.m_BGSelectPath = "Category/common_category_btn_focus";
            cData.m_ItemPrefabsPath = "DanceStage/DanceStage_ItemPrefabs";
            cData.m_ItemGridInfo = GetGridInfo(cData.CategoryID);
            cData.m_DanceItems = gameGlobalData.GetItemList(cData.CategoryID);
            cData.m_CameraPos = new Vector3(-65.4f, 45.5f, 41.9f);
            cData.m_CameraEulerAngles = new Vector3(31, 126.5f, 0);
            m_StageCategoryList.Add(cData);
		}
		#endregion

		#region 排名分数
		/// <summary>
		/// Plain stored values that nothing in this class computes, so they hold whatever a caller
		/// last set, starting at 0 and false.
		/// </summary>
		public float PlayerScore { get { return m_PlayerScore; } set { m_PlayerScore = value; } }
		public float BattlerScore { get { return m_BattlerScore; } set { m_BattlerScore = value; } }
		public bool IsWin { get { return m_IsWin; } set { m_IsWin = value; } }
		private float m_PlayerScore;
		private float m_BattlerScore;
		private bool m_IsWin;

		/// <summary>
		/// Returns a new random value on every read. The int overload of Random.Range excludes 101,
		/// so results are whole numbers from 30 to 100. Two reads can give different scores, so
		/// cache the value if it must stay the same.
		/// </summary>
		public float PlayerStyleScore
		{
			get{
				return UnityEngine.Random.Range(30, 101);
			}
		}
		public float PlayerFitnessScore
		{
			get{
				return UnityEngine.Random.Range(30, 101);
			}
		}
		public float PlayerDanceScore
		{
			get{
				return UnityEngine.Random.Range(30, 101);
			}
		}
		/// <summary>
		/// Battler sub-scores roll the same way, independently of the player's, and nothing ties
		/// them to PlayerScore, BattlerScore or IsWin.
		/// </summary>
		public float BattlerStyleScore
		{
			get{
				return UnityEngine.Random.Range(30, 101);
			}
		}
		public float BattlerFitnessScore
		{
			get{
				return UnityEngine.Random.Range(30, 101);
			}
		}
		public float BattlerDanceScore
		{
			get{
				return UnityEngine.Random.Range(30, 101);
			}
		}
		#endregion

    }

}
