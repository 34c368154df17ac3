/*
 * Replays a recorded dance inside a popup by driving a 3D scene and capturing it with a camera
 * that renders into a RenderTexture. Start runs StartInitVideoData. That method loads the recorded
 * data (or creates random data), builds the UI and render texture, sets up the scene, role,
 * skateboard, camera and route animators, loads the animation clips, scales the popup in, and may
 * start playback automatically. During playback StartPlayDance uses the route animator's
 * normalized time as its clock to fire recorded effects and animation notes. StartTimeCount runs a
 * fixed 15-second progress bar in parallel and ends the clip when it fills. Close buttons, the
 * back button, votes and the end of a clip all lead to CloseVideo. CloseVideo stops both
 * coroutines and the music, releases animation controls, and destroys the popup after scaling it
 * out. videoStateModel carries the format, render texture, music control and signals shared with
 * other code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using TabTale;
using ZenmeNia;
using Game;

public class DanceVideoPopupManager : GameView,IBackButtonListener
{
    [Inject]
    public TallenorUIButtonClickSignal uiButtonClickSignal { get; set; }
    [Inject]
    public TallenorPopupClosedSignal popupCloseSignal { get; set; }
    [Inject]
    public GameVideoRecordModel videoStateModel { get; set; }
    [Inject]
    public TallenorRoleControl roleControl { get; set; }
    [Inject]
    public GameGlobalData globalData { get; set; }
    
    /// <summary>
    /// Its targetTexture switches between videoRenderTex, while a clip plays, and null, at the end
    /// of init and at the end of each clip.
    /// </summary>
    public Camera sceneCamera;
    public RawImage videoRawImage;
    public RenderTexture videoRenderTex;

    [HideInInspector]
    public bool autoPlay = true;

    public GameObject environment;
	
	private TallenorRoleEntity curRole;

    private Animator playerAnimtor;
    private Animator skateboardAnimtor;
    private Animator cameraAnimtor;
    private Animator routeAnimtor;
    private Transform camPos;
    private Transform camFocus;
    private Transform rotateTrans;

    private DancePlayEffectControl playEffectControl;

    public GameObject scaleParent;
    public GameObject grayBg;
    public GameObject playButton;
    public GameObject replayButton;
	
	public Image progressFillImage;
    public Image cacheFillImage;
    public Text fillTimeText;
	
    public Text playerNameText;


    /// <summary>
    /// Clip length in seconds; StartTimeCount's timer tween runs for it.
    /// </summary>
    const int curTimeCount = 15;
    public DanceRouteManager curRouteManager;

    private GameVideoData recordVideoData;
    private GameSceneVideoData sceneVideoData;

    private VideoFormatData curVideoFormatData;

	private bool handleTimeScale = false;


    private DanceVideoMusicControl musicControl;
    private DanceAnimAudioControl audioControl;

	private CommonRuntimeAnimControl playerAnimControl;
	private CommonRuntimeAnimControl skateboardAnimControl;

    /// <summary>
    /// Both coroutine handles are kept so that a replay, the timer ending or CloseVideo can stop
    /// the run still in progress before starting another.
    /// </summary>
    private Coroutine startPlayDanceCoro;
    private Coroutine timeCountCoro;

    public GameObject[] allVoteUIs;
    public GameObject handTipUI;

    /// <summary>
    /// The popup starts at zero scale. StartInitVideoData scales it in once the scene is ready.
    /// </summary>
    protected override void OnRegister()
    {
        base.OnRegister();
        uiButtonClickSignal.AddListener(OnUIButtonClick);
        videoStateModel.triggerVideoCloseSignal.AddListener(CloseVideo);
        SubscribeToBackButtonEvent();
        grayBg.gameObject.SetActive(false);
		scaleParent.transform.localScale = Vector3.zero;
	}

#region BACK BUTTON HANDLE
    #region BACK BUTTON HANLDER
    public void SubscribeToBackButtonEvent()
    {
        backService.AddListener(this);
    }
    
    public void UnSubscribeFromBackButtonEvent()
    {
        backService.RemoveListener(this);
    }
    #endregion
    
    #region IBackButtonListener implementation
    [Inject]
    public IBackButtonService backService { get; set; }
    
    /// <summary>
    /// Returning false leaves the press unhandled when the current format hides the popup UI. Until
    /// handleBackEvent is set at the end of the scale-in, a press is swallowed without closing.
    /// After that it closes the video.
    /// </summary>
    public bool HandleBackButtonPress ()
    {
        if (curVideoFormatData != null)
        {
            if (!curVideoFormatData.showUiPopup)
            {
                return false;
            }
        }

        if (!handleBackEvent)
        {
            return true;
        }
        CloseVideo();
        return true;
    }
    #endregion
#endregion

    protected override void OnUnRegister()
    {
        scaleParent = null;
        sceneCamera.targetTexture = null;
        sceneCamera = null;
        // The texture was created with new in InitPopupUI, so it is destroyed here explicitly. The
        // camera's target is cleared just before so the camera no longer points at it.
        Destroy(videoRenderTex);
        videoRenderTex = null;
        playButton = null;
        replayButton = null;
        progressFillImage = null;
        cacheFillImage = null;
        fillTimeText = null;
        playerNameText = null;
		uiButtonClickSignal.RemoveListener(OnUIButtonClick);
        videoStateModel.triggerVideoCloseSignal.RemoveListener(CloseVideo);
        UnSubscribeFromBackButtonEvent();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        base.OnUnRegister();
	}
	
	// Use this for initialization
	protected override void Start ()
    {
		base.Start();
        StartCoroutine(StartInitVideoData());
	}
	
    private void OnUIButtonClick(TallenorUINormalButton button)
    {
        switch (button.ButtonKey)
        {
            case "VideoPopupClose":
                CloseVideo();
                break;
            case "VideoPopupPlay":
            case "VideoPopupReplay":
                StartPlayVideo();
                break;
            case "DanceVote01":
                SetVoteUIsByNum(1);
                break;
            case "DanceVote02":
                SetVoteUIsByNum(2);
                break;
            case "DanceVote03":
                SetVoteUIsByNum(3);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Resets the votes and sets the time text to the full clip length (15 gives "00:15"). The
    /// render texture takes the RawImage's rect size, or the format's videoSize when the popup UI
    /// is hidden. It uses a 16-bit depth buffer, RGB565 and 2x anti-aliasing, and is shared through
    /// videoStateModel.
    /// </summary>
    private void InitPopupUI()
    {
        SetVoteUIsByNum(0);

        SetTimeText(curTimeCount);
        // The play button is hidden only when both auto-play flags are true, because
        // StartInitVideoData then starts playback by itself.
        playButton.SetActive(!(videoStateModel.autoPlayInVideoPopup && autoPlay));
        replayButton.SetActive(false);

        progressFillImage.fillAmount = 0;
        cacheFillImage.fillAmount = 0;

        RectTransform _rect = videoRawImage.GetComponent<RectTransform>();
        int width = (int)_rect.GetWidth();
        int height = (int)_rect.GetHeight();
        if (curVideoFormatData != null)
        {
            if (!curVideoFormatData.showUiPopup)
            {
                width = (int)curVideoFormatData.videoSize.x;
                height = (int)curVideoFormatData.videoSize.y;
            }
        }
        videoRenderTex = new RenderTexture(width, height, 16,RenderTextureFormat.RGB565);
        videoRenderTex.antiAliasing = 2;
        videoRawImage.texture = videoRenderTex;
        sceneCamera.targetTexture = videoRenderTex;
        videoStateModel.videoRenderTexture = videoRenderTex;

        string _name = recordVideoData.isMainRole ? globalData.curRoleInfos.name : recordVideoData.m_CurCharacterData.playerName;
        playerNameText.text = GameLocalization.Get("txt_vote_clip_by") + " " + _name;
    }

    void StartPlayVideo()
    {
        if (startPlayDanceCoro != null)
        {
            StopCoroutine(startPlayDanceCoro);
        }
        startPlayDanceCoro = StartCoroutine(StartPlayDance());
    }

    /// <summary>
    /// The setup is spread over several frames with WaitForEndOfFrame, and each step uses objects
    /// created in the steps before it. The gray background is shown only when no format was given.
    /// </summary>
    IEnumerator StartInitVideoData()
    {
        TallenorLoadingControl.ShowLoadingUI();
        curVideoFormatData = videoStateModel.curVideoFormat;
        if (curVideoFormatData != null)
        {
            grayBg.gameObject.SetActive(false);
        }
        else
        {
            grayBg.gameObject.SetActive(true);
        }
        videoStateModel.isPlayingVideo = true;

        scaleParent.transform.localScale = Vector3.zero;

        // An empty curVideoData means there is no recording, so a random video for the main role
        // is built. Otherwise the JSON is parsed into GameVideoData.
        if (string.IsNullOrEmpty(videoStateModel.curVideoData))
        {
            recordVideoData = globalData.CreateRandomVideoData(globalData.curRoleInfos.name);
            recordVideoData.isMainRole = true;
        }
        else
        {
            recordVideoData = LitJson.JsonMapper.ToObject<GameVideoData>(videoStateModel.curVideoData);
        }
        InitPopupUI();
        InitSceneAssets();

        // Without a music component, musicControl stays null. Every later use checks for null, so
        // formats that don't need music play silently.
        if (curVideoFormatData == null || curVideoFormatData.needMusic)
        {
            musicControl = gameObject.AddComponent<DanceVideoMusicControl>();
            videoStateModel.videoMusicControl = musicControl;
        }
		
        yield return new WaitForEndOfFrame();
		
        curRole = globalData.GetRoleByVideoData(recordVideoData);
        curRole.transform.SetParent(environment.transform);
        curRole.transform.transform.localPosition = Vector3.zero;
        curRole.Shadow.EnableFollowFreezeY(-100f);
        playerAnimtor = curRole.Animation.animator;

        yield return new WaitForEndOfFrame();
        playerAnimControl = CommonRuntimeAnimControl.InitOverrideAnim("Animator/dancePlayerAnim", playerAnimtor);
        playerAnimtor.runtimeAnimatorController = playerAnimControl.animController;
        
        if (curVideoFormatData == null || curVideoFormatData.needMusic)
        {
            audioControl = playerAnimtor.gameObject.AddComponent<DanceAnimAudioControl>();
        }

        yield return new WaitForEndOfFrame();
        CommonShadowControl shadowControl = environment.GetComponentInChildren<CommonShadowControl>(true);
        shadowControl.followTransParent = playerAnimtor.transform;
        shadowControl.InitFollowTrans();
        playEffectControl.shadowMat = shadowControl.GetComponentInChildren<Projector>().material;

        // sceneVideoData is set in InitSceneAssets, which must have run earlier in this coroutine.
        SkateboardControl pSkateboardControl = SkateboardControl.Create(sceneVideoData.boardData, environment.transform);
        skateboardAnimtor = pSkateboardControl.Animation.animator;

        skateboardAnimControl = CommonRuntimeAnimControl.InitOverrideAnim("Animator/danceSkateboardAnim", skateboardAnimtor);
        skateboardAnimtor.runtimeAnimatorController = skateboardAnimControl.animController;
        
        yield return new WaitForEndOfFrame();
        // Child 0 is used as the camera position and child 1 as its look-at target in
        // SetAnimTrans.
        cameraAnimtor = environment.transform.FindChild("CameraAnimator").GetComponentInChildren<Animator>();
        cameraAnimtor.runtimeAnimatorController = curRouteManager.curCamAnim;
        camPos = cameraAnimtor.transform.GetChild(0);
        camFocus = cameraAnimtor.transform.GetChild(1);

        routeAnimtor = environment.transform.FindChild("RouteAnimator").GetComponentInChildren<Animator>();
        routeAnimtor.runtimeAnimatorController = curRouteManager.curRouteAnim;
        rotateTrans = routeAnimtor.transform.GetChild(0);

        yield return new WaitForEndOfFrame();
        playerAnimControl.InitAnimControl(playerAnimControl.dancePlayAnimCtrl);
		skateboardAnimControl.InitAnimControl (skateboardAnimControl.dancePlayAnimCtrl);

        yield return new WaitForEndOfFrame();
        var pRecordSkills = sceneVideoData.m_CurPlayerSkillData;
        // Each recorded skill is assigned to the route slot with its own index. Every animation
        // name it lists is loaded into both controllers so the later Play calls can find it.
        for (int i = 0; i < pRecordSkills.Count; i++)
        {
            curRouteManager.SetSelectSkillToRoute(pRecordSkills[i], i);
            foreach (string pClip in pRecordSkills[i].m_TargetAnis)
            {
                playerAnimControl.SetAnimClip(pClip);
                skateboardAnimControl.SetAnimClip(pClip);
            }
        }

        // Dance animations beyond the route's note count are dropped. For example, 5 recorded
        // animations on a route with 4 notes fill only notes 0–3.
        for (int i = 0; i < sceneVideoData.danceAnimList.Count; i++)
        {
            if (i >= curRouteManager.danceEventNote.Count)
            {
                break;
            }
            curRouteManager.danceEventNote[i].animState = sceneVideoData.danceAnimList[i];
            playerAnimControl.SetAnimClip(sceneVideoData.danceAnimList[i]);
			skateboardAnimControl.SetAnimClip(sceneVideoData.danceAnimList[i]);
        }

        // This runs only after every clip needed by the skills and notes has been set on both
        // controllers.
        playerAnimControl.CleanNoUseAnimClip();
        skateboardAnimControl.CleanNoUseAnimClip();

        yield return new WaitForEndOfFrame();

        // Poses everything at the route start so the popup shows the first frame before playback.
        routeAnimtor.Play("start", 0, 0f);
        cameraAnimtor.Play("start", 0, 0f);
        playerAnimtor.Play("arena_run_idle", 0, 0f);
		skateboardAnimtor.Play ("arena_run_idle",0,0);

        yield return new WaitForEndOfFrame();
        SetAnimTrans();

        yield return new WaitForEndOfFrame();
        // The camera stops drawing into the texture until StartPlayDance sets it again.
        sceneCamera.targetTexture = null;
        Vector3 _scaleSize = Vector3.one;
        float _tweenTime = 0.4f;
        // A format that hides the popup UI keeps the scale at zero and uses a short 0.1-second
        // tween.
        if (curVideoFormatData != null)
        {
            if (!curVideoFormatData.showUiPopup)
            {
                _scaleSize = Vector3.zero;
                _tweenTime = 0.1f;
            }
        }
        TallenorLoadingControl.HideLoadingUI();
        videoStateModel.videoReadySignal.Dispatch();
        LeanTween.scale(scaleParent, _scaleSize, _tweenTime).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(_tweenTime);

        // The back button can close the popup only once the scale-in has finished.
        handleBackEvent = true;

        if (!videoStateModel.autoPlayInVideoPopup || !autoPlay)
        {
            yield break;
        }
        StartPlayVideo();
    }
	
    /// <summary>
    /// The dance scene and its stages are instantiated under environment before DanceRouteManager
    /// is searched for there, so the route manager comes from this scene. The effect control prefab
    /// is loaded from Resources and parented under environment too.
    /// </summary>
    void InitSceneAssets()
    {
        sceneVideoData = recordVideoData.m_CurSceneData;
        
        TallenorLoad.Instantiate("dance_scene_base", environment.transform, TallenorLoad.TransStayOption.Non);
        
        for (int i = 0; i < sceneVideoData.m_CurDanceStageData.Length; i++)
        {
            globalData.InitSceneStage(i, sceneVideoData.m_CurDanceStageData[i], environment.transform);
        }
        
        curRouteManager = environment.GetComponentInChildren<DanceRouteManager>();

        GameObject effectControl = Resources.Load<GameObject>("DancePlayEffectControl");
        effectControl = GameObject.Instantiate(effectControl);
        effectControl.transform.SetParent(environment.transform);

        playEffectControl = effectControl.GetComponentInChildren<DancePlayEffectControl>();
    }
	
    /// <summary>
    /// The coroutines are stopped first so they can't use animators or UI that are released below.
    /// The model's format, texture and music control are then cleared, the music is stopped, and
    /// the animation controls are destroyed. The popup object is destroyed and the close signal
    /// sent only when the 0.4-second scale-out completes.
    /// </summary>
    void CloseVideo()
    {
        if (timeCountCoro != null)
        {
            StopCoroutine(timeCountCoro);
        }
        if (startPlayDanceCoro != null)
        {
            StopCoroutine(startPlayDanceCoro);
        }

        videoStateModel.curVideoFormat = null;
        videoStateModel.videoRenderTexture = null;


        handleBackEvent = false;

		handleTimeScale = false;
        if (musicControl != null)
        {
            musicControl.StopSceneMusic();
        }

        videoStateModel.isPlayingVideo = false;

        if (playerAnimControl != null)
        {
            Destroy(playerAnimControl.gameObject);
        }
		if (skateboardAnimControl != null) {
			Destroy(skateboardAnimControl.gameObject);
		}
        if (audioControl != null)
        {
            Destroy(audioControl);
        }
        videoStateModel.videoMusicControl = null;

        // Cancelling tweens on gameObject ends the LeanTween.value timer started in
        // StartTimeCount. This happens before the scale-out tween is created, so the cancel cannot
        // affect it.
        LeanTween.cancel(gameObject);
        Time.timeScale = 1;
		// Disabling the raycaster blocks clicks during the scale-out, so the buttons can't call
		// CloseVideo a second time.
		GraphicRaycaster graphR = GetComponentInChildren<GraphicRaycaster>();
		if(graphR!=null)
		    graphR.enabled = false;
		LeanTween.scale(scaleParent, Vector3.zero, 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
            Destroy(gameObject);
            popupCloseSignal.Dispatch("DanceVideoPopup");
        });
    }

    /// <summary>
    /// Every play, including replays and loops, restarts the music, points the camera back at the
    /// texture, restarts the timer, and starts the route and camera from 0. Each frame the actors
    /// are repositioned first, then effects and animation notes are checked against the route's
    /// normalized time.
    /// </summary>
    IEnumerator StartPlayDance()
    {
        if (musicControl != null)
        {
            musicControl.SetMusicInfo(sceneVideoData.bgMusicId, sceneVideoData.m_havePickedSong, sceneVideoData.m_PickedSongInfo);
        }
        playButton.SetActive(false);
        replayButton.SetActive(false);
        sceneCamera.targetTexture = videoRenderTex;
        yield return new WaitForEndOfFrame();
        if (timeCountCoro != null)
        {
            StopCoroutine(timeCountCoro);
        }
        timeCountCoro = StartCoroutine(StartTimeCount());
        
        routeAnimtor.Play("start", 0, 0f);
        cameraAnimtor.Play("start", 0, 0f);
        playerAnimtor.Play("arena_run", 0, 0f);
		skateboardAnimtor.Play ("arena_run",0,0);

        yield return new WaitForEndOfFrame();
        handTipUI.SetActive(true);

        int pAnimIndex = 0;
        List<RouteEventNote> pAnimNoteList = curRouteManager.animEventNote;
        int pAnimStatus = 0;

        int pTimeIndex = 0;
        List<RouteEventNote> pTimeNoteList = curRouteManager.timeEventNote;


        int pEffectIndex = 0;
        List<GameSceneEffectData> pRecordEffects = sceneVideoData.danceEffectList;

        handleTimeScale = true;

        // The loop ends when the route state reaches normalized time 1. StartTimeCount may stop
        // this coroutine earlier when its 15-second bar fills.
        while (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            SetAnimTrans();
            yield return new WaitForEndOfFrame();

            // At most one effect fires per frame. Two effects at m_Time 0.30 and 0.31 that are
            // both passed in the same frame fire on two consecutive frames.
            if (pEffectIndex < sceneVideoData.danceEffectList.Count)
            {
                if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pRecordEffects[pEffectIndex].m_Time)
                {
                    PlayRecordEffect(pRecordEffects[pEffectIndex]);
                    pEffectIndex++;
                }
            }

            if (pTimeIndex < pTimeNoteList.Count)
            {
                if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pTimeNoteList[pTimeIndex].startPercent)
                {
                    pTimeIndex++;
                }
            }

            // Works as a two-state machine. State 0 waits for startPercent and plays the note's
            // animState. State 1 waits for endPercent, goes back to arena_run and moves to the
            // next note. For a note from 0.20 to 0.35, the move starts past 0.20 and running
            // resumes past 0.35.
            if (pAnimIndex < pAnimNoteList.Count)
            {
                switch (pAnimStatus)
                {
                    case 0:
                        if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].startPercent)
                        {
                            playerAnimtor.Play(pAnimNoteList[pAnimIndex].animState, 0, 0f);
							skateboardAnimtor.Play(pAnimNoteList[pAnimIndex].animState,0,0f);
                            pAnimStatus = 1;
                        }
                        break;
                    case 1:
                        if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].endPercent)
                        {
                            playerAnimtor.Play("arena_run", 0, 0f);   
							skateboardAnimtor.Play("arena_run", 0,0f);
							pAnimIndex++;
                            pAnimStatus = 0;
                        }
                        break;
                }
                
            }

        }

        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// The tween runs from 0 to 15 over 15 seconds and ignores time scale. The fill is f/15, and
    /// the text shows 15 − floor(f), so f = 3.7 shows "00:12". When the fill reaches 1, the dance
    /// is stopped and the scene is posed just past the route start. The music then stops and the
    /// end signal is sent. After that the clip loops, the popup closes, or the replay button
    /// appears.
    /// </summary>
    IEnumerator StartTimeCount()
    {
        int _videoTime = curTimeCount;

        progressFillImage.fillAmount = 0;
        cacheFillImage.fillAmount = 0;
        SetTimeText(_videoTime);
        LeanTween.value(gameObject, 0f, curTimeCount, curTimeCount).setIgnoreTimeScale(true).setOnUpdate(delegate(float f){
            progressFillImage.fillAmount = f / curTimeCount;
            _videoTime = curTimeCount - Mathf.FloorToInt(f);
            SetTimeText(_videoTime);
        });

        while (progressFillImage.fillAmount < 1.0f)
        {
            yield return new WaitForEndOfFrame();
        }
        // Time.timeScale is set back to 1 before the end pose, whatever playback changed it to.
        Time.timeScale = 1;

        if (startPlayDanceCoro != null)
        {
            StopCoroutine(startPlayDanceCoro);
        }

        routeAnimtor.Play("start", 0, 0.1f);
        cameraAnimtor.Play("start", 0, 0.1f);
        playerAnimtor.Play("arena_run_idle", 0, 0f);
        skateboardAnimtor.Play("arena_run_idle", 0, 0f);
		
		if(musicControl != null)
			musicControl.StopSceneMusic();

        yield return new WaitForEndOfFrame();
        SetAnimTrans();
        yield return new WaitForEndOfFrame();
        sceneCamera.targetTexture = null;
        videoStateModel.videoEndSignal.Dispatch();

        if (curVideoFormatData != null)
        {
            if (curVideoFormatData.isLoop)
            {
                StartPlayVideo();
                yield break;
            }
        }

        // This covers a vote made while the clip was playing. A vote made after the replay button
        // appears is closed by SetVoteUIsByNum.
        if (voteFinished)
        {
            CloseVideo();
            yield break;
        }

        replayButton.SetActive(true);
    }

    /// <summary>
    /// Seconds are shown as mm:ss, so 75 becomes "01:15". The second bar is set to the progress
    /// plus a random 0.05–0.2, never moves backwards, and is clamped to 1, so it stays ahead of the
    /// progress bar.
    /// </summary>
    void SetTimeText(int pTime)
    {
        TimeSpan pTimeSpan = TimeSpan.FromSeconds(pTime);
        fillTimeText.text = string.Format("{0:D2}:{1:D2}", pTimeSpan.Minutes, pTimeSpan.Seconds);
        float _cacheFillAmount = progressFillImage.fillAmount + UnityEngine.Random.Range(0.05f, 0.2f);
        _cacheFillAmount = _cacheFillAmount > cacheFillImage.fillAmount ? _cacheFillAmount : cacheFillImage.fillAmount;
        cacheFillImage.fillAmount = Mathf.Clamp(_cacheFillAmount, 0, 1);
    }
	
    /// <summary>
    /// The parents of the player and skateboard are moved, not the animated transforms, so they
    /// follow the route animator's position and rotateTrans's forward. The camera sits at camPos
    /// and looks at camFocus.
    /// </summary>
    void SetAnimTrans()
    {
        playerAnimtor.transform.parent.position = routeAnimtor.transform.position;
        playerAnimtor.transform.parent.forward = rotateTrans.forward;

        skateboardAnimtor.transform.parent.position = routeAnimtor.transform.position;
        skateboardAnimtor.transform.parent.forward = rotateTrans.forward;

        sceneCamera.transform.position = camPos.position;
        sceneCamera.transform.LookAt(camFocus);
    }

    void PlayRecordEffect(GameSceneEffectData pEffectData)
    {
        switch (pEffectData.m_EffectCategory)
        {
            case DanceEffectCategory.DanceEffect_TrailHand:
                playEffectControl.PlayHandEffectByIndex(pEffectData.m_Index, playerAnimtor.transform);
				break;
            case DanceEffectCategory.DanceEffect_TrailSkateboard:
                playEffectControl.PlaySkateboardEffectByIndex(pEffectData.m_Index, skateboardAnimtor.transform);
				break;
            case DanceEffectCategory.DanceEffect_Interactive:
                // Cheer effects are skipped for formats that don't need music, the same condition
                // that leaves out the music and audio components.
                if (curVideoFormatData == null || curVideoFormatData.needMusic)
                {
                    playEffectControl.PlayCheerEffectByIndex(pEffectData.m_Index);
                }
                break;
            case DanceEffectCategory.DanceEffect_Light:
                playEffectControl.SetShadowTextureByIndex(pEffectData.m_Index);
                break;
        }
    }

	/// <summary>
	/// Turns on the first pNum vote objects, so 2 enables indices 0 and 1, and 0 turns them all
	/// off. Any vote marks voteFinished. If the clip has already ended, shown by the replay button
	/// being active, the popup closes at once.
	/// </summary>
	void SetVoteUIsByNum(int pNum){
		for (int i = 0; i < allVoteUIs.Length; ++i)
		{
			allVoteUIs[i].SetActive(i < pNum);
        }
        handTipUI.SetActive(false);
        if (pNum > 0)
        {
            voteFinished = true;
            if (replayButton.activeSelf)
            {
                CloseVideo();
            }
        }
	}

    /// <summary>
    /// Read when a clip ends, so a vote cast during playback closes the popup instead of offering a
    /// replay.
    /// </summary>
    bool voteFinished = false;
    bool handleBackEvent = false;
    static Dictionary<string, int> nameIndexMap;
}
