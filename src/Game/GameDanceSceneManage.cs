/*
 * Runs the skatepark show scene as a status machine that moves through stage design, move
 * selection, the dance and the finish, after which voting and results follow.
 * ChangeDanceSceneStatus starts one coroutine per status. The dance coroutines drive the player
 * and skateboard animators from the route animator's normalized time, firing dance, time-scale and
 * effect notes read from the current DanceRouteManager. Button presses, popup closes, talk-dialog
 * closes and injected signals move the flow on; for example, the skill popup's finished signal
 * starts the dance, and closing the video popup leads to the results.
 * recordStateModel.EnterDanceTime, raised once per finished show, picks first-run steps and the
 * closing popup, and one analytics duration event is kept open per step.
 */
using ZenmeNia;
using DG.Tweening;
using Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Game
{
    /// <summary>
    /// Inherits listener, loading, popup-close and back-button hooks from GameGenericSceneBase and
    /// overrides them to move the show forward.
    /// </summary>
    public class GameDanceSceneManage : GameGenericSceneBase
    {
        private const int PlayerCount = 3;
        /// <summary>
        /// Step names passed to StartStepDurationFlurry; each one marks a phase of the scene for
        /// analytics timing.
        /// </summary>
        private const string stageDesignFlurry = "Skatepark stage design";
        private const string movesDesignFlurry = "Skatepark moves design";
        private const string dancingDesignFlurry = "Skatepark show";
        private const string danceResultFlurry = "Skatepark voting+results";

        public GameDanceSceneManage()
        {
        }

        #region Scene Animation
        /// <summary>
        /// Root that holds SkateboardParent and the CameraAnimator, RouteAnimator and
        /// BulletCamAnimtor children that initCharacter looks up by name; its local position is
        /// reset at the stage and dance steps.
        /// </summary>
        public GameObject environment;

        /// <summary>
        /// Animator of the current role; nearly every Play or SetFloat on it is mirrored on
        /// skateboardAnimtor, so both stay on the same state name and time.
        /// </summary>
        private Animator playerAnimtor;

        private Animator skateboardAnimtor;

        private Animator cameraAnimtor;

        /// <summary>
        /// Animates the path object that the player follows each frame in SetPlayerTrans; its
        /// normalized time is the clock for every route note in ShowAllDance.
        /// </summary>
        private Animator routeAnimtor;

        private Animator bulletCamAnimtor;

        /// <summary>
        /// Child 0 of the camera animator object; SetCameraTrans places the main camera here and
        /// aims it at camFocus (child 1).
        /// </summary>
        private Transform camPos;

        private Transform camFocus;

        /// <summary>
        /// First child of the route animator object; its forward sets the facing of the player and
        /// skateboard parents.
        /// </summary>
        private Transform rotateTrans;

        /// <summary>
        /// Override controller built from Animator/dancePlayerAnim; InitAnimControl swaps its clip
        /// set per status, and its object is destroyed in PlayEnd.
        /// </summary>
        private CommonRuntimeAnimControl playerAnimControl;

        private CommonRuntimeAnimControl skateboardAnimControl;

        /// <summary>
        /// Added to the player's animator object in initCharacter and destroyed in PlayEnd; it is
        /// paused by the pause popup and during time-scale holds.
        /// </summary>
        private DanceAnimAudioControl audioControl;

        private GameAnimatorData animatorData;

        #endregion

        #region Scene Status
        public DanceSceneStatus curStatus = DanceSceneStatus.DanceScene_Stage;

        [SerializeField]
        private GameDanceStageUIControl DanceStageUIControl;

        /// <summary>
        /// Status that ChangeDanceSceneStatus actually drives; Clear, ShowPausePopup and
        /// OnBackButtonPress branch on it.
        /// </summary>
        private DanceSceneStatus m_CurDanceSceneStatus;

        [Inject]
        public ZenmeNia.DownEventSignal fingerDownSignal { get; set; }

        [Inject]
        public GameDanceData danceData { get; set; }
        #endregion

        public GameMusicControl musicControl;

        public CommonShadowControl shadowControl;

        /// <summary>
        /// Set only from the end of the dance intro until the finish; it lets OnApplicationPause
        /// open the pause popup when the app comes back.
        /// </summary>
        private bool m_CanShowPausePopup;

        /// <summary>
        /// Cleared during the dance intro so that ResumeBGMusic does not restart background music
        /// over the countdown; it is set again when the dance music starts.
        /// </summary>
        private bool needBgMusic = true;

        /// <summary>
        /// Latch so that SkillDone runs only once; nothing here sets it back.
        /// </summary>
        private bool m_CanClickSkillDone = true;

        /// <summary>
        /// Cleared on SkillDone so back presses are ignored while the skill popup runs; set again
        /// when the Dance status starts.
        /// </summary>
        private bool m_CanUseBackBtn = true;

        /// <summary>
        /// Cleared while the bullet-time orbit in SetTimeScaleEffect owns the camera, so that
        /// SetCameraTrans does not overwrite its position.
        /// </summary>
        private bool needSetCamerTrans = true;

        [Header("选择舞步环节 ------------------")]
        public DancePreviewWindow previewWindow;

        private Coroutine m_ShowSkillDanceCoroutine;

        private Coroutine m_ShowDanceCoroutine;

        void Update()
        {
            // While needComPos is set (from ShowDanceFinish until ShowResultDilog), the idle pose
            // is refreshed at the end of each Standby loop.
            if (danceData != null && danceData.needComPos)
            {
                if (playerAnimtor != null)
                {
                    if (playerAnimtor.GetCurrentAnimatorStateInfo(0).IsName("Standby"))
                    {
                        // normalizedTime counts whole loops, so % 1 gives progress within the
                        // current loop; for example, 3.985 passes the test and 3.5 does not.
                        if (playerAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 > 0.98f)
                        {
                            // Range on ints excludes the upper bound, so pRan is 0 or 1 and
                            // selects one of two pose variants before both animators restart
                            // ComPos at time 0.
                            int pRan = UnityEngine.Random.Range(0, 2);

                            playerAnimtor.SetFloat("pos_blend", pRan);
                            skateboardAnimtor.SetFloat("pos_blend", pRan);

                            playerAnimtor.Play("ComPos", 0, 0f);
                            skateboardAnimtor.Play("ComPos", 0, 0f);
                        }
                    }
                }
            }
            // Key R opens a random entry from the same rank video list that ShowVotePopup uses.
            if (Input.GetKeyDown(KeyCode.R))
            {
                recordVideoModel.ShowVideoPopup(recordVideoModel.BalletRankVideoList[UnityEngine.Random.Range(0, recordVideoModel.BalletRankVideoList.Count)]);
            }

            // Key T sets both result parameters to 4 on both animators and plays the result state.
            if (Input.GetKeyDown(KeyCode.T))
            {
                playerAnimtor.SetFloat("result_0", 4.0f);
                skateboardAnimtor.SetFloat("result_0", 4.0f);
                playerAnimtor.SetFloat("result", 4);
                skateboardAnimtor.SetFloat("result", 4);
                PlayAnimByState("result");
            }

            // Key Y hides the player and spawns the result popup directly, without the bookkeeping
            // in ShowResultStep.
            if (Input.GetKeyDown(KeyCode.Y))
            {
                ShowOrHidePlayer(false);
                UnityEngine.Object.Instantiate(Resources.Load<GameObject>("DanceFinal/DanceResultPopup"));
            }
        }

        public override void Clear()
        {
            // Once the contest guide is finished, leaving during or after the dance clears the
            // scene stars and saves role infos; on the guided first run, ShowResultStep does this
            // instead.
            if (!GuideData.GetGuideEnable("guide_contest"))
            {
                if (m_CurDanceSceneStatus == DanceSceneStatus.DanceScene_Dance
                    || m_CurDanceSceneStatus == DanceSceneStatus.DanceScene_Finish)
                {
                    GlobalData.curRoleInfos.ClearSceneStar();
                    GlobalData.SaveRoleInfos();
                    // Logs the lock event only after more than one completed show while the dance
                    // pack is not purchased.
                    if ((recordStateModel.EnterDanceTime > 1) && (!TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.Dancepack)))
                    {
                        TallenorFlurry.LogEvent("Main_Scene_Lock");
                    }
                }
            }
            // Stage item and GLD data are reset on every exit, whatever the status.
            GlobalData.ResetStageItemData();
            GlobalData.CleanGLD();
            base.Clear();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Dialog closes advance voting and results, skill item clicks start previews, and the
            // two anim signals let other code drive both animators.
            danceData.talkDialogCloseSignal.AddListener(OnTalkDialogClose);
            danceData.skillItemBtnClickSignal.AddListener(OnDanceSkillItemBtnClick);
            danceData.playAnimByStateSignal.AddListener(PlayAnimBySignal);
            danceData.setAnimStateSignal.AddListener(SetAnimStateEvent);
            // The progress-bar finished signal, raised from the skill popup opened on SkillDone,
            // starts the dance status.
            m_FinishedSingal.AddListener(OnStarFinished);
        }

        protected override void RemoveListeners()
        {
            // Removes the same set that AddListeners added, calling base last because base was
            // added first.
            danceData.talkDialogCloseSignal.RemoveListener(OnTalkDialogClose);
            danceData.skillItemBtnClickSignal.RemoveListener(OnDanceSkillItemBtnClick);
            danceData.playAnimByStateSignal.RemoveListener(PlayAnimBySignal);
            danceData.setAnimStateSignal.RemoveListener(SetAnimStateEvent);
            m_FinishedSingal.RemoveListener(OnStarFinished);
            base.RemoveListeners();
        }

        protected override void initCharacter()
        {
            base.initCharacter();
            roleControl.CurRole.Shadow.EnableFollowFreezeY(-100f);
            // On the first entry, the back object is shown.
            if (recordStateModel.EnterDanceTime == 0)
            {
                m_BackObj.SetActive(true);
            }

            playerAnimtor = roleControl.CurRole.Animation.animator;
            // Swaps in an override controller so clips can be set per status; the skateboard gets
            // the same treatment below.
            playerAnimControl = CommonRuntimeAnimControl.InitOverrideAnim("Animator/dancePlayerAnim", playerAnimtor);
            playerAnimtor.runtimeAnimatorController = playerAnimControl.animController;

            audioControl = playerAnimtor.gameObject.AddComponent<DanceAnimAudioControl>();

            // The skateboard is created under SkateboardParent and is animated in lockstep with
            // the player from here on.
            SkateboardControl skateboardControl = SkateboardControl.Create(environment.transform.FindChild("SkateboardParent"));

            skateboardAnimtor = skateboardControl.Animation.animator;
            skateboardAnimControl = CommonRuntimeAnimControl.InitOverrideAnim("Animator/danceSkateboardAnim", skateboardAnimtor);
            skateboardAnimtor.runtimeAnimatorController = skateboardAnimControl.animController;

            // These child names must exist under environment; otherwise FindChild returns null and
            // the lookups throw.
            cameraAnimtor = environment.transform.FindChild("CameraAnimator").GetComponentInChildren<Animator>();
            routeAnimtor = environment.transform.FindChild("RouteAnimator").GetComponentInChildren<Animator>();
            bulletCamAnimtor = environment.transform.FindChild("BulletCamAnimtor").GetComponentInChildren<Animator>();

            // Child order matters: child 0 of the camera object is the position and child 1 is the
            // focus.
            camPos = cameraAnimtor.transform.GetChild(0);
            camFocus = cameraAnimtor.transform.GetChild(1);
            rotateTrans = routeAnimtor.transform.GetChild(0);

            previewWindow.playerAnimtor = playerAnimtor;
            previewWindow.skateboardAnimtor = skateboardAnimtor;
            previewWindow.cameraAnimtor = cameraAnimtor;
            previewWindow.routeAnimtor = routeAnimtor;

            // The player starts in Standby and hidden, and stays hidden until the dance step shows
            // it.
            PlayAnimByState("Standby");
            ShowOrHidePlayer(false);

            musicControl = gameObject.GetComponent<GameMusicControl>();

            // The shadow follows the player animator but stays off until a preview or the dance
            // turns it on.
            shadowControl.followTransParent = playerAnimtor.transform;
            shadowControl.InitFollowTrans();
            shadowControl.gameObject.SetActive(false);
        }

        protected override void OnUnRegister()
        {
            // After the guided first result, currency is set to exactly 300 by removing the whole
            // balance and then adding 300; for example, 1250 becomes 0 and then 300.
            if (needSetCoinForFTUE)
            {
                gldControl.RoleProfileUnit.DecreaseMainRoleCurrency(gldControl.RoleProfileUnit.MainRoleCurrencyAmount);
                gldControl.RoleProfileUnit.IncreaseMainRoleCurrency(300);
            }
            base.OnUnRegister();
        }

        protected override void PlayEnd()
        {
            ShowOrHidePlayer(true);
            musicControl.StopSceneMusic();
            // The song pick is cleared so the next entry starts without a song.
            danceData.pickedSongInfo = null;
            danceData.havePickedSong = false;
            // Removes the first-run finger listener in case the move guide was never dismissed.
            fingerDownSignal.RemoveListener(ProcessDownEvent);

            EndStepDurationFlurry();

            // Destroys the anim control objects and the audio component that initCharacter
            // created.
            if (playerAnimControl != null)
            {
                UnityEngine.Object.Destroy(playerAnimControl.gameObject);
            }
            if (skateboardAnimControl != null)
            {
                UnityEngine.Object.Destroy(skateboardAnimControl.gameObject);
            }
            if (audioControl != null)
            {
                UnityEngine.Object.Destroy(audioControl);
            }
            base.PlayEnd();
        }

        protected override void cleanCharacter()
        {
            base.cleanCharacter();
        }

        protected override void OnLoadingFinished()
        {
            base.OnLoadingFinished();
            // The first entry skips stage design and goes straight to move selection.
            if (recordStateModel.EnterDanceTime == 0)
            {
                ChangeDanceSceneStatus(DanceSceneStatus.DanceScene_SelectDance);
            }
            else
            {
                ChangeDanceSceneStatus(DanceSceneStatus.DanceScene_Stage);
            }
        }

        protected override void MuteBgMusic()
        {
            // While a video popup plays, only the video's own music is paused and scene music is
            // left alone.
            if (videoRecordModel.isPlayingVideo)
            {
                if (videoRecordModel.videoMusicControl != null)
                {
                    videoRecordModel.videoMusicControl.PauseSceneMusic(true);
                }
            }
            else
            {
                musicControl.PauseSceneMusic(true);
            }
        }

        protected override void ResumeBGMusic()
        {
            if (videoRecordModel.isPlayingVideo)
            {
                if (videoRecordModel.videoMusicControl != null)
                {
                    videoRecordModel.videoMusicControl.PauseSceneMusic(false);
                }
            }
            else
            {
                // Scene music is stopped rather than unpaused, then restarted from the beginning
                // only when needBgMusic is set, so it stays silent during the dance intro.
                musicControl.StopSceneMusic();
                // With audio switched off globally, everything is stopped instead of unmuted.
                if (TallenorAudio.IsOn == false)
                {
                    TallenorAudio.StopAll();
                }
                else
                {
                    TallenorAudio.MuteAll(false);

                    if (needBgMusic)
                    {
                        musicControl.PlaySceneBgMusic();
                    }
                }
            }
        }

        #region SceneStatus control
        private void ChangeDanceSceneStatus(DanceSceneStatus sceneStatus)
        {
            // The status is stored before the coroutine starts, so handlers that run meanwhile see
            // the new value. Coroutines from earlier statuses are not stopped here, so calls
            // follow the flow Stage or SelectDance, then Dance, then Finish.
            m_CurDanceSceneStatus = sceneStatus;
            switch (m_CurDanceSceneStatus)
            {
                case DanceSceneStatus.DanceScene_Stage:
                    {
                        StartCoroutine(ShowStageStep());
                        break;
                    }
                case DanceSceneStatus.DanceScene_SelectDance:
                    {

                        StartCoroutine(ShowSelectDance());
                        break;
                    }
                case DanceSceneStatus.DanceScene_Dance:
                    {
                        // Back is enabled again; in the Dance status, OnBackButtonPress sends it
                        // to the pause popup.
                        m_CanUseBackBtn = true;
                        StartCoroutine(ShowDanceStep());
                        break;
                    }
                case DanceSceneStatus.DanceScene_Finish:
                    {
                        // From the finish onward, resuming the app no longer opens the pause
                        // popup.
                        m_CanShowPausePopup = false;
                        StartCoroutine(ShowDanceFinish());
                        break;
                    }
            }
        }

        private IEnumerator ShowDanceFinish()
        {
            m_DanceUIControl.HideDanceUI();
            yield return new WaitForSeconds(0.5f);
            GlobalData.GetRoleRank(true);
            // EnterDanceTime is raised here, so it is 1 after the first show; the later checks for
            // 1 in voting, results and the special offer mark that first run.
            recordStateModel.EnterDanceTime++;
            // Closing this popup, named DanceVideoSave, starts the voting talk in OnPopupClose.
            TallenorMainController.ShowPopup("DanceFinal/DanceVideoSaveUIPrefab", IModalMaskType.NonMasked);
            // Turns on the random idle-pose refresh in Update.
            danceData.needComPos = true;
            yield return new WaitForSeconds(1);
            yield return new WaitForEndOfFrame();
            // Loads the end-of-dance clip sets after the popup has appeared, between frame waits.
            playerAnimControl.InitAnimControl(playerAnimControl.danceEndAnimCtrl);
            skateboardAnimControl.InitAnimControl(skateboardAnimControl.danceEndAnimCtrl);
            yield return new WaitForEndOfFrame();

        }

        [SerializeField]
        private GameDanceUIControl m_DanceUIControl;

        [SerializeField]
        private GameObject m_BackObj;

        #endregion


        #region talk

        private void ProcessDownEvent(FingerDownEvent pEvent)
        {
            // Any finger down during the first-run move guide dismisses the talk.
            HideTalkGuideControl();
        }

        private void HideTalkGuideControl()
        {
            // Runs only when a guide exists, which is on the first entry. It advances the guide,
            // removes the finger listener so taps stop calling it, sets teachStep to 1 and shows
            // the hand tip.
            if (selectMoveGuide != null)
            {
                selectMoveGuide.PlayNext();
                fingerDownSignal.RemoveListener(ProcessDownEvent);
                danceData.teachStep = 1;
                DanceSkillUIControl.ShowHandTipEffect();
            }
        }

        [SerializeField]
        private GameDanceSelectDanceUIControl DanceSkillUIControl;

        private IEnumerator ShowSelectDance()
        {
            // The route manager comes from the stage built in the stage step; every later step
            // reads routes, notes and camera controllers from it.
            curRouteManager = stageParent.GetComponentInChildren<DanceRouteManager>();
            ShowOrHidePlayer(false);

            // Touch stays off until the UI and the guide are ready near the end of this coroutine.
            TallenorMainController.Instance.TouchEnable = false;
            // The camera tweens to the route's preview pose over 0.4 s, inside the 0.5 s wait that
            // follows.
            LeanTween.move(Camera.main.gameObject, curRouteManager.camPos, 0.4f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotate(Camera.main.gameObject, curRouteManager.camEulr, 0.4f).setEase(LeanTweenType.easeOutQuad);
            Camera.main.fieldOfView = 35;

            DanceStageUIControl.HideStageUI();


            yield return new WaitForSeconds(0.5f);
            // The loading UI covers the clip-set swap and the skill UI init.
            TallenorLoadingControl.ShowLoadingUI();
            yield return new WaitForEndOfFrame();
            playerAnimControl.InitAnimControl(playerAnimControl.danceSelectAnimCtrl);
            skateboardAnimControl.InitAnimControl(skateboardAnimControl.danceSelectAnimCtrl);
            yield return new WaitForEndOfFrame();
            if (recordStateModel.EnterDanceTime == 0)
            {
                selectMoveGuide = TalkGuideControl.Create();
            }
            yield return new WaitForEndOfFrame();
            DanceSkillUIControl.gameObject.SetActive(true);
            DanceStageUIControl.gameObject.SetActive(false);
            DanceSkillUIControl.Init();

            yield return new WaitForSeconds(0.1f);

            TallenorLoadingControl.HideLoadingUI();
            if (selectMoveGuide != null)
            {
                selectMoveGuide.PlayTalk("guide_dance_move");
                selectMoveGuide.SetMaskEnable(false);
            }
            else
            {
                DanceSkillUIControl.ShowHandTipEffect();
            }

            DanceSkillUIControl.ShowSkillUI();

            StartStepDurationFlurry(movesDesignFlurry);
            yield return new WaitForSeconds(0.5f);

            // The finger listener is added after the guide talk has started, so the next tap
            // dismisses it through HideTalkGuideControl.
            if (recordStateModel.EnterDanceTime == 0)
            {
                fingerDownSignal.AddListener(ProcessDownEvent);
            }

            // Sets the route and camera controllers that previews play on.
            InitSelectDance();
            yield return new WaitForEndOfFrame();
            // Dispatches the dress cloth state as true; InitStage dispatches it as false.
            TallenorSignals.DressClothStateSignal.Dispatch(true);
            TallenorMainController.Instance.TouchEnable = true;

            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Holds the stage built during stage design; its DanceRouteManager child becomes
        /// curRouteManager.
        /// </summary>
        public GameObject stageParent;

        private IEnumerator ShowStageStep()
        {
            TallenorMainController.Instance.TouchEnable = false;
            InitStage();
            stageParent.transform.localPosition = Vector3.zero;
            environment.transform.localPosition = Vector3.zero;
            ShowOrHidePlayer(false);

            // A fixed overview camera pose for stage design, tweened over 0.3 s.
            LeanTween.move(Camera.main.gameObject, new Vector3(-26.6f, 23f, 24.8f), 0.3f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.rotate(Camera.main.gameObject, new Vector3(32.6f, 145.4f, 0f), 0.3f).setEase(LeanTweenType.easeOutQuad);
            Camera.main.fieldOfView = 35;

            previewWindow.HidePreviewWindow();
            DanceSkillUIControl.HideSkillUI();

            yield return new WaitForSeconds(0.5f);

            playerAnimControl.InitAnimControl(string.Empty);
            skateboardAnimControl.InitAnimControl(string.Empty);

            DanceSkillUIControl.gameObject.SetActive(false);
            DanceStageUIControl.gameObject.SetActive(true);
            DanceStageUIControl.Init();
            DanceStageUIControl.ShowStageUI();

            StartStepDurationFlurry(stageDesignFlurry);

            yield return new WaitForSeconds(0.5f);
            // Touch returns about 1 s after the step starts, after both waits.
            TallenorMainController.Instance.TouchEnable = true;
        }

        private IEnumerator ShowDanceStep()
        {
            stageParent.transform.localPosition = Vector3.zero;
            environment.transform.localPosition = Vector3.zero;

            yield return new WaitForEndOfFrame();
            // Loads the dance clip set; CreateRandomDanceAnim then registers the clips that the
            // route notes and chosen skills need.
            playerAnimControl.InitAnimControl(playerAnimControl.dancePlayAnimCtrl);
            skateboardAnimControl.InitAnimControl(skateboardAnimControl.dancePlayAnimCtrl);
            yield return new WaitForEndOfFrame();

            ShowOrHidePlayer(true);
            CreateRandomDanceAnim();

            // Stops ResumeBGMusic from restarting music until the countdown has ended.
            needBgMusic = false;

            Camera.main.fieldOfView = 30;
            musicControl.StopSceneMusic();
            GlobalData.bgAudioID = string.Empty;

            TallenorMainController.Instance.TouchEnable = false;
            DanceSkillUIControl.HideSkillUI();
            previewWindow.HidePreviewWindow();

            StartStepDurationFlurry(dancingDesignFlurry);

            yield return new WaitForSeconds(0.5f);
            m_DanceUIControl.Init();

            yield return new WaitForSeconds(0.5f);
            // The stage and skill UIs are destroyed once the show starts.
            DanceStageUIControl.DestroySelf();
            DanceSkillUIControl.DestroySelf();

            if (recordStateModel.EnterDanceTime == 0)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_9_Skating_Start");
            }

            shadowControl.gameObject.SetActive(true);
            recEffect.SetActive(true);
            // Intro: route and camera are rewound to start while the player idles on the run pose.
            routeAnimtor.Play("start", 0, 0);
            cameraAnimtor.Play("start", 0, 0);
            PlayAnimByState("arena_run_idle");
            yield return new WaitForEndOfFrame();
            // Frees assets left unreferenced after the UIs are destroyed.
            Resources.UnloadUnusedAssets();
            SetPlayerTrans();
            TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Dance_CheerLoop, false);
            // The intro uses entryCamAnim; Blend picks the route's variant by curRouteIndex, so
            // route index 2 gives Blend 2.
            cameraAnimtor.runtimeAnimatorController = entryCamAnim;
            cameraAnimtor.SetFloat("Blend", curRouteManager.curRouteIndex);
            cameraAnimtor.Play("show_05", 0, 0f);
            yield return new WaitForEndOfFrame();
            // Each loop waits for the camera animator to reach its idle state, updating the camera
            // every frame; the cheer clip plays between the two waits.
            while (!(cameraAnimtor.GetCurrentAnimatorStateInfo(0).IsName("idle")))
            {
                SetCameraTrans();
                yield return new WaitForEndOfFrame();
            }
            playerAnimtor.Play("arena_cheer", 0, 0f);
            cameraAnimtor.Play("Blend Tree", 0, 0f);
            yield return new WaitForEndOfFrame();
            while (!(cameraAnimtor.GetCurrentAnimatorStateInfo(0).IsName("idle")))
            {
                SetCameraTrans();
                yield return new WaitForEndOfFrame();
            }

            // The countdown runs inside this coroutine, so the show starts only after it ends.
            yield return StartCoroutine(StartCountDown());

            // Switches back to the route's own camera controller and rewinds both route and camera
            // for the show.
            cameraAnimtor.runtimeAnimatorController = curRouteManager.curCamAnim;
            routeAnimtor.Play("start", 0, 0);
            cameraAnimtor.Play("start", 0, 0);
            yield return new WaitForEndOfFrame();

            SetPlayerTrans();
            SetCameraTrans();
            m_DanceUIControl.ShowDanceUI();
            TallenorMainController.Instance.TouchEnable = true;
            m_CanShowPausePopup = true;

            // A fresh effect record list for each show; ShowAllDance appends every cheer with its
            // dance percent.
            danceData.danceEffectRecordList = new List<GameSceneEffectData>();

            needBgMusic = true;
            musicControl.PlaySceneBgMusic();

            // Started rather than yielded, so this coroutine ends here while ShowAllDance carries
            // on.
            StartCoroutine(ShowAllDance());
        }

        public Image countDownImage;

        public UnityEngine.Sprite[] countDownSprites;

        public RuntimeAnimatorController entryCamAnim;

        private IEnumerator StartCountDown()
        {
            // Shows sprite 1 and then sprite 0. Each one scales 1→2→1 over 0.4 s + 0.4 s with a
            // count sound, 1.6 s in all, so countDownSprites needs at least two entries.
            float time = 0.4f;
            countDownImage.transform.parent.gameObject.SetActive(true);
            countDownImage.transform.localScale = Vector3.one;
            countDownImage.sprite = countDownSprites[1];
            countDownImage.SetNativeSize();
            LeanTween.scale(countDownImage.GetComponent<RectTransform>(), Vector3.one * 2, time);
            TallenorAudio.PlaySound(TallenorAudioID.Gym_Count);
            yield return new WaitForSeconds(time);
            LeanTween.scale(countDownImage.GetComponent<RectTransform>(), Vector3.one * 1, time);
            yield return new WaitForSeconds(time);
            countDownImage.sprite = countDownSprites[0];
            countDownImage.SetNativeSize();
            LeanTween.scale(countDownImage.GetComponent<RectTransform>(), Vector3.one * 2, time);
            TallenorAudio.PlaySound(TallenorAudioID.Gym_Count);
            yield return new WaitForSeconds(time);
            LeanTween.scale(countDownImage.GetComponent<RectTransform>(), Vector3.one * 1, time);
            yield return new WaitForSeconds(time);
            countDownImage.transform.parent.gameObject.SetActive(false);
        }

        public GameObject recEffect;

        private void CreateRandomDanceAnim()
        {
            danceData.danceAnimsList = new List<string>();
            for (int i = 0; i < curRouteManager.danceEventNote.Count; i++)
            {
                string animName = curRouteManager.danceEventNote[i].animState;
                // Notes without a state get arena_dance01 to arena_dance03 at random, since
                // Range(1, 4) on ints yields 1, 2 or 3. The pick is written back into the note so
                // ShowAllDance plays the same name.
                if (string.IsNullOrEmpty(curRouteManager.danceEventNote[i].animState))
                {
                    animName = "arena_dance0" + (UnityEngine.Random.Range(1, 4)).ToString();
                }
                danceData.danceAnimsList.Add(animName);
                curRouteManager.danceEventNote[i].animState = animName;
                // Each name is registered on both controls so the clip is present in both override
                // controllers.
                playerAnimControl.SetAnimClip(animName);
                skateboardAnimControl.SetAnimClip(animName);
            }

            for (int i = 0; i < danceData.SelectSkills.Count; i++)
            {
                // The achievement key uses a 1-based index; for example, moveGroup 2 with m_Index
                // 0 gives DanceMoves_2_1.
                GameCenterData.Instance.SetDanceMovesAchievements(string.Format("DanceMoves_{0}_{1}", danceData.SelectSkills[i].moveGroup, danceData.SelectSkills[i].m_Index + 1));
                foreach (string pClip in danceData.SelectSkills[i].m_TargetAnis)
                {
                    playerAnimControl.SetAnimClip(pClip);
                    skateboardAnimControl.SetAnimClip(pClip);
                }
            }

            // Runs after all needed clips are set, so only the unregistered ones are dropped.
            playerAnimControl.CleanNoUseAnimClip();
            skateboardAnimControl.CleanNoUseAnimClip();
        }

        [Inject]
        public ProcessBarFinishedSignal m_FinishedSingal { get; set; }

        private void OnStarFinished()
        {
            // In this code, only this handler enters the Dance status.
            ChangeDanceSceneStatus(DanceSceneStatus.DanceScene_Dance);
        }

        protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string pButtonName)
        {
            base.OnButtonClickWithButtonName(button, pButtonName);
            switch (pButtonName)
            {
                case "StageDone":
                    {

                        ChangeDanceSceneStatus(DanceSceneStatus.DanceScene_SelectDance);
                        break;
                    }
                case "SkillDone":
                    {
                        // A second SkillDone is ignored because of the latch.
                        if (!m_CanClickSkillDone)
                        {
                            return;
                        }
                        m_CanClickSkillDone = false;
                        m_CanUseBackBtn = false;
                        // The selection is saved before the popup opens, so the dance step reads
                        // it from danceData.SelectSkills.
                        DanceSkillUIControl.SaveSelectSkill();
                        for (int i = 0; i < danceData.SelectSkills.Count; i++)
                        {
                            string indexKey = GlobalData.curRole.ToString() + danceData.SelectSkills[i].m_Index.ToString();
                        }

                        GameObject pSkillPop = TallenorLoad.Instantiate("SkillLevelPopup", null, TallenorLoad.TransStayOption.Non);
                        pSkillPop.GetComponentInChildren<FinishStarManeger>().needFlyStar = false;
                        break;
                    }
                case "BackStage":
                    {
                        // On the first entry there was no stage step, so back leaves to the map.
                        if (recordStateModel.EnterDanceTime == 0)
                        {
                            GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                            TallenorMainController.EnterScene(TallenorSceneID.Map);
                        }
                        else
                        {
                            ChangeDanceSceneStatus(DanceSceneStatus.DanceScene_Stage);
                        }

                        break;
                    }
                case "ShowCurSkill":
                    {
                        DanceSkillUIControl.ShowCurSelectSkill();
                        break;
                    }
                case "PlayPreviewSkill":
                    {
                        previewWindow.StartPreviewDanceMove();
                        break;
                    }
                case "DancePause":
                    {
                        ShowPausePopup();
                        break;
                    }
            }
        }

        private void OnApplicationPause(bool isPause)
        {
            // Going to the background sends the app-closed event; coming back during the show
            // opens the pause popup.
            if (isPause)
            {
                SendAppClosed();
            }
            if (!isPause)
            {
                if (m_CanShowPausePopup)
                {
                    ShowPausePopup();
                }
            }
        }

        private void ShowPausePopup()
        {
            // Acts only in the three interactive statuses and when no other popup is showing. It
            // pauses scene music and dance audio, which closing DancePausePop resumes.
            if (m_CurDanceSceneStatus == DanceSceneStatus.DanceScene_Dance
       || m_CurDanceSceneStatus == DanceSceneStatus.DanceScene_Stage
       || m_CurDanceSceneStatus == DanceSceneStatus.DanceScene_SelectDance)
            {
                if (!TallenorMainController.isPopupShowing)
                {
                    TallenorMainController.ShowPopup("DanceEffect/DancePausePanelPrefab", IModalMaskType.NonMasked, TallenorAudioID.None);
                    musicControl.PauseSceneMusic(true);
                    audioControl.PauseAudio(true);
                }
            }
        }

        #endregion

        #region Route control
        private void InitStage()
        {
            TallenorSignals.DressClothStateSignal.Dispatch(false);
        }


        private void InitSelectDance()
        {
            // Previews use the route's controllers; ShowDanceStep later switches the camera to
            // entryCamAnim and back to curCamAnim.
            routeAnimtor.runtimeAnimatorController = curRouteManager.curRouteAnim;
            cameraAnimtor.runtimeAnimatorController = curRouteManager.curCamAnim;
        }
        #endregion

        private void OnDanceSkillItemBtnClick(GameDanceSkillListItemButton button, GameDanceSelectSkillItemButton selectButton)
        {
            // Stops any running preview first; if either button is missing, nothing new starts.
            DanceSkillUIControl.StopCurSelectSkill();
            if (button == null || selectButton == null)
            {
                return;
            }
            ShowCurSkill(button.DanceSkillData, selectButton.curSkillIndex);
        }

        private TalkGuideControl selectMoveGuide;

        public void ShowCurSkill(GameSkillsData skillData, int pIndex)
        {
            // Dismisses the first-run guide, loads the route events for the skill in slot pIndex,
            // and plays them in the preview with the shadow on.
            HideTalkGuideControl();

            previewWindow.curRouteEventList = curRouteManager.GetRouteEventsByIndex(skillData, pIndex);

            shadowControl.gameObject.SetActive(true);
            previewWindow.StartPreviewDanceMove();
        }

        private IEnumerator SetScreenShoot() {
            // Waits a random 2 to 12 s into the show, then captures a 388×287 screen region as the
            // video image.
            yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 12f));
            danceData.m_CurVideoImage = CCShot.GetScreenShotWithRect(new Rect(0, 0, 388f, 287f), null, TextureFormat.RGB24);
        }

        private IEnumerator ShowAllDance()
        {
            routeAnimtor.Play("start", 0, 0);
            cameraAnimtor.Play("start", 0, 0);
            PlayAnimByState("arena_run");

            yield return new WaitForEndOfFrame();
            StartCoroutine(SetScreenShoot());
            m_DanceUIControl.ShowEffectCategory();

            // Three note lists advance as independent cursors over the route's normalized time.
            // Anim notes and dance notes use a two-state machine (0 waits for the start, 1 waits
            // for the end); each time note fires once.
            int pAnimIndex = 0;
            List<RouteEventNote> pAnimNoteList = curRouteManager.animEventNote;
            int pAnimStatus = 0;

            int pTimeIndex = 0;
            List<RouteEventNote> pTimeNoteList = curRouteManager.timeEventNote;

            int pDanceIndex = 0;
            List<RouteEventNote> pDanceNoteList = curRouteManager.danceEventNote;
            int pDanceStatus = 0;
            // With enough skills (count ≥ totalMoveNum) the whole route plays; otherwise the loop
            // breaks at preEndNote and a short ending plays. For example, 3 skills on a 4-move
            // route take the short path.
            bool pLongDanceTime = danceData.SelectSkills.Count >= curRouteManager.totalMoveNum;

            float pBanisterEffectTime = 0;
            bool pNeedBanisterEffect = false;
            RouteEventNote pSceneEffectEvent = null;

            // A normalized time below 1 means the route state has not finished its first play.
            while (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
            {
                SetPlayerTrans();
                SetCameraTrans();
                // dancePercent is shared through danceData and becomes the timestamp of each
                // recorded cheer.
                danceData.dancePercent = routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime;
                yield return new WaitForEndOfFrame();
                if (!pLongDanceTime)
                {
                    if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > curRouteManager.preEndNote.startPercent)
                    {
                        break;
                    }
                }
                if (pDanceIndex < pDanceNoteList.Count)
                {
                    switch (pDanceStatus)
                    {
                        case 0:
                            // A dance note starts once the route passes its startPercent. State 1
                            // then waits for the player clip to end, returns both animators to
                            // arena_run0, and moves to the next note.
                            if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pDanceNoteList[pDanceIndex].startPercent)
                            {
                                playerAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0f);
                                skateboardAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0f);
                                pDanceStatus = 1;
                            }
                            break;
                        case 1:
                            if (playerAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                            {
                                playerAnimtor.Play("arena_run0", 0, 0f);
                                skateboardAnimtor.Play("arena_run0", 0, 0f);
                                pDanceIndex++;
                                pDanceStatus = 0;
                            }
                            break;
                    }
                }

                if (pTimeIndex < pTimeNoteList.Count)
                {
                    // Each time note starts its own SetTimeScaleEffect coroutine, so notes that
                    // overlap run in parallel.
                    if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pTimeNoteList[pTimeIndex].startPercent)
                    {
                        StartCoroutine(SetTimeScaleEffect(pTimeNoteList[pTimeIndex]));
                        pTimeIndex++;
                    }
                }

                if (pAnimIndex < pAnimNoteList.Count)
                {
                    switch (pAnimStatus)
                    {
                        case 0:
                            if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].startPercent)
                            {
                                playerAnimtor.Play(pAnimNoteList[pAnimIndex].animState, 0, 0f);
                                skateboardAnimtor.Play(pAnimNoteList[pAnimIndex].animState, 0, 0f);

                                // Banister states ending in 0 schedule the skateboard effect and
                                // their scene effects for delayBanisterTime later. Other banister
                                // states stop skateboard effect 3, and non-banister notes play
                                // their scene effects at once.
                                if (pAnimNoteList[pAnimIndex].animState.Contains("banister"))
                                {
                                    if (pAnimNoteList[pAnimIndex].animState.EndsWith("0"))
                                    {
                                        pSceneEffectEvent = pAnimNoteList[pAnimIndex];
                                        pBanisterEffectTime = pAnimNoteList[pAnimIndex].startPercent + curRouteManager.delayBanisterTime;
                                        pNeedBanisterEffect = true;
                                        TallenorAudio.PlaySound("anim_effect/player@banisters_sfx");
                                    }
                                    else
                                    {
                                        m_DanceUIControl.playEffectControl.StopSkateboardEffectByIndex(3);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < pAnimNoteList[pAnimIndex].sceneEffects.Length; i++)
                                    {
                                        m_DanceUIControl.playEffectControl.PlaySceneEffectByIndex(pAnimNoteList[pAnimIndex].sceneEffects[i]);
                                    }
                                }

                                pAnimStatus = 1;
                            }
                            break;
                        case 1:
                            // At endPercent the run state resumes, except for banister states
                            // ending in 1, which keep playing.
                            if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].endPercent)
                            {
                                if (pAnimNoteList[pAnimIndex].animState.Contains("banister")) {
                                    if (!pAnimNoteList[pAnimIndex].animState.EndsWith("1")) {
                                        playerAnimtor.Play("arena_run", 0, 0f);
                                        skateboardAnimtor.Play("arena_run", 0, 0f);
                                    }
                                }
                                else
                                {
                                    playerAnimtor.Play("arena_run", 0, 0f);
                                    skateboardAnimtor.Play("arena_run", 0, 0f);
                                }

                                // Anims in needWowAudioAnims always cheer with index 2. Others
                                // cheer 30% of the time (Random.value > 0.7) with index 0, 2 or 3,
                                // and each cheer is recorded with dancePercent.
                                if (GlobalData.needWowAudioAnims.Contains(pAnimNoteList[pAnimIndex].animState))
                                {
                                    GameSceneEffectData effectData = new GameSceneEffectData();
                                    effectData.m_Time = danceData.dancePercent;
                                    effectData.m_Index = 2;
                                    effectData.m_EffectCategory = DanceEffectCategory.DanceEffect_Interactive;
                                    danceData.danceEffectRecordList.Add(effectData);
                                    m_DanceUIControl.playEffectControl.PlayCheerEffectByIndex(effectData.m_Index);
                                }
                                else
                                {
                                    if (UnityEngine.Random.value > 0.7f)
                                    {
                                        int[] pAudioIndex = new int[]{
                                            0,2,3
                                        };
                                        GameSceneEffectData effectData = new GameSceneEffectData();
                                        effectData.m_Time = danceData.dancePercent;
                                        effectData.m_Index = pAudioIndex[UnityEngine.Random.Range(0, pAudioIndex.Length)];
                                        effectData.m_EffectCategory = DanceEffectCategory.DanceEffect_Interactive;
                                        danceData.danceEffectRecordList.Add(effectData);
                                        m_DanceUIControl.playEffectControl.PlayCheerEffectByIndex(effectData.m_Index);
                                    }
                                }
                                pAnimIndex++;
                                pAnimStatus = 0;
                            }
                            break;
                    }
                }

                if (pNeedBanisterEffect)
                {
                    // Once the route passes startPercent + delayBanisterTime, effect 3 plays on
                    // the skateboard and the stored note's scene effects fire; for example, start
                    // 0.40 with delay 0.05 fires just after 0.45.
                    if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pBanisterEffectTime)
                    {
                        m_DanceUIControl.playEffectControl.PlaySkateboardEffectByIndex(3, skateboardAnimtor.transform);
                        pNeedBanisterEffect = false;

                        for (int i = 0; i < pSceneEffectEvent.sceneEffects.Length; i++)
                        {
                            m_DanceUIControl.playEffectControl.PlaySceneEffectByIndex(pSceneEffectEvent.sceneEffects[i]);
                        }

                        pSceneEffectEvent = null;
                    }
                }
            }

            if (pLongDanceTime)
            {
                // Full route: the camera switches to entryCamAnim's End state while the player
                // goes to standby, and the loop waits for that state to finish.
                cameraAnimtor.runtimeAnimatorController = entryCamAnim;
                cameraAnimtor.SetFloat("Blend", curRouteManager.curRouteIndex);
                cameraAnimtor.Play("End", 0, 0);
                yield return new WaitForEndOfFrame();
                m_DanceUIControl.HideEffectCategory();
                PlayAnimByState("ToStandby");
                while (cameraAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                {
                    SetCameraTrans();
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                // Short ending: the route index is 0-based, so index 0 gives arena_01_02, played
                // on both route and camera.
                string pStateName = string.Format("arena_0{0:D}_02", curRouteManager.curRouteIndex + 1);
                bool danceAnimPlayed = false;
                // Plays the dance note at which the main loop stopped: once, or twice for dance04
                // states. pAnimLoopNum counts the plays left after this one.
                playerAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0f);
                skateboardAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0f);
                int pAnimLoopNum = pDanceNoteList[pDanceIndex].animState.Contains("dance04") ? 2 : 1;
                routeAnimtor.Play(pStateName, 0, 0);
                cameraAnimtor.Play(pStateName, 0, 0);
                pAnimLoopNum--;
                yield return new WaitForEndOfFrame();
                // When the clip ends, both animators return to arena_run0 and the clip replays if
                // loops remain; the route state then runs to its end.
                while (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                {
                    if (!danceAnimPlayed)
                    {
                        if (playerAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                        {
                            playerAnimtor.Play("arena_run0", 0, 0f);
                            skateboardAnimtor.Play("arena_run0", 0, 0f);
                            danceAnimPlayed = true;
                            if (pAnimLoopNum > 0)
                            {
                                playerAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0f);
                                skateboardAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0f);
                                pAnimLoopNum--;
                                danceAnimPlayed = false;
                            }
                        }
                    }

                    SetPlayerTrans();
                    SetCameraTrans();
                    yield return new WaitForEndOfFrame();
                }

                PlayAnimByState("ToStandby");
                m_DanceUIControl.HideEffectCategory();

                while (cameraAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                {
                    SetCameraTrans();
                    yield return new WaitForEndOfFrame();
                }
            }

            // End of the show: the recording effect goes off, the duration event closes, ballet
            // music and the cheer loop start, then the Finish status begins.
            recEffect.SetActive(false);
            EndStepDurationFlurry();
            musicControl.StopSceneMusic();
            TallenorAudio.PlayBgMusic(TallenorAudioID.ballet_activities_music);
            TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Dance_CheerLoop, true);

            // EnterDanceTime is still 0 here on the first run, because ShowDanceFinish raises it
            // afterwards.
            if (recordStateModel.EnterDanceTime == 0)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_10_Skating_Completed");
            }
            ChangeDanceSceneStatus(DanceSceneStatus.DanceScene_Finish);
        }

        private void SetPlayerTrans()
        {
            // Puts both parents on the route animator's position and turns them to
            // rotateTrans.forward; called every frame of the show.
            playerAnimtor.transform.parent.position = routeAnimtor.transform.position;
            skateboardAnimtor.transform.parent.position = routeAnimtor.transform.position;
            playerAnimtor.transform.parent.forward = rotateTrans.forward;
            skateboardAnimtor.transform.parent.forward = rotateTrans.forward;
        }

        private void SetCameraTrans()
        {
            // Skipped while the bullet-time orbit is moving the camera.
            if (!needSetCamerTrans)
            {
                return;
            }
            Camera.main.transform.position = camPos.position;
            Camera.main.transform.LookAt(camFocus);
        }

        private IEnumerator SetTimeScaleEffect(RouteEventNote pNote)
        {
            // Eases the animation speed from 1 to the note's timeScale over totalTime; the speed
            // is applied only while danceData.canChangeTimeScale is set.
            LeanTween.value(gameObject, 1.0f, pNote.timeScale, pNote.totalTime).setOnUpdate((float f) => {
                if (danceData.canChangeTimeScale)
                {
                    SetAnimSpeed(f);
                }
            });
            yield return new WaitForSeconds(pNote.totalTime);
            // canUnPauseAudio stays false during the hold so the dance audio stays paused; it is
            // set back to true before the audio resumes.
            audioControl.canUnPauseAudio = false;
            audioControl.PauseAudio(true);

            if (pNote.timeStay > 0)
            {
                needSetCamerTrans = false;

                float pParticlePoint = 0;

                ParticleSystem[] pChildParticles = Camera.main.GetComponentsInChildren<ParticleSystem>();
                int pParIndex = 0;
                // Over 0.5 s, the camera's child particles burst each time f passes a threshold
                // set 0.15 above the last, at about 0, 0.15, 0.30 and 0.45. The index clamps at
                // the last particle, so extra bursts reuse it.
                LeanTween.value(gameObject, 0, 0.5f, 0.5f).setOnUpdate((float f) => {
                    if (f > pParticlePoint) {
                        pChildParticles[pParIndex].transform.localPosition = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-0.6f, 0.6f), 3f);
                        pChildParticles[pParIndex].Play();
                        TallenorAudio.PlaySound(TallenorAudioID.Button_Click_04);
                        pParticlePoint = f + 0.15f;
                        pParIndex = Mathf.Clamp(pParIndex + 1, 0, pChildParticles.Length - 1);
                    }
                });

                yield return new WaitForEndOfFrame();

                Transform pBodyTrans = playerAnimtor.transform.FindNode("Bip001 Pelvis", true);

                // pTempPos is parented to pTempFocus at the pelvis, so turning the parent carries
                // the camera point around the body.
                GameObject pTempFocus = new GameObject("TempParentFocus");
                GameObject pTempPos = new GameObject("TempPos");
                pTempFocus.transform.position = pBodyTrans.position;
                pTempPos.transform.position = camPos.position;
                pTempPos.transform.SetParent(pTempFocus.transform);

                Vector3[] pTempPoits = new Vector3[13];

                // 13 turns of 30°, from 0 to 360, give a closed ring of camera positions at the
                // current camera distance.
                for (int i = 0; i < pTempPoits.Length; i++)
                {
                    pTempFocus.transform.localEulerAngles = Vector3.down * 30 * i;
                    pTempPoits[i] = pTempPos.transform.position;
                }

                // The bullet path is chosen by the note's danceMoveIndex and moved to the camera;
                // its children's positions form the height curve.
                GameObject pbulletCamPath = curRouteManager.bulletPointParents[pNote.danceMoveIndex];
                pbulletCamPath.transform.position = camPos.position;

                Vector3[] pPoints = new Vector3[pbulletCamPath.transform.childCount];
                for (int i = 0; i < pbulletCamPath.transform.childCount; ++i)
                {
                    pPoints[i] = pbulletCamPath.transform.GetChild(i).position;
                }

                // Half of timeStay moves the focus onto the pelvis and the other half moves it
                // back. For example, with timeStay 2 it reaches the pelvis at 1 s and returns by 2
                // s.
                float pTweenTime = pNote.timeStay / 2;

                GameObject pFocus = new GameObject("TempFocus");
                pFocus.transform.position = camFocus.transform.position;
                LeanTween.move(pFocus, pBodyTrans.transform.position, pTweenTime);

                LeanTween.value(gameObject, 0, 1, pNote.timeStay).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float f) => {
                    // The camera takes its position from the ring Bezier and its height from the
                    // bullet path, eased in and out over timeStay, always looking at the moving
                    // focus.
                    Vector3 pTempPo = TallenorBezierPath.InterpPoint(pTempPoits, f);
                    pTempPo.y = TallenorBezierPath.InterpPoint(pPoints, f).y;

                    Camera.main.transform.position = pTempPo;
                    Camera.main.transform.LookAt(pFocus.transform.position);
                });
                yield return new WaitForSeconds(pNote.timeStay - pTweenTime);
                LeanTween.move(pFocus, camFocus.transform.position, pTweenTime);
                yield return new WaitForSeconds(pTweenTime);
                // Camera control returns to SetCameraTrans and the temporary objects are
                // destroyed.
                needSetCamerTrans = true;
                UnityEngine.Object.Destroy(pTempFocus);
                UnityEngine.Object.Destroy(pTempPos);
                UnityEngine.Object.Destroy(pFocus);
            }

            // Dance audio resumes and the speed is raised again from 0 toward 1.
            audioControl.canUnPauseAudio = true;
            audioControl.PauseAudio(false);

            LeanTween.value(gameObject, 0f, 1.0f, pNote.endPercent).setOnUpdate((float f) => {
                if (danceData.canChangeTimeScale)
                {
                    SetAnimSpeed(f);
                }
            });
        }

        private void SetAnimSpeed(float pSpeed)
        {
            // The same speed goes to the route, camera, player and skateboard through an AnimSpeed
            // parameter, and to the play effects.
            routeAnimtor.SetFloat("AnimSpeed", pSpeed);
            cameraAnimtor.SetFloat("AnimSpeed", pSpeed);
            playerAnimtor.SetFloat("AnimSpeed", pSpeed);
            skateboardAnimtor.SetFloat("AnimSpeed", pSpeed);
            m_DanceUIControl.playEffectControl.SetEffectSpeed(pSpeed);
        }

        private void SetAnimStateEvent(string pPara, float pValue)
        {
            // Handler for setAnimStateSignal: sets one float on both animators.
            playerAnimtor.SetFloat(pPara, pValue);
            skateboardAnimtor.SetFloat(pPara, pValue);
        }

        private void PlayAnimBySignal(string pState)
        {
            PlayAnimByState(pState);
        }

        private void PlayAnimByState(string pState, string pPara = "", float pNor = 0)
        {
            // Sets the optional float parameter first, then plays the state from time 0 on both
            // animators.
            if (!string.IsNullOrEmpty(pPara))
            {
                playerAnimtor.SetFloat(pPara, pNor);
                skateboardAnimtor.SetFloat(pPara, pNor);
            }
            playerAnimtor.Play(pState, 0, 0f);
            skateboardAnimtor.Play(pState, 0, 0f);
        }

        private void PlayRouteAnimByNormaltime(string pState, float pNor = 0)
        {
            routeAnimtor.Play(pState, 0, pNor);
        }

        private void ShowOrHidePlayer(bool pShow)
        {
            // Hides by moving all descendants to the Water layer instead of disabling them, so
            // animators and coroutines keep running; the shadow's inactive children are included.
            Transform[] pchildTrans = playerAnimtor.transform.GetComponentsInChildren<Transform>();

            for (int i = 0; i < pchildTrans.Length; ++i)
            {
                pchildTrans[i].gameObject.layer = (pShow ? LayerMask.NameToLayer("Default") : LayerMask.NameToLayer("Water"));
            }

            pchildTrans = skateboardAnimtor.transform.GetComponentsInChildren<Transform>();

            for (int i = 0; i < pchildTrans.Length; ++i)
            {
                pchildTrans[i].gameObject.layer = (pShow ? LayerMask.NameToLayer("Default") : LayerMask.NameToLayer("Water"));
            }

            pchildTrans = shadowControl.GetComponentsInChildren<Transform>(true);

            for (int i = 0; i < pchildTrans.Length; i++)
            {
                pchildTrans[i].gameObject.layer = (pShow ? LayerMask.NameToLayer("Default") : LayerMask.NameToLayer("Water"));
            }
        }

        [SerializeField]
        private GameTalkControl m_TalkControl;

        private void OnTalkDialogClose(DanceDialogType dialogType)
        {
            // Closing the video talk opens voting; closing the result talk starts the result step.
            switch (dialogType)
            {
                case DanceDialogType.DanceDialog_DanceVideo:
                    m_IsTalkVote = false;
                    ShowVotePopup();
                    break;
                case DanceDialogType.DanceDialog_DanceResult:
                    StartCoroutine(ShowResultStep());
                    break;
            }
        }

        private IEnumerator ShowResultStep()
        {
            // Guided first contest: stars are cleared and saved, and the currency reset in
            // OnUnRegister is armed.
            if (GuideData.GetGuideEnable("guide_contest"))//首次跳舞完成
            {
                GlobalData.curRoleInfos.ClearSceneStar();
                GlobalData.SaveRoleInfos();
                needSetCoinForFTUE = true;
            }
            GlobalData.DanceSceneFinished = true;
            // The guide is marked finished here, so Clear handles the stars on later runs.
            GuideData.SetGuideFinished("guide_contest");
            if (danceData.IsWin)
            {
                TallenorAudio.PlaySound(TallenorAudioID.Dance_BigCheer);

                yield return new WaitForSeconds(0.6f);
            }

            if (recordStateModel.EnterDanceTime == 1)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_12_Results");
            }

            ShowOrHidePlayer(false);
            // Marks the result as shown so a later DanceVideoPopup close does not start the result
            // talk again.
            resultPopupShowed = true;
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("DanceFinal/DanceResultPopup"));
        }

        private bool resultPopupShowed = false;

        private bool needSetCoinForFTUE = false;

        private bool m_IsTalkVote;

        [Inject]
        public GameRecordStateModel recordStateModel { get; set; }

        [Inject]
        public IRateUsService rateUsService { get; set; }

        [Inject]
        public TallenorStoreControl storeControl { get; set; }

        protected override void OnPopupClose(string popName)
        {
            switch (popName)
            {
                case "DanceVideoSave":
                    m_IsTalkVote = true;
                    m_TalkControl.ShowTalk(GameLocalization.Get("txt_vote_video_content"), DanceDialogType.DanceDialog_DanceVideo);
                    break;
                case "DanceResultPopup":
                    musicControl.StopSceneMusic();
                    TallenorAudio.PlayBgMusic(TallenorAudioID.ballet_activities_music);
                    ShowOrHidePlayer(true);
                    EndStepDurationFlurry();
                    // Even count: show the special offer if the inventory is empty, else rate-us
                    // unless it is marked never-show, else the map. Odd count: rate-us unless
                    // never-show, else the offer or the map. For example, after the second show
                    // with nothing bought, the offer appears.
                    if ((recordStateModel.EnterDanceTime % 2) == 0)
                    {
                        if (canShowSpecialOffer)
                        {
                            ShowSpecialOff();
                        }
                        else
                        {
                            // Reads NeverShow through a cast to RateUsService.
                            if (((RateUsService)rateUsService).NeverShow)
                            {
                                GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                                TallenorMainController.EnterScene(TallenorSceneID.Map);
                            }
                            else
                            {
                                ShowRateUSPopup();
                            }
                        }
                    }
                    else
                    {
                        if (((RateUsService)rateUsService).NeverShow)
                        {
                            if (canShowSpecialOffer)
                            {
                                ShowSpecialOff();
                            }
                            else
                            {
                                GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                                TallenorMainController.EnterScene(TallenorSceneID.Map);
                            }
                        }
                        else
                        {
                            ShowRateUSPopup();
                        }
                    }
                    break;
                case "Rateus":
                    GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                    TallenorMainController.EnterScene(TallenorSceneID.Map);
                    break;
                case "DancePausePop":
                    // Resumes what ShowPausePopup paused.
                    musicControl.PauseSceneMusic(false);
                    audioControl.PauseAudio(false);
                    break;
                case "DanceVideoPopup":
                    // The first video close leads to the result talk; the cheer loop restarts
                    // either way.
                    if (!resultPopupShowed)
                    {
                        GlobalData.bgAudioID = string.Empty;
                        StartCoroutine(ShowResultDilog());
                    }
                    TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Dance_CheerLoop, true);
                    break;
                case "SpecialOffer":
                    GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                    TallenorMainController.EnterScene(TallenorSceneID.Map);
                    break;
            }
        }

        private bool canShowSpecialOffer
        {
            get {
                // True when the store inventory holds no items.
                return storeControl.m_Inventory.ItemsCount() < 1;
            }
        }

        private IEnumerator ShowResultDilog()
        {
            // Waits a frame, restarts ballet music with a cheer, shows the result talk, and stops
            // the idle-pose refresh.
            yield return new WaitForEndOfFrame();
            
            TallenorAudio.PlayBgMusic(TallenorAudioID.ballet_activities_music);
            TallenorAudio.PlaySound(TallenorAudioID.Dance_Cheering);
            m_TalkControl.ShowTalk(GameLocalization.Get("txt_vote_video_result"), DanceDialogType.DanceDialog_DanceResult);
            danceData.needComPos = false;
        }

        private void ShowRateUSPopup() {
            TallenorMainController.ShowPopup("Panel_RateUSPop", IModalMaskType.NonMasked, TallenorAudioID.None);
        }

        private void ShowSpecialOff() {
            if (recordStateModel.EnterDanceTime == 1) {
                TallenorFlurry.LogEvent("FirstTimeFlow_13_SpecialOffer_Impressions");
            }
            TallenorMainController.ShowPopup("Panel_SpecialOffer", IModalMaskType.Masked, TallenorAudioID.None);
        }

        [Inject]
        public GameVideoRecordModel recordVideoModel { get; set; }

        public DanceRouteManager curRouteManager;

        private void ShowVotePopup()
        {
            // Stops scene music, opens the voting duration, then picks a random rank video and
            // opens it when a 0.2 s tween completes, with the loading UI shown.
            musicControl.StopSceneMusic();
            StartStepDurationFlurry(danceResultFlurry);
            if (recordStateModel.EnterDanceTime == 1)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_11_Voting_Start");
            }

            string pVideoJson = recordVideoModel.BalletRankVideoList[UnityEngine.Random.Range(0, recordVideoModel.BalletRankVideoList.Count)];

            TallenorLoadingControl.ShowLoadingUI();
            LeanTween.value(gameObject, 0f, 1f, 0.2f).setOnComplete(delegate {
                recordVideoModel.ShowVideoPopup(pVideoJson);
            });
        }

        protected override bool OnBackButtonPress()
        {
            // Returning true consumes the back press; back is blocked while touch is off or after
            // SkillDone.
            if (!m_MainController.TouchEnable)
            {
                return true;
            }
            if (!m_CanUseBackBtn)
            {
                return true;
            }
            switch (m_CurDanceSceneStatus)
            {
                case DanceSceneStatus.DanceScene_Init:
                case DanceSceneStatus.DanceScene_Stage:
                    return base.OnBackButtonPress();
                case DanceSceneStatus.DanceScene_Dance:
                    ShowPausePopup();
                    return true;
                case DanceSceneStatus.DanceScene_SelectDance:
                    // On the first entry, back dismisses the guide and leaves through the base
                    // handler; later entries return to stage design.
                    if (recordStateModel.EnterDanceTime == 0)
                    {
                        HideTalkGuideControl();
                        base.OnBackButtonPress();
                    }
                    else
                    {
                        ChangeDanceSceneStatus(DanceSceneStatus.DanceScene_Stage);
                    }
                    return true;
                case DanceSceneStatus.DanceScene_Finish:
                    {
                        // In the Finish status, back only hides the voting talk and never leaves.
                        if (m_IsTalkVote)
                        {
                            m_TalkControl.HideTalk();
                        }
                        break;
                    }
            }

            return true;
        }

        #region flurry stat

        /// <summary>
        /// Name of the one open duration event; isSendingFlurry tells whether it is open.
        /// </summary>
        private string curflurryEventName = string.Empty;
        bool isSendingFlurry = false;

        private void StartStepDurationFlurry(string pFlurry)
        {
            // Ends any open event first, so only one is open at a time, then records the step as
            // the current part and sends the entry events.
            if (isSendingFlurry)
            {
                EndStepDurationFlurry();
            }

            isSendingFlurry = true;
            curflurryEventName = pFlurry;
            GameFlurry.curPartScene = pFlurry;
            GameFlurry.Instance.flurryEventName = curflurryEventName;
            GameFlurry.Instance.StartEventDuration(curflurryEventName);
            GameFlurry.Instance.SceneEntryEvent(curflurryEventName);
            GameFlurry.Instance.SendSceneEntry(curflurryEventName);
        }

        private void EndStepDurationFlurry()
        {
            // Does nothing if no event is open; otherwise clears the shared names and ends the
            // duration under the stored name.
            if (!isSendingFlurry) { return; }
            isSendingFlurry = false;
            GameFlurry.curPartScene = string.Empty;
            GameFlurry.Instance.flurryEventName = string.Empty;
            GameFlurry.Instance.EndEventDuration(curflurryEventName);
        }
        #endregion

    }

}
