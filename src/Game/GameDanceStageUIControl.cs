/*
 * Runs the dance-stage editing screen. It builds category buttons from danceData, and each
 * category click moves the camera, slides the item grid out and rebuilds it with that category's
 * items. Item clicks swap the background, floor, audio or route piece under its parent, save its
 * index in danceData.m_CurDanceStageData, or change the background music. Showing a route loads a
 * path image and a marker set, tweens the camera, then places animated lock or unlock markers for
 * the route's dance points. Store updates refresh those markers. AddListeners must run before
 * Init, because Init selects the first category by dispatching the category signal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using ZenmeNia;
using TabTale.Plugins.Ads;

namespace Game
{
    /// <summary>
    /// GameView subclass whose signal subscriptions live in the AddListeners and RemoveListeners
    /// overrides.
    /// </summary>
    public class GameDanceStageUIControl : GameView
    {
        /// <summary>
        /// Used only when the music category's index-0 item is clicked, to open the pick-music
        /// flow.
        /// </summary>
        [SerializeField]
        private GameMusicControl musicControl;

        [SerializeField]
        private TallenorScrollControl m_CategoryScroll;
        [SerializeField]
        private TallenorScrollControl m_ItemScroll;

        private Dictionary<string, List<TallenorRoleDressItemHolder>> m_CategoryItemDic;

        [SerializeField]
        private Transform m_BGParent;
        [SerializeField]
        private Transform m_FloorParent;
        [SerializeField]
        private Transform m_RouteParent;
        [SerializeField]
        private Transform m_AudioParent;

        /// <summary>
        /// Refilled by each UpdateCategory run; ShowNextButton reads it to find the background
        /// category's tip object.
        /// </summary>
        private List<GameDanceStageCategoryButton> cateButtons = new List<GameDanceStageCategoryButton>();
        /// <summary>
        /// Refilled by InitCategoryItems; its count sets the item grid's height.
        /// </summary>
        private List<GameDanceStageItemButton> m_ButtonList = new List<GameDanceStageItemButton>();

        private bool InitFinished = false;
        /// <summary>
        /// Each of these holds the instance last created for its category, so its fade view can be
        /// closed before it is replaced. ShowOrHidePath and OnStoreUpdateEvent also read the route
        /// item's DanceRouteManager.
        /// </summary>
        private GameObject m_CurBGItem;
        private GameObject m_CurDecorationItem;
        private GameObject m_CurFloorItem;
        private GameObject m_CurRouteItem;
        /// <summary>
        /// Indexed 0, 1 and 2 for the background, floor and audio cases, so it needs at least three
        /// entries.
        /// </summary>
        public ParticleSystem[] modelParticels;

        private CCGuideManager m_CCGuideManager;
        
        private GameDanceStageItemButton m_ThirdStageButton;

        [SerializeField]
        private GameDanceNextButton m_NextBtn;

        [SerializeField]
        private GameObject m_CategoryObj;
        [SerializeField]
        private GameObject m_ItemObj;

        [SerializeField]
        private GameObject m_BackToMap;
        [SerializeField]
        private GameObject m_PauseBtn;

        [Inject]
        public GameDanceData danceData { get; set; }
        [Inject]
        public MusicManager musicManager { get; set; }
        [Inject]
        public MusicSuccessPlaySignal successPlaySignal{get;set;}
        [Inject]
        public TallenorStoreUpdateStateSignal storeUpdateSignal{get;set;}

        private Camera mainCamera;
        private Camera uiCamera;
        public GameObject stageParent;
        public GameObject lineRenderParent;
        public Transform specialPointsParent;
        public Sprite lockPointUI;
        public Sprite unLockPointUI;
        public int pathPointsNum = 100;
        /// <summary>
        /// Marker set for the route currently shown, or null when the path is hidden. The
        /// camera-tween callback compares against it, and OnStoreUpdateEvent uses it as a guard.
        /// </summary>
        private GameObject curPointsParent;

        /// <summary>
        /// Subscribes to category clicks, item clicks, successful music play and store-state
        /// updates; RemoveListeners undoes these in the same order before calling base.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            danceData.stageCategoryBtnClickSignal.AddListener(OnDanceStageCategoryBtnClick);
            danceData.stageItemBtnClickSignal.AddListener(OnDanceStageItemBtnClick);
            successPlaySignal.AddListener(ChangeBtnSelectStatus);
            storeUpdateSignal.AddListener(OnStoreUpdateEvent);
        }

        protected override void RemoveListeners()
        {
            danceData.stageCategoryBtnClickSignal.RemoveListener(OnDanceStageCategoryBtnClick);
            danceData.stageItemBtnClickSignal.RemoveListener(OnDanceStageItemBtnClick);
            successPlaySignal.RemoveListener(ChangeBtnSelectStatus);
            storeUpdateSignal.RemoveListener(OnStoreUpdateEvent);
            base.RemoveListeners();
        }

        public void DestroySelf()
        {
            m_ItemScroll = null;
            m_CategoryScroll = null;
            m_ItemScroll = null;
            m_BGParent = null;
            m_FloorParent = null;
            m_RouteParent = null;
            m_AudioParent = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// Hides the path at start-up so the line renderer starts inactive and no markers remain.
        /// With false, ShowOrHidePath returns before touching the route item.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            ShowOrHidePath(false);
        }
        

        public void Init()
        {
            InitCategories();
        }

        private void InitCategories()
        {
            m_CategoryScroll.SetGridEnable(true);
            StartCoroutine( UpdateCategory());
        }

        /// <summary>
        /// Clears the category scroll and button list, then waits until the end of the frame before
        /// creating one button per StageCategoryList entry. An empty list creates nothing and
        /// selects nothing.
        /// </summary>
        private IEnumerator UpdateCategory()
        {
            m_CategoryScroll.Clear();
            cateButtons.Clear();
            yield return new WaitForEndOfFrame();
            List<GameDanceStageCategoryData> danceStageCategory = danceData.StageCategoryList;
            GameDanceStageCategoryButton FirstButton = null;
            for (int i = 0; i < danceStageCategory.Count; ++i)
            {
                GameDanceStageCategoryButton button = GameDanceStageCategoryButton.Create(danceStageCategory[i], m_CategoryScroll.GridGroup.transform);
                if(FirstButton == null)
                {
                    FirstButton = button;
                }
                cateButtons.Add(button);
            }
            m_CategoryScroll.InitSize();
            // Dispatching the first button's click runs OnDanceStageCategoryBtnClick, which fills
            // the item list for the first category.
            if(FirstButton != null)
            {
                danceData.stageCategoryBtnClickSignal.Dispatch(FirstButton);
            }
        }

        /// <summary>
        /// Each click starts an UpdateItemList coroutine, which turns touch off until it has
        /// finished.
        /// </summary>
        void OnDanceStageCategoryBtnClick(GameDanceStageCategoryButton pBtn)
        {
            
            StartCoroutine(UpdateItemList(pBtn.DanceStageCategoryData));
        }

        /// <summary>
        /// With isClick true, the swap plays fade, particle and sound effects. With isClick false,
        /// the piece is swapped silently. The music case ignores calls where isClick is false.
        /// </summary>
        void OnDanceStageItemBtnClick(GameDanceStageItemButton button, bool isClick)
        {
            CCGuideManager.Hide();
            GameDanceStageItemData data = button.DanceStageItemData;
            switch (data.CategoryID)
            {
                // Background: close the old piece's fade view, destroy every tagged child under
                // the background parent, create the new piece, play effects, and save the index in
                // slot 0.
                case DanceStageCategory.DanceStage_BG:
                    if(m_CurBGItem != null && isClick)
                    {
                        if (m_CurBGItem.GetComponentInChildren<ShowModelFadeView>() != null)
                            m_CurBGItem.GetComponentInChildren<ShowModelFadeView>().Close();
                    }
                    // Only children that carry GameDanceStageItemTag are found and destroyed. The
                    // search runs before Instantiate, so the new piece is never in the list. Unity
                    // applies Destroy at the end of the frame.
                    var bgItems = m_BGParent.GetComponentsInChildren<GameDanceStageItemTag>();
                    for (int i = 0; i < bgItems.Length; i++)
                    {
                        Destroy(bgItems[i].gameObject);
                    }
                    m_CurBGItem = TallenorLoad.Instantiate(data.m_TargetObjPath, m_BGParent, TallenorLoad.TransStayOption.Non);
                    if (isClick)
                    {
						if( m_CurBGItem.GetComponentInChildren<ShowModelFadeView>() != null )
							m_CurBGItem.GetComponentInChildren<ShowModelFadeView>().Open();
                        // Stop followed by Play(true) restarts the effect from the beginning,
                        // including child systems.
                        modelParticels[0].Stop();
                        modelParticels[0].Play(true);
                        TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07);
                    }
                    // Slots in m_CurDanceStageData are 0 background, 1 floor, 2 audio, 3 route and
                    // 4 music.
                    danceData.m_CurDanceStageData[0] = data.m_Index;
                    
                    break;
                case DanceStageCategory.DanceStage_Floor:
                    if (m_CurFloorItem != null && isClick)
                    {
                        if (m_CurFloorItem.GetComponentInChildren<ShowModelFadeView>() != null)
                            m_CurFloorItem.GetComponentInChildren<ShowModelFadeView>().Close();
                    }
                    var floorItems = m_FloorParent.GetComponentsInChildren<GameDanceStageItemTag>();
                    for (int i = 0; i < floorItems.Length; i++)
                    {
                        Destroy(floorItems[i].gameObject);
                    }
                    m_CurFloorItem = TallenorLoad.Instantiate(data.m_TargetObjPath, m_FloorParent, TallenorLoad.TransStayOption.Non);
                    if (isClick)
                    {
						if( m_CurFloorItem.GetComponentInChildren<ShowModelFadeView>() != null )
							m_CurFloorItem.GetComponentInChildren<ShowModelFadeView>().Open();
                        modelParticels[1].Stop();
                        modelParticels[1].Play(true);
                        TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07);
                    }
                    danceData.m_CurDanceStageData[1] = data.m_Index;
                    break;
                case DanceStageCategory.DanceStage_Audio:
                    
                    if (m_CurDecorationItem != null && isClick)
                    {
                        if (m_CurDecorationItem.GetComponentInChildren<ShowModelFadeView>() != null)
                            m_CurDecorationItem.GetComponentInChildren<ShowModelFadeView>().Close();
                    }
                    var decorationItems = m_AudioParent.GetComponentsInChildren<GameDanceStageItemTag>();
                    for (int i = 0; i < decorationItems.Length; i++)
                    {
                        Destroy(decorationItems[i].gameObject);
                    }
                    m_CurDecorationItem = TallenorLoad.Instantiate(data.m_TargetObjPath, m_AudioParent, TallenorLoad.TransStayOption.Non);
                    if (isClick)
                    {                       
                        if (m_CurDecorationItem.GetComponentInChildren<ShowModelFadeView>() != null)
                            m_CurDecorationItem.GetComponentInChildren<ShowModelFadeView>().Open();
                        modelParticels[2].Stop();
                        modelParticels[2].Play(true);
                        TallenorAudio.PlaySound(TallenorAudioID.Button_Click_07);
                    }
                    danceData.m_CurDanceStageData[2] = data.m_Index;
                    break;
                // Route works like the other pieces but plays no particles or sound. It then
                // rebuilds the path overlay for the new route.
                case DanceStageCategory.DanceStage_Route:
                    if (m_CurRouteItem != null && isClick)
                    {
                        if(m_CurRouteItem.GetComponentInChildren<ShowModelFadeView>() != null)
                            m_CurRouteItem.GetComponentInChildren<ShowModelFadeView>().Close();
                    }
                    var routeItems = m_RouteParent.GetComponentsInChildren<GameDanceStageItemTag>();
                    for (int i = 0; i < routeItems.Length; i++)
                    {
                        Destroy(routeItems[i].gameObject);
                    }
                    m_CurRouteItem = TallenorLoad.Instantiate(data.m_TargetObjPath, m_RouteParent, TallenorLoad.TransStayOption.Non);
                    if (isClick)
                        if(m_CurRouteItem.GetComponentInChildren<ShowModelFadeView>() != null)
                            m_CurRouteItem.GetComponentInChildren<ShowModelFadeView>().Open();
                    danceData.m_CurDanceStageData[3] = data.m_Index;
                    ShowOrHidePath(true);
                    break;
                // Music: only real clicks act here.
                case DanceStageCategory.DanceStage_Musics:
                    Debug.LogError("isClick is : " + isClick);
                    if (!isClick)
                    {
                        return;
                    }
                    // Index 0 is the pick-music entry. It is handed to musicControl and no stage
                    // data changes.
                    if (data.m_Index == 0)
                    {
                        musicControl.OnClickPickMusicButton();
                        return;
                    }
                    danceData.DanceMusicIndex = data.m_Index;
                    // For example, index 3 gives the id ending in "_music_3".
                    string id = string.Format("bgm/tallenor_skateboard_skating_arena_music_{0}", data.m_Index);
                    danceData.m_CurDanceStageData[4] = data.m_Index;
                    // Clears any picked song so that the built-in track replaces it. The music
                    // manager is paused before the id is stored in both data objects and played.
                    danceData.havePickedSong = false;
                    danceData.pickedSongInfo = null;
                    musicManager.MusicPause();
                    gameGlobalData.bgAudioID = id;
                    danceData.bgMusicId = id;
                    TallenorAudio.PlayBgMusic(id);

                    break;
                default:
                    break;
            }
            // Runs after every case except the music early returns.
            Resources.UnloadUnusedAssets();
        }
        [Inject]
        public GameGlobalData gameGlobalData{get;set;}
        /// <summary>
        /// Turns touch off, tweens the camera over 0.5 s when the category has a non-zero position
        /// and is not the route category, and hides the path. It then slides the grid down 768 over
        /// 0.3 s and waits 0.5 s so both tweens finish. After that it clears and rebuilds the
        /// items, shows the path if this is the route category, and turns input back on.
        /// </summary>
        private IEnumerator UpdateItemList(GameDanceStageCategoryData data)
        {
            TallenorMainController.Instance.TouchEnable = false;
            if (data.m_CameraPos != Vector3.zero && data.CategoryID != DanceStageCategory.DanceStage_Route)
            {
                LeanTween.move(Camera.main.gameObject, data.m_CameraPos, 0.5f).setEase(LeanTweenType.easeOutQuad);
                LeanTween.rotate(Camera.main.gameObject, data.m_CameraEulerAngles, 0.5f).setEase(LeanTweenType.easeOutQuad);
            }
            m_ItemScroll.ScrollRect.enabled = false;
            ShowOrHidePath(false);
            CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -768f ,0.3f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.5f);
            m_ItemScroll.Clear();
            yield return new WaitForEndOfFrame();
            InitCategoryItems(data);
            yield return new WaitForEndOfFrame();
            if(data.CategoryID == DanceStageCategory.DanceStage_Route)
            {                
                ShowOrHidePath(true);
            }
            m_ItemScroll.ScrollRect.enabled = true;
            TallenorMainController.Instance.TouchEnable = true;
		}

        /// <summary>
        /// Creates the guide manager under this transform the first time it is accessed.
        /// </summary>
        private CCGuideManager CCGuideManager
        {
            get
            {
                if (m_CCGuideManager == null)
                {
                    m_CCGuideManager = CCGuideManager.Create(transform);
                }

                return m_CCGuideManager;

            }
        }

        /// <summary>
        /// Applies the category's grid layout, creates one button per item, then sizes and enables
        /// the grid.
        /// </summary>
        private void InitCategoryItems(GameDanceStageCategoryData data)
        {
            m_ItemScroll.GridGroup.SetInfo(data.m_ItemGridInfo);

            List<GameDanceStageItemData> itemData = data.m_DanceItems;
            m_ButtonList.Clear();
            if (itemData != null)
            {
                int firstIndex = 0;
                // If the music plugin is unavailable, firstIndex 1 skips the index-0 pick-music
                // item. Otherwise an impression event is logged.
                if (data.CategoryID == DanceStageCategory.DanceStage_Musics)
                {
                    if(GameMusicControl.Instance.MusicPluginIsAvailable)
                    {
                        TallenorFlurry.LogEvent("UM_Upload_Music_Button_Impression");
                    }
                    else
                    {
                        firstIndex = 1;
                    }
                }
                for (int i = firstIndex; i < itemData.Count; ++i)
                {
                    GameDanceStageItemButton button = GameDanceStageItemButton.Create(this, data.m_ItemPrefabsPath, itemData[i], m_ItemScroll.GridGroup.transform);
                    m_ButtonList.Add(button);
                }
            }
            // Cells plus the gaps between them. For example, a cell height of 100, spacing of 10
            // and 4 buttons give 400 + 30 = 430.
            float height = m_ItemScroll.GridGroup.cellSize.y * m_ButtonList.Count + m_ItemScroll.GridGroup.spacing.y * (m_ButtonList.Count - 1);
            m_ItemScroll.GridGroup.GetComponent<RectTransform>().SetHeight(height);
            m_ItemScroll.SetGridEnable(true);
        }

        /// <summary>
        /// Shows the next button. Also turns on the background category's tip while stageTipStep is
        /// below 2.
        /// </summary>
        public void ShowNextButton()
        {
            foreach (var it in cateButtons)
            {
                if(it.DanceStageCategoryData.CategoryID == DanceStageCategory.DanceStage_BG && danceData.stageTipStep < 2)
                {
                    it.m_Tip.SetActive(true);
                }
            }
            m_NextBtn.Show();
        }

        /// <summary>
        /// ShowStageUI and HideStageUI slide the category panel and the back-to-map button between
        /// fixed x positions over 0.3 s.
        /// </summary>
        public void ShowStageUI()
        {
            LeanTween.moveLocalX(m_CategoryObj , 0f, 0.3f);
            LeanTween.moveLocalX(m_BackToMap, 64, 0.3f);
        }

        public void HideStageUI()
        {
            ShowOrHidePath(false);
            CCGuideManager.Hide();
            LeanTween.moveLocalX(m_CategoryObj, 450, 0.3f);
            LeanTween.moveLocalX(m_BackToMap, -64f, 0.3f);
            
        }

        /// <summary>
        /// Runs after a successful music play. For every item button under this object, it selects
        /// only the music index-0 entry, deselects the rest, and refreshes each button.
        /// </summary>
        private void ChangeBtnSelectStatus()
        {
            ShowNextButton();
            var btnList = GetComponentsInChildren<GameDanceStageItemButton>();
            for (int i = 0; i < btnList.Length; i++)
            {
                if(btnList[i].DanceStageItemData.m_Index == 0 && btnList[i].DanceStageItemData.CategoryID == DanceStageCategory.DanceStage_Musics)
                {
                    btnList[i].DanceStageItemData.m_Select = true;
                }
                else
                {
                    btnList[i].DanceStageItemData.m_Select = false;
                }
                btnList[i].ChangeStatus();
            }
        }

        private void ShowOrHidePath(bool pShow)
        {
            // Always clears old markers and sets curPointsParent to null first. Any callback still
            // pending from an earlier show then finds a different parent and does nothing.
            specialPointsParent.RemoveAllChildren();
            lineRenderParent.SetActive(pShow);
            curPointsParent = null;
            if (!pShow) return;
            // Needs m_CurRouteItem to be set and to carry a DanceRouteManager.
            DanceRouteManager curRouteManager = m_CurRouteItem.GetComponent<DanceRouteManager>();
            // For example, route index 2 loads "SpecialPathParent_2".
            string specialRootName = "SpecialPathParent_"+curRouteManager.curRouteIndex.ToString();
            curPointsParent = TallenorLoad.Instantiate(specialRootName,specialPointsParent,TallenorLoad.TransStayOption.Non);
            // Markers start at zero scale and stay invisible until the tween callback scales them
            // up.
            for (int i = 0; i < curPointsParent.transform.childCount; i++)
            {
                curPointsParent.transform.GetChild(i).localScale = Vector3.zero;
            }
            Image pPathImage = lineRenderParent.transform.GetChild(0).GetComponent<Image>();
            // Alpha 0 here, so the LeanTween.color call at the end of the callback fades the image
            // in.
            pPathImage.color = new Color(1,1,1,0);

            Vector3 camTargetPos = Vector3.zero;
            Vector3 camTargetAngles = Vector3.zero;
            // Route indices 0 to 4 share one camera pose but differ in path image scale and
            // position. Any other index leaves both targets at zero.
            switch (curRouteManager.curRouteIndex)
            {
                case 0:
                    camTargetPos = new Vector3(-8.7f ,  63.7f , 56.2f);
                    camTargetAngles = new Vector3(48.3139f, -180 , 0f);
                    pPathImage.transform.localScale = Vector3.one*0.73f;
                    pPathImage.transform.localPosition = new Vector3(-105.875f , -17.8f , 0);
                    break;
                case 1:
                    camTargetPos = new Vector3(-8.7f, 63.7f, 56.2f);
                    camTargetAngles = new Vector3(48.3139f, -180, 0f);
                    pPathImage.transform.localScale = Vector3.one*0.738f;
                    pPathImage.transform.localPosition = new Vector3(-258.275f, -11.6f, 0);
                    break;
                case 2:
                    camTargetPos = new Vector3(-8.7f, 63.7f, 56.2f);
                    camTargetAngles = new Vector3(48.3139f, -180, 0f);
                    pPathImage.transform.localScale = Vector3.one * 0.76f;
                    pPathImage.transform.localPosition = new Vector3(-101 , -48f, 0);
                    break;
                case 3:
                    camTargetPos = new Vector3(-8.7f, 63.7f, 56.2f);
                    camTargetAngles = new Vector3(48.3139f, -180, 0f);
                    pPathImage.transform.localScale = Vector3.one * 0.75f;
                    pPathImage.transform.localPosition = new Vector3(-69 , 52, 0);
                    break;
                case 4:
                    camTargetPos = new Vector3(-8.7f, 63.7f, 56.2f);
                    camTargetAngles = new Vector3(48.3139f, -180, 0f);
                    pPathImage.transform.localScale = new Vector3(0.72f , 0.75f , 1f);
                    pPathImage.transform.localPosition = new Vector3(-179 , -27, 0);
                    break;
                default:
                    break;
            }
            // Sprite names are one-based with a "0" prefix. For example, route index 0 loads
            // "show_route_01".
            pPathImage.sprite = Resources.Load<Sprite>("show_route_0" + (curRouteManager.curRouteIndex + 1).ToString());
            pPathImage.SetNativeSize();

            mainCamera = Camera.main;
            uiCamera = GetComponentInParent<Camera>();

            Transform pPathParent = curRouteManager.pathParentTrans;

            // Captured by the callback. It counts dance points and is used both as the marker
            // child index and as the skill index.
            int pCurPointIndex = 0;
            // Local copy captured so the callback can tell whether its marker set is still the
            // current one.
            GameObject pPointsParent = curPointsParent;

            LeanTween.moveLocal(mainCamera.gameObject , camTargetPos , 0.3f).setEase(LeanTweenType.easeOutQuad);
             // The spots are placed in the completion callback because screen positions depend on
             // the camera's final pose; computing them before the 0.3 s tween ends would project
             // from the old pose. Spots hidden or shown anew in the meantime are left alone.
             LeanTween.rotateLocal(mainCamera.gameObject , camTargetAngles , 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate () {
                if (!ReferenceEquals(curPointsParent, pPointsParent)) return;
                Vector3[] pointsPos = new Vector3[pPathParent.childCount];
                
                for (int i = 0; i < pPathParent.childCount; i++)
                {
                    // Maps the path child's world position to the screen through the main camera,
                    // then back into UI-camera world space with z set to -1.
                    Vector3 tmpPos = mainCamera.WorldToScreenPoint(pPathParent.GetChild(i).position);
                    tmpPos.z = 0;
                    pointsPos[i] = uiCamera.ScreenToWorldPoint(tmpPos);
                    pointsPos[i].z = -1;

                    // Only children whose names contain "Dance" or "dance" get a marker. The nth
                    // such child uses marker child n and skill n, so the marker prefab needs at
                    // least that many children.
                    if (pPathParent.GetChild(i).name.Contains("Dance") || pPathParent.GetChild(i).name.Contains("dance"))
                    {
                        bool isLock = curRouteManager.GetReleateSelectSkill(pCurPointIndex).isLock;
                        // A marker shows as locked only when its skill is locked and Dancetime has
                        // not been bought.
                        isLock = isLock ? !gameGlobalData.IsPurchased(TallenorStoreID.Dancetime) : false;
                        Transform curTargetPoint = curPointsParent.transform.GetChild(pCurPointIndex);
                        curTargetPoint.gameObject.SetActive(true);
                        Image pointImage = curTargetPoint.GetComponentInChildren<Image>();
                        pointImage.sprite = isLock ? lockPointUI : unLockPointUI;
                        pointImage.SetNativeSize();
                        curTargetPoint.localScale = Vector3.zero;
                        // Start times are staggered by 0.1 + 0.1·n seconds. For example, the third
                        // marker (n = 2) starts at 0.3 s.
                        LeanTween.scale(curTargetPoint.gameObject , Vector3.one , 0.3f).setEase(LeanTweenType.easeOutBack).setDelay(pCurPointIndex*0.1f +0.1f);
                        pCurPointIndex += 1;
                    }
                }

                LeanTween.color(pPathImage.GetComponent<RectTransform>(), Color.white , 0.2f);
            });
        }


        /// <summary>
        /// Does nothing while the path is hidden. Otherwise it recomputes the lock sprite for every
        /// marker child i from skill i, using the same rule as the show callback.
        /// </summary>
        void OnStoreUpdateEvent()
        {
            if (curPointsParent == null) return;
            for (int i = 0; i < curPointsParent.transform.childCount; i++)
            {                
                bool isLock = m_CurRouteItem.GetComponent<DanceRouteManager>().GetReleateSelectSkill(i).isLock && !gameGlobalData.IsPurchased(TallenorStoreID.Dancetime);
                Image pointImage = curPointsParent.transform.GetChild(i).GetComponentInChildren<Image>();
                pointImage.sprite = isLock ? lockPointUI : unLockPointUI;
                pointImage.SetNativeSize();
            }

        }

    }
}
