/*
 * Runs an intro scene that leads into a scripted skateboard dance run and then a short dialogue
 * before moving to the map scene. On loading, a missing intro key in the record model triggers a
 * camera entrance animation, character setup and a role-selection popup; closing that popup stores
 * the key and starts the run, while a present key starts the run at once. ShowAllDance drives the
 * route, camera, player and skateboard animators together, copying the route and camera transforms
 * every frame and stepping through the route manager's dance and animation notes by the route's
 * normalized time. After the ending state it tweens the camera, swaps to intro controllers and
 * chains four talk entries through PlayTalk callbacks, then switches scenes after three seconds.
 * InitIntroData, called from Start, must resolve the camera and route child transforms before any
 * coroutine reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;
using TabTale;

namespace Game
{
    public class GameIntroSceneManager : GameGenericSceneBase
    {
        /// <summary>
        /// Parent transform under which CreateMetor places its temporary role.
        /// </summary>
        [SerializeField]
        private Transform m_SelectRoleParent;
        private GameHomeData homeData;
        [InjectAttribute]
        public GameRecordStateModel recordStateModel { get; set; }



        /// <summary>
        /// Child 0 of this animator's transform is read as camPos and child 1 as camFocus in
        /// InitIntroData.
        /// </summary>
        [SerializeField]
        public Animator cameraAnimtor;
        /// <summary>
        /// Child 0 of this animator's transform becomes rotateTrans, whose forward direction the
        /// player and skateboard copy each frame.
        /// </summary>
        [SerializeField]
        public Animator routeAnimtor;
        /// <summary>
        /// Assigned in mInitCharacter from the skateboard created under the current role.
        /// </summary>
        [HideInInspector]
        public Animator skateboardAnimtor;
        /// <summary>
        /// Assigned in mInitCharacter from the current role's animation component.
        /// </summary>
        [HideInInspector]
        public Animator playerAnimtor;

        [SerializeField]
        private DanceRouteManager curRouteManager;
        [SerializeField]
        private CommonShadowControl shadowControl;
        private Transform camPos;
        private Transform camFocus;
        private Transform rotateTrans;
        private SkateboardControl mSkateboardControl;
        private DancePlayEffectControl playEffectControl;
        private CommonRuntimeAnimControl playerAnimControl;
        private CommonRuntimeAnimControl skateboardAnimControl;
        /// <summary>
        /// Cleared while SetTimeScaleEffect orbits the camera, so SetCameraTrans does not overwrite
        /// the tweened camera pose, and set again when the orbit ends.
        /// </summary>
        private bool needSetCamerTrans = true;
        /// <summary>
        /// Guard flag making mInitCharacter run its setup at most once, since both PlayEnterAnim
        /// and ShowAllDance call it.
        /// </summary>
        private bool mInitChatacter;
        private DanceAnimAudioControl audioControl;

        private TallenorRoleEntity mMetorRole;

        private TalkGuideControl m_TalkGuideControl;

        /// <summary>
        /// Talk keys passed one by one to the talk guide; filled in InitIntroData.
        /// </summary>
        private string[] m_IntroTaklData;
        /// <summary>
        /// Position in m_IntroTaklData of the next talk; ShowDialog advances it after each PlayTalk
        /// call.
        /// </summary>
        private int m_TalkIndex;

        /// <summary>
        /// UI step 1: Scene Start.
        /// </summary>
        protected override void Start()
        {
            // InitIntroData runs before base.Start so camPos, camFocus and rotateTrans are already
            // resolved when the base class starts its own lifecycle.
            homeData = TallenorRoot.GetInstance<GameHomeData>();
            InitIntroData();
            base.Start();
        }

        /// <summary>
        /// UI step 2: Scene Loading Finished.
        /// </summary>
        protected override void OnLoadingFinished()
        {
            base.OnLoadingFinished();

            // The intro key is absent only before the role-selection popup has ever been closed;
            // see OnPopupClose.
            if (!recordStateModel.HasKey(GameGlobalData.introEnterKey))
            {
                StartCoroutine(PlayEnterAnim());
            }
            else
            {
                StartCoroutine(ShowAllDance());
            }
        }

        /// <summary>
        /// Entrance sequence: snaps the camera to the animated camPos and camFocus each frame until
        /// the camera animator reaches its "idle" state, then sets up the character and shows the
        /// role-selection popup.
        /// </summary>
        IEnumerator PlayEnterAnim()
        {
            cameraAnimtor.Play("show_03");
            // The one-frame wait lets the animator switch to "show_03" before its state is
            // checked; without it the loop could see the previous state, which may already be
            // "idle".
            yield return new WaitForEndOfFrame();
            while (cameraAnimtor.GetCurrentAnimatorStateInfo(0).shortNameHash != Animator.StringToHash("idle"))
            {
                SetCameraTrans();
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
            // The character is built only after the camera has settled, and the popup opens a
            // frame after that.
            mInitCharacter();

            yield return new WaitForEndOfFrame();
            TallenorMainController.ShowPopup("GameSelectRolePopup", IModalMaskType.Masked, TallenorAudioID.None);
        }

        /// <summary>
        /// Left empty so the base call does nothing here; character setup happens only through
        /// mInitCharacter, which calls base.initCharacter itself.
        /// </summary>
        protected override void initCharacter()
        {

        }

        /// <summary>
        /// Also destroys the game objects of the two override animation controls created in
        /// mInitCharacter.
        /// </summary>
        protected override void PlayEnd()
        {
            base.PlayEnd();
            if (playerAnimControl != null)
            {
                Destroy(playerAnimControl.gameObject);
            }
            if (skateboardAnimControl != null)
            {
                Destroy(skateboardAnimControl.gameObject);
            }
        }


        /// <summary>
        /// Builds override animator controllers for the current role and a new skateboard, hides
        /// the role's own shadow, and makes the projector shadow follow the player animator's
        /// transform.
        /// </summary>
        private void mInitCharacter()
        {
            if (mInitChatacter)
            {
                return;
            }
            mInitChatacter = true;
            base.initCharacter();
            playerAnimtor = roleControl.CurRole.Animation.animator;
            // Creates an override control from the given resource path for this animator; its
            // controller is then put on the animator so later SetAnimClip calls affect what it
            // plays.
            playerAnimControl = CommonRuntimeAnimControl.InitOverrideAnim("Animator/dancePlayerAnim", playerAnimtor);
            playerAnimtor.runtimeAnimatorController = playerAnimControl.animController;

            roleControl.CurRole.Animation.SetAutoSwithEnable(false);
            roleControl.CurRole.gameObject.SetActive(true);
            roleControl.CurRole.Shadow.gameObject.SetActive(false);
            // The skateboard is created under the role's transform, so it is carried along with
            // the role.
            mSkateboardControl = SkateboardControl.Create(roleControl.CurRole.transform);
            skateboardAnimtor = mSkateboardControl.Animation.animator;
            skateboardAnimControl = CommonRuntimeAnimControl.InitOverrideAnim("Animator/danceSkateboardAnim", skateboardAnimtor);
            skateboardAnimtor.runtimeAnimatorController = skateboardAnimControl.animController;

            // Loads and instantiates the effect prefab, then gives its effect control the
            // projector's shadow material.
            GameObject go = Resources.Load<GameObject>("DancePlayEffectControl");
            go = Instantiate<GameObject>(go);
            playEffectControl = go.GetComponentInChildren<DancePlayEffectControl>();
            shadowControl.gameObject.SetActive(true);
            playEffectControl.shadowMat = shadowControl.GetComponentInChildren<Projector>().material;
            shadowControl.followTransParent = playerAnimtor.transform;
            shadowControl.InitFollowTrans();
        }

        /// <summary>
        /// Destroys the skateboard, reactivates the role before base cleanup runs, then clears
        /// CurRole.
        /// </summary>
        protected override void cleanCharacter()
        {
            if (mSkateboardControl != null)
            {
                Destroy(mSkateboardControl.gameObject);
                mSkateboardControl = null;
            }
            roleControl.CurRole.gameObject.SetActive(true);
            base.cleanCharacter();
            roleControl.CurRole = null;

        }

        protected override void OnPopupClose(string key)
        {
            // Storing the intro key here means later loads of the scene skip the entrance and
            // popup and go straight to ShowAllDance.
            if (key == "selectrolecharacter")
            {
                recordStateModel.SetData(GameGlobalData.introEnterKey,true);
                StartCoroutine(ShowAllDance());
            }
            else
            {
                base.OnPopupClose(key);
            }
        }

        protected override bool OnBackButtonPress()
        {
            if (recordStateModel.HasKey(GameGlobalData.introEnterKey))
            {
                return base.OnBackButtonPress();
            }
            return base.OnBackButtonPress();
        }

        /// <summary>
        /// Main run: prepares clips and controllers, plays route and camera from a shared start
        /// offset, follows the note tracks until the pre-end note, plays the route's ending state
        /// with a final dance, then hands over to the camera tween and dialogue.
        /// </summary>
        IEnumerator ShowAllDance()
        {
            yield return new WaitForEndOfFrame();
            mInitCharacter();
            yield return new WaitForEndOfFrame();
            // Called after mInitCharacter, with frame waits around it, before the route's animator
            // controllers are assigned.
            Resources.UnloadUnusedAssets();
            routeAnimtor.runtimeAnimatorController = curRouteManager.curRouteAnim;
            cameraAnimtor.runtimeAnimatorController = curRouteManager.curCamAnim;
            yield return new WaitForEndOfFrame();
            // Both controls are switched to their dance-play controller before any clips are set
            // on them.
            playerAnimControl.InitAnimControl(playerAnimControl.dancePlayAnimCtrl);
            skateboardAnimControl.InitAnimControl(skateboardAnimControl.dancePlayAnimCtrl);

            yield return new WaitForEndOfFrame();

            // Only entries 2 and 3 of the skill list are used, so it needs at least four entries;
            // each is placed on the route at its own index and its target clips are registered on
            // both override controls.
            List<GameSkillsData> pRecordSkills = GlobalData.GetDanceSkillData(curRouteManager.curRouteIndex);
            for (int i = 2; i < 4; ++i)
            {
                curRouteManager.SetSelectSkillToRoute(pRecordSkills[i], i);
                foreach (string pClip in pRecordSkills[i].m_TargetAnis)
                {
                    playerAnimControl.SetAnimClip(pClip);
                    skateboardAnimControl.SetAnimClip(pClip);
                }
            }

            //set dance anim to animController
            for (int i = 0; i < 1; ++i)
            {
                // Only the first dance note is checked; if its animState is empty it gets a random
                // dance, since the integer Random.Range(1, 4) excludes 4, giving "arena_dance01"
                // to "arena_dance03".
                if (string.IsNullOrEmpty(curRouteManager.danceEventNote[i].animState))
                {
                    string pDanceAnim = "arena_dance0" + Random.Range(1, 4).ToString();
                    curRouteManager.danceEventNote[i].animState = pDanceAnim;
                    playerAnimControl.SetAnimClip(pDanceAnim);
                    skateboardAnimControl.SetAnimClip(pDanceAnim);
                }
            }

            // Runs after every clip for the run has been registered.
            playerAnimControl.CleanNoUseAnimClip();
            skateboardAnimControl.CleanNoUseAnimClip();

            // Route and camera start at the same normalized offset so they stay in step; player
            // and skateboard start their run state from zero.
            float tStartTime = 0.26370218f;
            routeAnimtor.Play("start", 0, tStartTime);
            cameraAnimtor.Play("start", 0, tStartTime);
            playerAnimtor.Play("arena_run", 0, 0);
            skateboardAnimtor.Play("arena_run", 0, 0);

            // Added for the run and destroyed once the ToStandby states start.
            audioControl = playerAnimtor.gameObject.AddComponent<DanceAnimAudioControl>();

            yield return new WaitForEndOfFrame();

            // Each note list has its own index and a status of 0 (waiting for the note's start) or
            // 1 (note playing).
            int pAnimIndex = 0;
            List<RouteEventNote> pAnimNoteList = curRouteManager.animEventNote;
            int pAnimStatus = 0;
            int pTimeIndex = 0;
            List<RouteEventNote> pTimeNoteList = curRouteManager.timeEventNote;
            int pDanceIndex = 0;
            List<RouteEventNote> pDanceNoteList = curRouteManager.danceEventNote;
            int pDanceStatus = 0;
            float pBanisterEffectTime = 0;
            bool pNeedBanisterEffect = false;
            RouteEventNote pSceneEffectEvent = null;

            // The temporary role is created before the run loop starts and is only made to talk
            // later in ShowDialog.
            CreateMetor();

            // Ends when the route state finishes or, more often, at the break below once the route
            // passes preEndNote.startPercent.
            while (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                // Positions are applied before the yield so each rendered frame shows player and
                // camera at the route's current pose.
                SetPlayerTrans();
                SetCameraTrans();
                yield return new WaitForEndOfFrame();

                if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > curRouteManager.preEndNote.startPercent)
                {
                    break;
                }

                // Status 0 waits until the route passes the note's startPercent and plays its
                // animState on both animators; status 1 waits until the player's clip finishes,
                // returns both to "arena_run0" and moves to the next note.
                if (pDanceIndex < pDanceNoteList.Count)
                {
                    switch (pDanceStatus)
                    {
                        case 0:
                            {
                                if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pDanceNoteList[pDanceIndex].startPercent)
                                {
                                    playerAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0);
                                    skateboardAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0);
                                    pDanceStatus = 1;
                                }
                            }
                            break;
                        case 1:
                            if (playerAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                            {
                                playerAnimtor.Play("arena_run0", 0, 0);
                                skateboardAnimtor.Play("arena_run0", 0, 0);
                                pDanceIndex++;
                                pDanceStatus = 0;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Status 0 starts the note's state once the route passes startPercent; status 1
                // waits for the route to pass endPercent. Unlike dance notes, these end by route
                // progress, not by clip completion.
                if (pAnimIndex < pAnimNoteList.Count)
                {
                    switch (pAnimStatus)
                    {
                        case 0:
                            {
                                if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].startPercent)
                                {
                                    playerAnimtor.Play(pAnimNoteList[pAnimIndex].animState, 0, 0);
                                    skateboardAnimtor.Play(pAnimNoteList[pAnimIndex].animState, 0, 0);
                                    // Banister states take a separate path: a state ending in "0"
                                    // records the note and a delayed effect time, any other
                                    // banister state stops a skateboard effect, and only
                                    // non-banister notes play their scene effects.
                                    if (pAnimNoteList[pAnimIndex].animState.Contains("banister"))
                                    {
                                        if (pAnimNoteList[pAnimIndex].animState.EndsWith("0"))
                                        {
                                            pSceneEffectEvent = pAnimNoteList[pAnimIndex];
                                            pBanisterEffectTime = pAnimNoteList[pAnimIndex].startPercent + curRouteManager.delayBanisterTime;
                                            pNeedBanisterEffect = true;
                                        }
                                        else
                                        {
                                            playEffectControl.StopSkateboardEffectByIndex(3);
                                        }
                                    }
                                    else
                                    {
                                        int i = 0;
                                        // Every index in sceneEffects is played; an empty array
                                        // plays none.
                                        while (i < pAnimNoteList[pAnimIndex].sceneEffects.Length)
                                        {
                                            playEffectControl.PlaySceneEffectByIndex(pAnimNoteList[pAnimIndex].sceneEffects[i]);
                                            i++;
                                        }
                                    }
                                    pAnimStatus = 1;
                                }
                            }
                            break;
                        case 1:
                            if (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime > pAnimNoteList[pAnimIndex].endPercent)
                            {
                                if (pAnimNoteList[pAnimIndex].animState.Contains("banister"))
                                {
                                    // A banister state ending in "1" keeps playing when its note
                                    // ends; every other state returns both animators to
                                    // "arena_run".
                                    if (!pAnimNoteList[pAnimIndex].animState.EndsWith("1"))
                                    {
                                        playerAnimtor.Play("arena_run", 0, 0);
                                        skateboardAnimtor.Play("arena_run", 0, 0);
                                    }
                                }
                                else
                                {
                                    playerAnimtor.Play("arena_run", 0, 0);
                                    skateboardAnimtor.Play("arena_run", 0, 0);
                                }
                                pAnimIndex++;
                                pAnimStatus = 0;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // With curRouteIndex 0 this gives "arena_01_02"; {0:D} adds no padding, so an index of
            // 9 would give "arena_010_02".
            string pStateName = string.Format("arena_0{0:D}_02", curRouteManager.curRouteIndex + 1);
            // Replays the dance note at pDanceIndex, the one reached when the loop above exited.
            playerAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0);
            skateboardAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0);
            // A "dance04" state gets count 2, others 1; the decrement below counts the play just
            // started, so "dance04" is replayed once more and other dances are not.
            int pAnimLoopNum = pDanceNoteList[pDanceIndex].animState.Contains("dance04") ? 2 : 1;

            routeAnimtor.Play(pStateName, 0, 0);
            cameraAnimtor.Play(pStateName, 0, 0);
            pAnimLoopNum--;

            yield return new WaitForEndOfFrame();

            bool danceAnimPlayed = false;
            // Each time the player's dance clip finishes it either restarts while loops remain or
            // settles on "arena_run0"; transforms keep following the route until its ending state
            // completes.
            while (routeAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                if (!danceAnimPlayed)
                {
                    if (playerAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                    {
                        playerAnimtor.Play("arena_run0", 0, 0);
                        skateboardAnimtor.Play("arena_run0",0,0);
                        danceAnimPlayed = true;
                        if (pAnimLoopNum > 0)
                        {
                            playerAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0);
                            skateboardAnimtor.Play(pDanceNoteList[pDanceIndex].animState, 0, 0);
                            pAnimLoopNum--;
                            danceAnimPlayed = false;

                        }
                    }
                }
                SetPlayerTrans();
                SetCameraTrans();

                yield return new WaitForEndOfFrame();
            }

            //ToStandby
            skateboardAnimtor.Play("ToStandby", 0, 0);
            playerAnimtor.Play("ToStandby", 0, 0);
            TallenorAudio.PlaySound("dance/player@arena_barrier01-01", false);
            // The audio component lives only for the run; removing it here stops it acting on the
            // standby and intro animations that follow.
            if (audioControl != null)
            {
                Destroy(audioControl);
            }

            // Only the camera keeps tracking during standby; the player is no longer moved with
            // the route.
            while (cameraAnimtor.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                SetCameraTrans();
                yield return new WaitForEndOfFrame();
            }

            // Turns the role and moves the camera to a fixed pose over about a second; ShowMetor
            // runs when the 0.9 second camera rotation completes.
            LeanTween.rotateY(m_CurRole.gameObject, 130, 1);
            LeanTween.moveLocal(Camera.main.gameObject, new Vector3(5.728f, 2.461f, -8.649f), 1);
            LeanTween.rotateLocal(Camera.main.gameObject, new Vector3(12f, -8.234f, 0), 0.9f).setOnComplete(()=> {
                ShowMetor();
            });
        }

        /// <summary>
        /// Moves the parents of the player and skateboard animators to the route animator's
        /// position and aligns them to rotateTrans.forward, so the animators keep their own local
        /// motion.
        /// </summary>
        private void SetPlayerTrans()
        {
            playerAnimtor.transform.parent.position = routeAnimtor.transform.position;
            skateboardAnimtor.transform.parent.position = routeAnimtor.transform.position;

            playerAnimtor.transform.parent.forward = rotateTrans.forward;
            skateboardAnimtor.transform.parent.forward = rotateTrans.forward;
        }

        /// <summary>
        /// Skipped while needSetCamerTrans is false, leaving the camera to the orbit tween.
        /// </summary>
        private void SetCameraTrans()
        {
            if (!needSetCamerTrans)
            {
                return;
            }
            Camera.main.transform.position = camPos.position;
            Camera.main.transform.LookAt(camFocus);
        }

        /// <summary>
        /// Tweens animation speed from 1 to the note's timeScale over totalTime. If timeStay is
        /// positive it also fires camera particles and orbits the camera around the pelvis for
        /// timeStay seconds, then tweens speed from 0 back to 1 over endPercent seconds.
        /// </summary>
        private IEnumerator SetTimeScaleEffect(RouteEventNote pNote)
        {
            LeanTween.value(gameObject, 1, pNote.timeScale, pNote.totalTime).setOnUpdate((float f) =>
            {
                SetAnimSpeed(f);
            });

            yield return new WaitForSeconds(pNote.totalTime);

            if (pNote.timeStay > 0)
            {
                needSetCamerTrans = false;

                float pParticlePoint = 0;
                ParticleSystem[] pChildParticles = Camera.main.GetComponentsInChildren<ParticleSystem>();
                int pParIndex = 0;
                // Over the 0 to 0.5 tween a burst fires whenever the value passes the last point,
                // then the point moves 0.15 ahead, so about four bursts; the clamp makes later
                // bursts reuse the last particle system.
                LeanTween.value(gameObject, 0, 0.5f, 0.5f).setOnUpdate((float f) =>
                {
                    if (f > pParticlePoint)
                    {
                        pChildParticles[pParIndex].transform.localPosition = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-0.6f, 0.6f), 3);
                        pChildParticles[pParIndex].Play();
                        TallenorAudio.PlaySound(TallenorAudioID.Button_Click_04, false);
                        pParticlePoint = f + 0.15f;
                        pParIndex = Mathf.Clamp(pParIndex + 1, 0, pChildParticles.Length - 1);
                    }
                });

                yield return new WaitForEndOfFrame();

                Transform pBodyTrans = playerAnimtor.transform.FindNode("Bip001 Pelvis", true);
                GameObject pTempFocus = new GameObject("TempParentFocus");
                GameObject pTempPos = new GameObject("TempPos");

                pTempFocus.transform.position = pBodyTrans.position;
                pTempPos.transform.position = camPos.position;
                pTempPos.transform.SetParent(pTempFocus.transform);

                // The 13 samples step 30 degrees around the pelvis, so the last one (12 × 30 =
                // 360) returns to the start of the circle.
                Vector3[] pTempPoits = new Vector3[13];
                for (int i = 0; i < pTempPoits.Length; ++i)
                {
                    pTempFocus.transform.localEulerAngles = Vector3.down * 30 * i;
                    pTempPoits[i] = pTempPos.transform.position;
                }

                // The path object is moved to camPos so its child points, read next, are taken
                // relative to the camera's current position.
                GameObject pbulletCamPath = curRouteManager.bulletPointParents[pNote.danceMoveIndex];
                pbulletCamPath.transform.position = camPos.position;
                Vector3[] pPoints = new Vector3[pbulletCamPath.transform.childCount];
                for (int i = 0; i < pbulletCamPath.transform.childCount; ++i)
                {
                    pPoints[i] = pbulletCamPath.transform.GetChild(i).position;
                }
                // The look-at target moves to the pelvis during the first half of timeStay and
                // back to camFocus during the second.
                float pTweenTime = pNote.timeStay / 2;
                GameObject pFocus = new GameObject("TempFocus");
                pFocus.transform.position = camFocus.transform.position;  
                LeanTween.move(pFocus, pBodyTrans.transform.position, pTweenTime);

                // Horizontal position comes from the circle around the pelvis and height from the
                // bullet path, both sampled at the same eased value.
                LeanTween.value(gameObject, 0f, 1f, pNote.timeStay).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float f) =>
                {
                    Vector3 pCamPos = TallenorBezierPath.InterpPoint(pTempPoits, f);
                    Vector3 pPointPos = TallenorBezierPath.InterpPoint(pPoints, f);
                    pCamPos.y = pPointPos.y;
                    Camera.main.transform.position = pCamPos;
                    Camera.main.transform.LookAt(pFocus.transform.position);
                });

                yield return new WaitForSeconds(pNote.timeStay - pTweenTime);

                LeanTween.move(pFocus, camFocus.transform.position, pTweenTime);

                yield return new WaitForSeconds(pTweenTime);
                // Hands the camera back to SetCameraTrans and removes the three temporary objects.
                needSetCamerTrans = true;
                Destroy(pTempFocus);
                Destroy(pTempPos);
                Destroy(pFocus);
            }

            LeanTween.value(gameObject, 0f, 1f, pNote.endPercent).setOnUpdate((float f) =>
            {
                SetAnimSpeed(f);
            });
        }

        /// <summary>
        /// Every animator involved is expected to have an "AnimSpeed" float parameter; the effect
        /// control's speed is set to the same value.
        /// </summary>
        private void SetAnimSpeed(float pSpeed)
        {
            routeAnimtor.SetFloat("AnimSpeed", pSpeed);
            cameraAnimtor.SetFloat("AnimSpeed", pSpeed);
            playerAnimtor.SetFloat("AnimSpeed", pSpeed);
            skateboardAnimtor.SetFloat("AnimSpeed", pSpeed);
            playEffectControl.SetEffectSpeed(pSpeed);
        }

        /// <summary>
        /// Creates a temporary role from the Boy base info under m_SelectRoleParent at a fixed
        /// local pose, with its own intro animator controller.
        /// </summary>
        private void CreateMetor()
        {
            mMetorRole = roleControl.CreateTempRole(GlobalData.m_RoleBaseInfoDic[GameRoleID.Boy],"metor",m_SelectRoleParent,false);
            mMetorRole.transform.localPosition = new Vector3(6.045f, 1.263f, -6.111f);
            mMetorRole.transform.localEulerAngles = new Vector3(0f, -130, 0f);
            mMetorRole.Animation.SetAnimatorController("IntroBoyAnimController");
        }

        /// <summary>
        /// Swaps player and skateboard to intro controllers before the dialogue, so the "talk" and
        /// "tiaoxin" triggers set in ShowDialog act on those controllers.
        /// </summary>
        private void ShowMetor()
        {
            playerAnimtor.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("IntroPlayerAnimController");
            skateboardAnimtor.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("IntroSkateboardAnimController");
            ShowDialog();
        }

        /// <summary>
        /// Sets the four talk keys and resolves the camera and route child transforms by index, so
        /// the children of both animators must stay in that order.
        /// </summary>
        private void InitIntroData()
        {
            m_IntroTaklData = new string[] {
                "intro_talk_001",
                "intro_talk_002",
                "intro_talk_003",
                "intro_talk_004",
            };
            camPos = cameraAnimtor.transform.GetChild(0);
            camFocus = cameraAnimtor.transform.GetChild(1);
            rotateTrans = routeAnimtor.transform.GetChild(0);
            // Moves roleControl's transform to a local Y of -10.
            roleControl.transform.SetLocal_Y(-10);
        }

        /// <summary>
        /// Marks the next map entry as coming from a map click before entering the map scene, three
        /// seconds after the last talk.
        /// </summary>
        IEnumerator SwitchScene()
        {
            yield return new WaitForSeconds(3);

            GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Map_Click;
            TallenorMainController.EnterScene(TallenorSceneID.Map);
        }

        /// <summary>
        /// Runs once per talk: PlayTalk receives ShowDialog as its callback, so each finished talk
        /// shows the next. Talks 0 and 2 trigger "talk" on the temporary role, 1 and 3 on player
        /// and skateboard; at index 4 the guide is destroyed and the scene switch starts.
        /// </summary>
        private void ShowDialog()
        {
            if (m_TalkIndex >= m_IntroTaklData.Length)
            {
                Destroy(m_TalkGuideControl.gameObject);
                playerAnimtor.SetTrigger("tiaoxin");
                skateboardAnimtor.SetTrigger("tiaoxin");
                TallenorAudio.PlaySound("intro/player@intro_provocation", false);
                StartCoroutine(SwitchScene());
                return;
            }
            if (m_TalkIndex == 0 || m_TalkIndex == 2)
            {
                mMetorRole.Animation.animator.SetTrigger("talk");
            }
            else if(m_TalkIndex == 1 || m_TalkIndex == 3)
            {
                playerAnimtor.SetTrigger("talk");
                skateboardAnimtor.SetTrigger("talk");
            }

            // Created on the first talk with auto-destroy off, so one guide serves all four talks
            // and is destroyed in the index-4 branch above.
            if (m_TalkGuideControl == null)
            {
                m_TalkGuideControl = TalkGuideControl.Create();
                m_TalkGuideControl.SetAutoDestory(false);
            }
            m_TalkGuideControl.PlayTalk(m_IntroTaklData[m_TalkIndex], ShowDialog);
            // Advanced after PlayTalk so the next callback shows the following entry.
            m_TalkIndex++;
        }
    }
}
