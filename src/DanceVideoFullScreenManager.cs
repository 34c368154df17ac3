/*
 * Replays a recorded dance-skate video in a full-screen view by reading the JSON held in the video
 * model, building the stage, character, skateboard, camera and route, and then running an intro, a
 * countdown and the playback. Start launches StartInitVideoData, which runs StartCountDown inline
 * and then starts StartPlayDance, and StartPlayDance calls CloseVideo when it ends. Playback is
 * driven by the route animator's normalized time: each frame the character and camera are snapped
 * to transforms under the route and camera animators, and note lists from DanceRouteManager are
 * used in order as that time passes their start percents. Pause and the slow-motion effect share
 * the canChangeTimeScale flag.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using LitJson;
using Game;
using ZenmeNia;
using TabTale;

public class DanceVideoFullScreenManager : GameView, IBackButtonListener
{
	/// <summary>
	/// Used both to start the Flurry duration event in OnRegister and to end it in OnUnRegister, so
	/// the two calls pair up under one name.
	/// </summary>
	const string flurryEventName = "Video Watch";

	[Inject]
	public TallenorUIButtonClickSignal uiButtonClickSignal { get; set; }

	[Inject]
	public TallenorUIButtonTriggerClickSignal uiButtonTriggerClickSignal { get; set; }

	[Inject]
	public TallenorPopupClosedSignal popupCloseSignal { get; set; }

	[Inject]
	public GameVideoRecordModel videoStateModel { get; set; }

	[Inject]
	public TallenorRoleControl roleControl { get; set; }

	[Inject]
	public IBackButtonService backService { get; set; }

	[Inject]
	public GameGlobalData globalData { get; set; }

	/// <summary>
	/// Camera controller swapped in for the intro shots and the long ending; the route's own
	/// curCamAnim is put back for the playback itself.
	/// </summary>
	public RuntimeAnimatorController entryCamAnim;

	public Camera sceneCamera;
	public GameObject environment;

	TallenorRoleEntity curRole;
	/// <summary>
	/// The four animators are assigned in StartInitVideoData; SetPlayerTrans and SetCameraTrans
	/// read them every frame, so neither may run before they are set.
	/// </summary>
	Animator playerAnimtor;
	Animator skateboardAnimtor;
	Animator cameraAnimtor;
	Animator routeAnimtor;

	/// <summary>
	/// camPos and camFocus are the first and second children of the camera animator; SetCameraTrans
	/// places the scene camera at camPos looking at camFocus.
	/// </summary>
	Transform camPos;
	Transform camFocus;
	/// <summary>
	/// First child of the route animator; its forward gives the facing of the character and board.
	/// </summary>
	Transform rotateTrans;

	public Image pauseButton;
	public Sprite pauseSprite;
	public Sprite playSprite;
	public GameObject loadingUi;

	public Image countDownImage;
	public Sprite[] countDownSprites;

	/// <summary>
	/// Replaced in InitSceneAssets by the DanceRouteManager found under environment.
	/// </summary>
	public DanceRouteManager curRouteManager;

	DancePlayEffectControl playEffectControl;
	GameVideoData recordVideoData;
	GameSceneVideoData sceneVideoData;
	DanceVideoMusicControl musicControl;
	DanceAnimAudioControl audioControl;

	CommonRuntimeAnimControl playerAnimControl;
	CommonRuntimeAnimControl skateboardAnimControl;

	int bgMusicIndex;
	/// <summary>
	/// Cleared during the camera sweep in SetTimeScaleEffect so SetCameraTrans does not overwrite
	/// the tween-driven camera, and set again when the sweep ends.
	/// </summary>
	bool needSetCamerTrans = true;

	/// <summary>
	/// Kept so an earlier playback coroutine is stopped before a new one starts.
	/// </summary>
	Coroutine startPlayDanceCoro;

	/// <summary>
	/// False while paused, so the slow-motion tween callbacks stop pushing AnimSpeed values.
	/// </summary>
	bool canChangeTimeScale = true;
	/// <summary>
	/// Time.timeScale saved when pausing and restored when resuming.
	/// </summary>
	float oldTimeScale = 1f;
	bool isPause;

	/// <summary>
	/// False until the loading UI is hidden and again after CloseVideo; while false a back press is
	/// swallowed with no action.
	/// </summary>
	bool handleBackEvent;

	protected override void OnRegister()
	{
		// Registers the click listener and back-button listener and starts the Flurry duration;
		// OnUnRegister undoes each of these.
		base.OnRegister();

		uiButtonClickSignal.AddListener (OnUIButtonClick);

		SubscribeToBackButtonEvent ();

		GameFlurry.Instance.flurryEventName = flurryEventName;
		GameFlurry.Instance.StartEventDuration (flurryEventName);
		GameFlurry.Instance.SceneEntryEvent (flurryEventName);
		GameFlurry.Instance.SendSceneEntry (flurryEventName);
	}

	protected override void OnUnRegister()
	{
		// The shared event name is cleared before the duration is ended with the local constant.
		GameFlurry.Instance.flurryEventName = string.Empty;
		GameFlurry.Instance.EndEventDuration (flurryEventName);

		// Serialized references and sprite slots are dropped before Resources.UnloadUnusedAssets
		// and the forced collection below.
		sceneCamera = null;
		environment = null;
		pauseButton = null;
		pauseSprite = null;
		playSprite = null;
		loadingUi = null;
		entryCamAnim = null;

		// countDownImage and countDownSprites must still be non-null here, since both are
		// dereferenced before being cleared.
		countDownImage.sprite = null;
		countDownImage = null;
		for(int i=0; i < countDownSprites.Length; i++)
		{
			countDownSprites [i] = null;
		}

		uiButtonClickSignal.RemoveListener (OnUIButtonClick);

		UnSubscribeFromBackButtonEvent ();

		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		base.OnUnRegister();
	}

	protected override void Start()
	{
		base.Start();

		// Starts the whole load, intro, countdown and playback chain.
		StartCoroutine(StartInitVideoData());
	}

	void OnUIButtonClick(TallenorUINormalButton button)
	{
		switch (button.ButtonKey)
		{
		case "VideoPopupClose":
			CloseVideo ();
			break;

		case "VideoPopupPause":
			// isPause is flipped first because PauseGame reads this field, not its argument; the
			// button shows the play icon while paused.
			isPause = !isPause;
			pauseButton.sprite = isPause ? playSprite : pauseSprite ;
			pauseButton.SetNativeSize();

			PauseGame (isPause);
			musicControl.PauseSceneMusic (isPause);
			audioControl.PauseAudio (isPause);
			break;
		}
	}

	IEnumerator StartInitVideoData()
	{
		// Each WaitForEndOfFrame spreads the loading over frames while loadingUi is shown. Order
		// matters: InitSceneAssets sets sceneVideoData, curRouteManager and playEffectControl,
		// which every later step uses.
		loadingUi.SetActive (true);
		videoStateModel.isPlayingVideo = true;

		// curVideoData must be JSON matching GameVideoData.
		recordVideoData = JsonMapper.ToObject<GameVideoData> (videoStateModel.curVideoData);

		yield return new WaitForEndOfFrame ();

		InitSceneAssets ();

		TallenorAudio.StopAll ();

		musicControl = gameObject.AddComponent<DanceVideoMusicControl> ();
		videoStateModel.videoMusicControl = musicControl;

		yield return new WaitForEndOfFrame ();

		//Character
		curRole = globalData.GetRoleByVideoData(recordVideoData);
		curRole.transform.SetParent (environment.transform);
		curRole.transform.localPosition = Vector3.zero;

		curRole.Shadow.EnableFollowFreezeY (-100f);
		playerAnimtor = curRole.Animation.animator;

		yield return new WaitForEndOfFrame ();

		//Animation
		playerAnimControl = CommonRuntimeAnimControl.InitOverrideAnim ("Animator/dancePlayerAnim", playerAnimtor);
		playerAnimtor.runtimeAnimatorController = playerAnimControl.animController;

		audioControl = playerAnimtor.gameObject.AddComponent<DanceAnimAudioControl> ();

		yield return new WaitForEndOfFrame ();

		//Effect
		CommonShadowControl shadowControl = environment.GetComponentInChildren<CommonShadowControl> (true);
		shadowControl.followTransParent = playerAnimtor.transform;
		shadowControl.InitFollowTrans ();

		playEffectControl.shadowMat = shadowControl.GetComponentInChildren<Projector> ().material;

		//Skateboard
		SkateboardControl pSkateboardControl = SkateboardControl.Create (sceneVideoData.boardData, environment.transform);
		skateboardAnimtor = pSkateboardControl.Animation.animator;

		skateboardAnimControl = CommonRuntimeAnimControl.InitOverrideAnim ("Animator/danceSkateboardAnim", skateboardAnimtor);
		skateboardAnimtor.runtimeAnimatorController = skateboardAnimControl.animController;

		yield return new WaitForEndOfFrame ();

		//camera and route
		cameraAnimtor = environment.transform.FindChild ("CameraAnimator").GetComponentInChildren<Animator> ();
		cameraAnimtor.runtimeAnimatorController = curRouteManager.curCamAnim;

		camPos = cameraAnimtor.transform.GetChild (0);
		camFocus = cameraAnimtor.transform.GetChild (1);

		routeAnimtor = environment.transform.FindChild ("RouteAnimator").GetComponentInChildren<Animator> ();
		routeAnimtor.runtimeAnimatorController = curRouteManager.curRouteAnim;

		rotateTrans = routeAnimtor.transform.GetChild (0);

		yield return new WaitForEndOfFrame ();

		//Dance Skill and Anim
		playerAnimControl.InitAnimControl (playerAnimControl.dancePlayAnimCtrl);
		skateboardAnimControl.InitAnimControl (skateboardAnimControl.dancePlayAnimCtrl);

		yield return new WaitForEndOfFrame ();

		List<GameSkillsData> pRecordSkills = sceneVideoData.m_CurPlayerSkillData;

		//投掷技能
		for (int i = 0; i < pRecordSkills.Count; i++)
		{
			// Each recorded skill is placed in the route slot matching its list index.
			curRouteManager.SetSelectSkillToRoute (pRecordSkills [i], i);

			// Every target animation of each skill is registered as a clip. The clips not
			// registered are removed by CleanNoUseAnimClip below.
			foreach (string pClip in pRecordSkills [i].m_TargetAnis) {
				playerAnimControl.SetAnimClip (pClip);
				skateboardAnimControl.SetAnimClip (pClip);
			}
		}

		//舞步
		for (int i = 0; i < sceneVideoData.danceAnimList.Count; i++)
		{
			if(i >= curRouteManager.danceEventNote.Count)
			{
				break;
			}

			curRouteManager.danceEventNote [i].animState = sceneVideoData.danceAnimList [i];

			playerAnimControl.SetAnimClip (sceneVideoData.danceAnimList [i]);
			skateboardAnimControl.SetAnimClip (sceneVideoData.danceAnimList [i]);
		}

		// Runs only after both loops, so every skill and dance-move clip has been registered
		// before unused ones are removed.
		playerAnimControl.CleanNoUseAnimClip ();
		skateboardAnimControl.CleanNoUseAnimClip ();

		yield return new WaitForEndOfFrame ();

		// Route and camera are rewound to their start poses, with the character idling, before the
		// intro camera takes over.
		routeAnimtor.Play ("start", 0, 0);
		cameraAnimtor.Play ("start", 0, 0);
		playerAnimtor.Play ("arena_run_idle", 0, 0);
		skateboardAnimtor.Play ("arena_run_idle", 0, 0);

		TallenorAudio.PlayOnTarget (gameObject, TallenorAudioID.Dance_CheerLoop, false);

		// The intro controller's Blend parameter is set to the route index before show_01 plays.
		cameraAnimtor.runtimeAnimatorController = entryCamAnim;
		cameraAnimtor.SetFloat ("Blend",curRouteManager.curRouteIndex);
		cameraAnimtor.Play ("show_01", 0, 0);

		yield return new WaitForEndOfFrame ();

		// One snap before hiding the loading UI so the first visible frame has the character and
		// camera in place.
		SetPlayerTrans ();
		SetCameraTrans ();

		loadingUi.SetActive (false);
		handleBackEvent = true;

		yield return new WaitForEndOfFrame ();

		// Follows the camera each frame until the intro controller reaches a state named idle; the
		// loop has no other exit.
		while(!cameraAnimtor.GetCurrentAnimatorStateInfo(0).IsName("idle")){
			SetCameraTrans ();
			yield return new WaitForEndOfFrame ();
		}

		// After the first shot, the character cheers while the Blend Tree shot plays, and the loop
		// below again waits for idle.
		playerAnimtor.Play ("arena_cheer", 0, 0);

		cameraAnimtor.Play ("Blend Tree", 0, 0);

		yield return new WaitForEndOfFrame ();

		while(!cameraAnimtor.GetCurrentAnimatorStateInfo(0).IsName("idle")){
			SetCameraTrans ();
			yield return new WaitForEndOfFrame ();
		}

		// The countdown runs inside this coroutine, so playback starts only after it finishes.
		yield return StartCoroutine(StartCountDown());

		// The route's camera controller is restored, and route and camera are rewound to start
		// before the playback coroutine begins.
		cameraAnimtor.runtimeAnimatorController = curRouteManager.curCamAnim;

		routeAnimtor.Play ("start", 0, 0);
		cameraAnimtor.Play ("start", 0, 0);

		yield return new WaitForEndOfFrame ();

		SetPlayerTrans ();
		SetCameraTrans ();

		if(startPlayDanceCoro != null)
		{
			StopCoroutine (startPlayDanceCoro);
		}
		startPlayDanceCoro = StartCoroutine(StartPlayDance());
	}

	IEnumerator StartCountDown()
	{
		// Each of the four tween steps lasts 0.4 s, so the countdown takes 1.6 s of scaled time.
		// It shows sprite 1 and then sprite 0, each grown to double size and shrunk back, so the
		// array needs at least two entries.
		float time = 0.4f;

		countDownImage.transform.parent.gameObject.SetActive (true);
		countDownImage.transform.localScale = Vector3.one;

		countDownImage.sprite = countDownSprites [1];
		countDownImage.SetNativeSize ();
		LeanTween.scale (countDownImage.GetComponent<RectTransform>(), Vector3.one * 2f,time);

		TallenorAudio.PlaySound (TallenorAudioID.Gym_Count,false);
		yield return new WaitForSeconds (time);

		LeanTween.scale (countDownImage.GetComponent<RectTransform>(), Vector3.one * 1f,time);
		yield return new WaitForSeconds (time);

		countDownImage.sprite = countDownSprites [0];
		countDownImage.SetNativeSize ();
		LeanTween.scale (countDownImage.GetComponent<RectTransform>(), Vector3.one * 2f,time);

		TallenorAudio.PlaySound (TallenorAudioID.Gym_Count,false);
		yield return new WaitForSeconds (time);

		LeanTween.scale (countDownImage.GetComponent<RectTransform>(), Vector3.one * 1f,time);
		yield return new WaitForSeconds (time);

		countDownImage.transform.parent.gameObject.SetActive (false);
	}

	/// <summary>
	/// Instantiates the base scene and then one stage piece per entry of m_CurDanceStageData,
	/// passing the entry's index. The route manager is looked up only after all pieces exist. The
	/// effect prefab is loaded from Resources and placed at the environment origin.
	/// </summary>
	void InitSceneAssets()
	{
		sceneVideoData = recordVideoData.m_CurSceneData;

		TallenorLoad.Instantiate ("dance_scene_base", environment.transform, TallenorLoad.TransStayOption.Non);

		for (int i = 0; i < sceneVideoData.m_CurDanceStageData.Length; i++)
		{
			globalData.InitSceneStage (i, sceneVideoData.m_CurDanceStageData [i], environment.transform);
		}

		curRouteManager = environment.GetComponentInChildren<DanceRouteManager> ();

		GameObject pEffectControl = Resources.Load<GameObject> ("DancePlayEffectControl");
		pEffectControl = GameObject.Instantiate (pEffectControl);

		pEffectControl.transform.SetParent (environment.transform);
		pEffectControl.transform.localPosition = Vector3.zero;

		playEffectControl = pEffectControl.GetComponentInChildren<DancePlayEffectControl> ();
	}

	/// <summary>
	/// Maps category 0 to 3 onto the BG, Floor, Audio and Route item lists and instantiates the
	/// chosen item's prefab path; category 3 also finds the route manager again, category 4 only
	/// stores a music index, and other values do nothing.
	/// </summary>
	void InitSceneStage(int categoryIndex ,int itemIndex)
	{
		switch (categoryIndex)
		{
			case 0:		TallenorLoad.Instantiate (globalData.GetItemList(DanceStageCategory.DanceStage_BG)[itemIndex].m_TargetObjPath
				, environment.transform, TallenorLoad.TransStayOption.Non);			
				break;

			case 1:		TallenorLoad.Instantiate (globalData.GetItemList(DanceStageCategory.DanceStage_Floor)[itemIndex].m_TargetObjPath
				, environment.transform, TallenorLoad.TransStayOption.Non);			
				break;

			case 2:		TallenorLoad.Instantiate (globalData.GetItemList(DanceStageCategory.DanceStage_Audio)[itemIndex].m_TargetObjPath
				, environment.transform, TallenorLoad.TransStayOption.Non);				
				break;

			case 3:		TallenorLoad.Instantiate (globalData.GetItemList(DanceStageCategory.DanceStage_Route)[itemIndex].m_TargetObjPath
				, environment.transform, TallenorLoad.TransStayOption.Non);

				curRouteManager = environment.GetComponentInChildren<DanceRouteManager> ();
				break;

			case 4:		bgMusicIndex = itemIndex;
					break;

		}
	}

	/// <summary>
	/// Clears the flags, unpauses and stops the music, destroys the audio component and both
	/// animation-control objects, cancels tweens owned by this object, then destroys the view and
	/// reports the popup closed. musicControl is used without a check, so this expects loading to
	/// have got past its creation.
	/// </summary>
	void CloseVideo()
	{
		videoStateModel.isPlayingVideo = false;

		handleBackEvent = false;

		PauseGame (false);
		musicControl.PauseSceneMusic (false);
		musicControl.StopSceneMusic ();

		if (audioControl != null)
		{
			Destroy (audioControl);
		}

		videoStateModel.videoMusicControl = null;

		if (playerAnimControl != null)
		{
			Destroy (playerAnimControl.gameObject);
		}

		if(skateboardAnimControl != null)
		{
			Destroy (skateboardAnimControl.gameObject);
		}

		LeanTween.cancel (gameObject);
		// Time scale is forced back to 1 whatever PauseGame restored.
		Time.timeScale = 1;

		// Disabling the raycaster stops further clicks in the frame before Destroy takes effect.
		GraphicRaycaster graphicRaycaster = GetComponentInChildren<GraphicRaycaster>();
		if (graphicRaycaster != null) 
		{
			graphicRaycaster.enabled = false;
		}

		Destroy (gameObject);
		popupCloseSignal.Dispatch ("DanceVideoFullScreenPopup");
	}

	IEnumerator StartPlayDance()
	{
		// Four cursors below (effects, dance notes, time notes, skill notes) advance through their
		// lists in order as the route's normalized time passes each threshold, so each list is
		// expected to be sorted by time. Each cursor moves at most once per frame: two effects at
		// m_Time 0.1 fire on consecutive frames.
		musicControl.SetMusicInfo (sceneVideoData.bgMusicId,sceneVideoData.m_havePickedSong,sceneVideoData.m_PickedSongInfo);
		yield return new WaitForEndOfFrame ();

		routeAnimtor.Play ("start", 0, 0);
		cameraAnimtor.Play ("start", 0, 0);
		playerAnimtor.Play ("arena_run", 0, 0);
		skateboardAnimtor.Play ("arena_run", 0, 0);
		yield return new WaitForEndOfFrame ();

		int pAnimIndex = 0;
		List<RouteEventNote> pAnimNoteList = curRouteManager.animEventNote;
		int pAnimStatus = 0;

		int pTimeIndex = 0;
		List<RouteEventNote> pTimeNoteList = curRouteManager.timeEventNote;

		int pEffectIndex = 0;
		List<GameSceneEffectData> pRecordEffects = sceneVideoData.danceEffectList;

		int pDanceIndex = 0;
		List<RouteEventNote> pDanceNoteList = curRouteManager.danceEventNote;
		int pDanceStatus = 0;

		// Decides the ending. Example: 4 recorded skills with totalMoveNum 5 gives false, so the
		// loop below breaks once route time passes preEndNote.startPercent and the short ending
		// plays.
		bool pLongDanceTime = sceneVideoData.m_CurPlayerSkillData.Count >= curRouteManager.totalMoveNum;

		float pBanisterEffectTime = 0f;
		bool pNeedBanisterEffect = false;
		RouteEventNote pSceneEffectEvent = null;

		while(routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
		{
			SetPlayerTrans();
			SetCameraTrans ();

			yield return new WaitForEndOfFrame ();

			if (!pLongDanceTime && routeAnimtor.GetCurrentAnimatorStateInfo (0).normalizedTime > curRouteManager.preEndNote.startPercent) {
				break;
			}

			if (pEffectIndex < sceneVideoData.danceEffectList.Count)
			{
				if (routeAnimtor.GetCurrentAnimatorStateInfo (0).normalizedTime > pRecordEffects [pEffectIndex].m_Time) {
					PlayRecordEffect (pRecordEffects [pEffectIndex]);
					pEffectIndex++;
				}
			}

			//舞步
			if (pDanceIndex < pDanceNoteList.Count) 
			{
				// State 0 waits for the note's start percent on the route; state 1 waits for the
				// player's own clip to finish (normalized time 1 on the player animator) before
				// returning to arena_run0 and taking the next note.
				switch (pDanceStatus)
				{
				case 0:
					if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pDanceNoteList[pDanceIndex].startPercent) {
						playerAnimtor.Play (pDanceNoteList [pDanceIndex].animState, 0, 0);
						skateboardAnimtor.Play (pDanceNoteList [pDanceIndex].animState, 0, 0);
						pDanceStatus = 1;
					}

					break;
				case 1:
					if (playerAnimtor.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1f) {
						playerAnimtor.Play ("arena_run0", 0, 0);
						skateboardAnimtor.Play ("arena_run0", 0, 0);

						pDanceIndex++;
						pDanceStatus = 0;
					}

					break;

				}
			}

			//时间
			if (pTimeIndex < pTimeNoteList.Count) 
			{
				if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pTimeNoteList[pTimeIndex].startPercent) {
					StartCoroutine (SetTimeScaleEffect (pTimeNoteList [pTimeIndex]));
					pTimeIndex++;
				}
			}

			//技能
			if (pAnimIndex < pAnimNoteList.Count) 
			{
				// State 0 starts the skill clip when the route reaches startPercent; state 1 waits
				// for endPercent. A banister state ending in "0" defers its effects: with
				// startPercent 0.40 and delayBanisterTime 0.05 they fire once route time passes
				// 0.45. Any other banister state stops skateboard effect 3, and non-banister
				// states play their scene effects at once.
				switch (pAnimStatus)
				{
					case 0:
						if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].startPercent) {
							playerAnimtor.Play (pAnimNoteList [pAnimIndex].animState, 0, 0);
							skateboardAnimtor.Play (pAnimNoteList [pAnimIndex].animState, 0, 0);

							if(pAnimNoteList[pAnimIndex].animState.Contains("banister"))
							{
								if(pAnimNoteList[pAnimIndex].animState.EndsWith("0"))
								{
									pSceneEffectEvent = pAnimNoteList[pAnimIndex];
									pBanisterEffectTime = pAnimNoteList [pAnimIndex].startPercent + curRouteManager.delayBanisterTime;
									pNeedBanisterEffect = true;
								}
								else
								{
									playEffectControl.StopSkateboardEffectByIndex(3);
								}
							}
							else
							{
								for(int i =0; i < pAnimNoteList[pAnimIndex].sceneEffects.Length;i++)
								{
									playEffectControl.PlaySceneEffectByIndex(pAnimNoteList[pAnimIndex].sceneEffects[i]);
								}
							}

							pAnimStatus = 1;
						}

						break;
					case 1:
						if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].endPercent) {
							// Every state but a banister one ending in "1" is sent back to
							// arena_run. The closing banister state is left to finish its own
							// clip.
							if(!(pAnimNoteList[pAnimIndex].animState.Contains("banister") && pAnimNoteList[pAnimIndex].animState.EndsWith("1")))
							{
								playerAnimtor.Play ("arena_run", 0, 0);
								skateboardAnimtor.Play ("arena_run", 0, 0);
							}

							pAnimIndex++;
							pAnimStatus = 0;
						}
						break;
				}
			}

			if(pNeedBanisterEffect)
			{
				// Plays skateboard effect 3 and the stored note's scene effects once, then clears
				// the pending flag and note.
				if (routeAnimtor.GetCurrentAnimatorStateInfo (0).normalizedTime > pBanisterEffectTime) 
				{
					playEffectControl.PlaySkateboardEffectByIndex (3, skateboardAnimtor.transform);
					pNeedBanisterEffect = false;

					for(int i =0; i < pSceneEffectEvent.sceneEffects.Length;i++)
					{
						playEffectControl.PlaySceneEffectByIndex(pSceneEffectEvent.sceneEffects[i]);
					}

					pSceneEffectEvent = null;
				}
			}
		}

		if (pLongDanceTime) 
		{
			// Long ending: the intro controller plays End for this route's Blend value, and the
			// wait lasts until the camera clip finishes.
			cameraAnimtor.runtimeAnimatorController = entryCamAnim;
			cameraAnimtor.SetFloat ("Blend",curRouteManager.curRouteIndex);
			cameraAnimtor.Play ("End", 0, 0);

			yield return new WaitForEndOfFrame ();

			playerAnimtor.Play ("ToStandby", 0, 0);
			skateboardAnimtor.Play ("ToStandby", 0, 0);

			while(cameraAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
			{
				SetCameraTrans ();

				yield return new WaitForEndOfFrame ();
			}
		} 
		else
		{
			// Example: curRouteIndex 0 gives "arena_01_02" and index 2 gives "arena_03_02"; route
			// and camera controllers need a state by that name.
			string pStateName = string.Format ("arena_0{0:D}_02", curRouteManager.curRouteIndex + 1);

			routeAnimtor.Play (pStateName, 0, 0);
			cameraAnimtor.Play (pStateName, 0, 0);

			yield return new WaitForEndOfFrame ();

			// The route closing clip is followed to its end, then the character goes to standby
			// while the camera clip completes.
			while(routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
			{
				SetPlayerTrans();
				SetCameraTrans ();

				yield return new WaitForEndOfFrame ();
			}

			playerAnimtor.Play ("ToStandby", 0, 0);
			skateboardAnimtor.Play ("ToStandby", 0, 0);

			while(cameraAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
			{
				SetCameraTrans ();

				yield return new WaitForEndOfFrame ();
			}
		}

		yield return new WaitForEndOfFrame ();

		// Playback closes the view itself once both endings have played.
		CloseVideo ();
	}

	void SetPlayerTrans()
	{
		// Moves the parents of the player and board animators, so the route animation carries them
		// while their own animators still animate locally.
		playerAnimtor.transform.parent.position = routeAnimtor.transform.position;
		playerAnimtor.transform.parent.forward = rotateTrans.forward;

		skateboardAnimtor.transform.parent.position = routeAnimtor.transform.position;
		skateboardAnimtor.transform.parent.forward = rotateTrans.forward;
	}

	void SetCameraTrans()
	{
		if (!needSetCamerTrans) {
			return;
		}

		// The camera is placed at camPos looking at camFocus, except during a sweep.
		sceneCamera.transform.position = camPos.position;
		sceneCamera.transform.LookAt (camFocus);
	}

	IEnumerator SetTimeScaleEffect(RouteEventNote pNote)
	{
		// AnimSpeed eases from 1 to note.timeScale over totalTime. After that, animation audio is
		// paused and kept from unpausing until the optional sweep ends.
		LeanTween.value (gameObject, 1, pNote.timeScale, pNote.totalTime).setOnUpdate ((float f) => {
			if(canChangeTimeScale)
			{
				SetAnimSpeed(f);
			}
		});

		yield return new WaitForSeconds(pNote.totalTime);
		audioControl.canUnPauseAudio = false;
		audioControl.PauseAudio (true);

		if (pNote.timeStay > 0) 
		{
			needSetCamerTrans = false;

			float pParticlePoint = 0;
			ParticleSystem[] pChildParticles = sceneCamera.GetComponentsInChildren<ParticleSystem>();
			int pParIndex = 0;

			// About every 0.15 of this 0 to 0.5 tween, the next camera child particle plays at a
			// random local point in x -1..1, y -0.6..0.6, z 3 with a click sound, so roughly three
			// or four bursts. The index clamps at the last particle, so extra ticks replay it.
			LeanTween.value (gameObject, 0f, 0.5f, 0.5f).setOnUpdate ((float f) => {

				if(f > pParticlePoint)
				{
					pChildParticles[pParIndex].transform.localPosition = new Vector3(UnityEngine.Random.Range(-1f,1f),UnityEngine.Random.Range(-0.6f,0.6f),3f);
					pChildParticles[pParIndex].Play();

					TallenorAudio.PlaySound(TallenorAudioID.Button_Click_04,false);

					pParticlePoint = f + 0.15f;

					pParIndex = Mathf.Clamp (pParIndex + 1, 0, pChildParticles.Length - 1);
				}

			});
			yield return new WaitForEndOfFrame ();

			// The path parent is moved to the camera's position before its children are read, so
			// the Bezier control points start from where the camera is now.
			GameObject pbulletCamPath = curRouteManager.bulletPointParents[pNote.danceMoveIndex];
			pbulletCamPath.transform.position = camPos.position;

			Vector3[] pPoints = new Vector3[pbulletCamPath.transform.childCount];
			for (int i = 0; i < pbulletCamPath.transform.childCount; i++) 
			{
				pPoints [i] = pbulletCamPath.transform.GetChild (i).position;
			}

			Transform pBodyTrans = playerAnimtor.transform.FindNode ("Bip001 Pelvis");
			// Example: timeStay 2 s gives 1 s for the focus to reach the pelvis and 1 s to return,
			// while the camera follows the path over the full 2 s.
			float pTweenTime = pNote.timeStay / 2f;
			// The temporary focus object is kept under this view and destroyed after the sweep.
			GameObject pFocus = new GameObject ("TempFocus");
			pFocus.transform.SetParent (transform);
			pFocus.transform.position = camFocus.transform.position;

			LeanTween.move (pFocus, pBodyTrans.transform.position, pTweenTime);

			LeanTween.value (gameObject, 0f, 1f, pNote.timeStay).setEase (LeanTweenType.easeInOutQuad).setOnUpdate ((float f) => {				
				sceneCamera.transform.position = TallenorBezierPath.InterpPoint (pPoints, f);
				sceneCamera.transform.LookAt (pFocus.transform.position);

			});
			yield return new WaitForSeconds (pNote.timeStay - pTweenTime);

			LeanTween.move (pFocus, camFocus.transform.position, pTweenTime);
			yield return new WaitForSeconds (pTweenTime);
			Destroy (pFocus);

			needSetCamerTrans = true;
		}
	
		audioControl.canUnPauseAudio = true;
		audioControl.PauseAudio (false);

		// After the stay, AnimSpeed ramps from 0 to 1 over endPercent seconds, unless paused.
		LeanTween.value (gameObject, 0f, 1f, pNote.endPercent).setOnUpdate ((float f) => {
			if(canChangeTimeScale)
			{
				SetAnimSpeed(f);
			}
		});
	}

	void SetAnimSpeed(float pSpeed)
	{
		// Every controller on these four animators needs an AnimSpeed float; effect playback speed
		// is kept in step.
		routeAnimtor.SetFloat ("AnimSpeed",pSpeed);
		cameraAnimtor.SetFloat ("AnimSpeed", pSpeed);
		playerAnimtor.SetFloat ("AnimSpeed", pSpeed);
		skateboardAnimtor.SetFloat ("AnimSpeed", pSpeed);

		playEffectControl.SetEffectSpeed (pSpeed);
	}

	void PlayRecordEffect(GameSceneEffectData pEffectData)
	{
		// Maps each recorded effect category to the matching effect call; any other category is
		// ignored.
		switch (pEffectData.m_EffectCategory) 
		{		
			case DanceEffectCategory.DanceEffect_TrailHand:
				playEffectControl.PlayHandEffectByIndex (pEffectData.m_Index, playerAnimtor.transform);
				break;

			case DanceEffectCategory.DanceEffect_TrailSkateboard:
				playEffectControl.PlaySkateboardEffectByIndex (pEffectData.m_Index, skateboardAnimtor.transform);
				break;

			case DanceEffectCategory.DanceEffect_Interactive:
				playEffectControl.PlayCheerEffectByIndex (pEffectData.m_Index);
				break;

			case DanceEffectCategory.DanceEffect_Light:
				playEffectControl.SetShadowTextureByIndex (pEffectData.m_Index);
				break;
		}
	}

	void PauseGame(bool pPause)
	{
		// Pausing saves the current scale before zeroing it; resuming restores the saved value and
		// allows slow-motion updates again.
		if (isPause) 
		{
			oldTimeScale = Time.timeScale;
			Time.timeScale = 0;

			canChangeTimeScale = false;

		} else 
		{
			Time.timeScale = oldTimeScale;

			canChangeTimeScale = true;
		}
	}

	public void SubscribeToBackButtonEvent()
	{
		backService.AddListener (this);
	}

	public void UnSubscribeFromBackButtonEvent()
	{
		backService.RemoveListener (this);
	}

	public bool HandleBackButtonPress()
	{
		// Always returns true, so the press counts as handled; before loading completes or after
		// closing, nothing else happens. Otherwise a click trigger for the close button key is
		// dispatched.
		if (!handleBackEvent)  {
			return true;
		}

		TallenorUIButtonIDProperty btnProp = new TallenorUIButtonIDProperty ("VideoPopupClose");
		uiButtonTriggerClickSignal.Dispatch (btnProp);

		return true;
	}
}
