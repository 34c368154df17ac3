/*
 * Runs the map scene's tutorial guides in a fixed priority order. PlayGuide tries each guide
 * method in turn, and each one checks its GuideData flag and a minimum EnterDanceTime before it
 * starts. A guide usually turns off scene taps and plays a talk, then either shows a hand pointer
 * over a mask or enters another scene when the player clicks go. StopGuide tears down the pointer
 * and mask. The class also runs a repeating hand-pointer tip and hides map UI while early guides
 * are pending. m_RoleGuide, m_Mask, TapEnable and InGuide are shared between these paths.
 */
using ZenmeNia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TabTale;

namespace Game
{
    public class MapGuideControl : GameView
    {

        //引导相关的
        [SerializeField]
        Transform m_GuideCanvas;

        [SerializeField]
        GameObject m_Mask;

        [SerializeField]
        Transform m_RolePosition;

        [SerializeField]
        Transform m_ContestPosition;

        [SerializeField]
        Transform m_DanceTransform;

        [SerializeField]
        Transform m_DailyBonusButton;
        [SerializeField]
        Transform m_DanceRoot;

        /// <summary>
        /// Each entry starts its guide and returns true, or returns false when its conditions are
        /// not met.
        /// </summary>
        GuideDelegate[] m_GuideArray; //引导条件集合

        GameMapSceneManage m_SceneManager;
        [Inject]
        public GameRecordStateModel recordModel { get; set; }//玩家数据

        public TallenorSceneID GuideSceneID;

        //引导自动打开
        public bool rankAutoOpen = false;
        public bool InGuide = false;//是否开启了引导，只有开启引导之后，才会false，这样其他地方才不会有问题

        CCGuideManager m_RoleGuide;

        public bool inContestGuide;

        [SerializeField]
        List<Transform> m_MapUIs;

        [SerializeField]
        List<GameObject> m_StartBtns;

        protected override void Awake()
        {
            base.Awake();
            // Order sets priority: with dressup and contest finished, EnterDanceTime 2 and the
            // skate-store flag still on, the skate-store guide runs and the gym guide waits for a
            // later call.
            m_GuideArray = new GuideDelegate[] { PlayDressupGuide, PlayContestGuide, PlaySkateStoreGuide, PlayDailybonusGuide, PlayMakeupGuide, PlayGymGuide,PlayStory_003,PlayStory_004,PlayStory_005,PlayStory_006};
            // Found in a parent object; its TapEnable is switched off during talks and back on for
            // pointers.
            m_SceneManager = GetComponentInParent<GameMapSceneManage>();
        }

        protected override void Start()
        {
            base.Start();
            // True only when dressup is finished, contest is still pending and the player has not
            // yet entered a dance.
            inContestGuide = !GuideData.GetGuideEnable("guide_dressup") && GuideData.GetGuideEnable("guide_contest") && recordModel.EnterDanceTime == 0;
        }

        /// <summary>
        /// 启动引导 先执行脱装引导(如果data引导开关关闭 直接返回false) 再执行竞技引导   再执行商店引导  再执行每日礼物引导   再执行化妆引导
        /// </summary>
        /// <returns></returns>
        public bool PlayGuide()
        {
            foreach (var item in m_GuideArray)
            {
                // Stops at the first guide that starts, so at most one guide begins per call.
                if (item()) return true;
            }
            return false;
        }
        void PlayRoleGuide()
        {
            m_Mask.SetActive(true);
            m_RoleGuide = CCGuideManager.Create(m_GuideCanvas);
            m_RoleGuide.ShowHandClick(m_RolePosition.position);
            // Taps are turned back on so the player can tap the spot the hand points at.
            m_SceneManager.TapEnable = true;
        }

        /// <summary>
        /// Starts as an empty action, so story guides can invoke it without a null check.
        /// </summary>
        public System.Action OnGuideFinished = () => { };

        public void StopGuide()
        {
            if (m_RoleGuide != null)
                Destroy(m_RoleGuide.gameObject);

            m_Mask.SetActive(false);
            if (m_InDailyBonusGuide)
            { 
                // Puts the daily-bonus button back under the parent saved in PlayDailybonusGuide.
                m_DailyBonusButton.transform.parent = m_DailyButtonOriginRoot;
            }
        }
        bool PlayDressupGuide()
        {
            // Returning false lets PlayGuide move on to the next guide.
            if (!GuideData.GetGuideEnable("guide_dressup")) return false;

            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_dressup");

            // The hand pointer and mask appear only after the talk finishes.
            control.onFinished = PlayRoleGuide;

            // Records which scene this guide leads to, for other code to read.
            GuideSceneID = TallenorSceneID.Dressup;
            m_SceneManager.TapEnable = false;
            return true;
        }

        bool PlayContestGuide()
        {
            if (!GuideData.GetGuideEnable("guide_contest")) return false;

            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_contest");
            control.onFinished = PlayContestEntrance;
            m_SceneManager.TapEnable = false;
            return true;
        }

        void PlayContestEntrance()
        {
            m_Mask.SetActive(true);
            // The dance entry is moved under m_DanceRoot before the pointer is shown over the
            // contest position.
            m_DanceTransform.transform.parent = m_DanceRoot;
            m_RoleGuide = CCGuideManager.Create(m_GuideCanvas);
            m_RoleGuide.ShowHandClick(m_ContestPosition.position);
        }

        bool PlaySkateStoreGuide()
        {
            // Also needs at least one dance entry; the daily-bonus and makeup guides use the same
            // threshold.
            if (!GuideData.GetGuideEnable("guide_skatestore") || recordModel.EnterDanceTime < 1)
            {
                return false;
            }
            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_skatestore");

            control.onFinished = PlayRoleGuide;

            GuideSceneID = TallenorSceneID.SkateShop;
            m_SceneManager.TapEnable = false;
            return true;
        }

        Transform m_DailyButtonOriginRoot;
        bool m_InDailyBonusGuide = false;
        bool PlayDailybonusGuide()
        {
            if (!GuideData.GetGuideEnable("guide_dailybonus_button") || recordModel.EnterDanceTime < 1)
            {
                return false;
            }
            //引导界面上的按键升级之上
            m_DailyButtonOriginRoot = m_DailyBonusButton.parent;
            m_DailyBonusButton.transform.parent = m_DanceRoot;
            // Unlike the other pointers, this one is created under m_DanceRoot instead of the
            // guide canvas.
            m_RoleGuide = CCGuideManager.Create(m_DanceRoot);
            m_RoleGuide.ShowHandClick(m_DailyBonusButton.position);

            m_InDailyBonusGuide = true;
            // Marked finished as soon as it is shown, so it never repeats even if the button is
            // not tapped.
            GuideData.SetGuideFinished("guide_dailybonus_button");
            // A 0-to-1 tween over 5 seconds acts only as a timer, so StopGuide runs 5 seconds
            // later.
            LeanTween.value(gameObject, 0.0f, 1.0f, 5.0f).onComplete = StopGuide;
            TallenorFlurry.LogEvent("FirstTimeFlow_18_Daily_Reward_Impression");
            return true;
        }

        bool PlayMakeupGuide()
        {
            if (!GuideData.GetGuideEnable("guide_map_makeup") || recordModel.EnterDanceTime < 1)
            {
                return false;
            }
            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_makeup");

            control.onFinished = PlayRoleGuide;

            GuideSceneID = TallenorSceneID.Makeup;
            m_SceneManager.TapEnable = false;
            GuideData.SetGuideFinished("guide_map_makeup");

            // Makeup is the last guide to call SetGuideOver; the later guides still check their
            // own flags.
            GuideData.SetGuideOver();//引导到此为止了
            
            return true;
        }

        bool PlayGymGuide()
        {
            if (!GuideData.GetGuideEnable("guide_gym") || recordModel.EnterDanceTime < 2)
            {
                return false;
            }
            // InGuide makes the auto-tip loop exit while this guide is running.
            InGuide = true;
            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_gym");

            control.onGoClick = () =>
                {
                    // The gym guide is marked finished only when go is clicked, so closing the
                    // talk another way leaves it pending.
                    GuideData.SetGuideFinished("guide_gym");
                    
                    GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Invite_Click;
                    TallenorMainController.EnterScene(TallenorSceneID.GYM);
                };

            m_SceneManager.TapEnable = false;
            return true;
        }


        /// <summary>
        /// The story guides need dance counts of 3, 4 and 5, each with its own GuideData flag.
        /// </summary>
        bool PlayStory_003()
        {
            if (!GuideData.GetGuideEnable("guide_story_003") || recordModel.EnterDanceTime < 3)
            {
                return false;
            }
            InGuide = true;
            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_story_003");
            m_SceneManager.TapEnable = false;


            // Ending the talk restores taps, clears InGuide and notifies OnGuideFinished.
            control.onFinished = () =>
                {
                    m_SceneManager.TapEnable = true;
                    InGuide = false;
                    OnGuideFinished();
                };
                


            // Marked finished at start, unlike stories 004 and 005, which are marked only on go
            // click.
            GuideData.SetGuideFinished("guide_story_003");

            return true;
        }

        bool PlayStory_004()
        {
            if (!GuideData.GetGuideEnable("guide_story_004") || recordModel.EnterDanceTime < 4)
            {
                return false;
            }
            InGuide = true;
            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_story_004");
            m_SceneManager.TapEnable = false;

            control.onGoClick = () =>
                {
                    GuideData.SetGuideFinished("guide_story_004");

                    GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Invite_Click;
                    TallenorMainController.EnterScene(TallenorSceneID.Hairsalon);
                    
                };

            return true;
        }

        bool PlayStory_005()
        {
            if (!GuideData.GetGuideEnable("guide_story_005") || recordModel.EnterDanceTime < 5)
            {
                return false;
            }
            InGuide = true;
            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_story_005");
            m_SceneManager.TapEnable = false;


            control.onGoClick = () =>
                {
                    GuideData.SetGuideFinished("guide_story_005");
                    
                    GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Invite_Click;
                    TallenorMainController.EnterScene(TallenorSceneID.Makeup);
                };


            return true;
        }

        bool PlayStory_006()
        {
            // Gated by rankAutoOpen instead of a GuideData flag; it is cleared below, so it plays
            // once each time the flag is set.
            if (recordModel.EnterDanceTime < 6 || !rankAutoOpen)
            {
                return false;
            }
            InGuide = true;
            rankAutoOpen = false;
            TalkGuideControl control = TalkGuideControl.Create();
            control.PlayTalk("guide_map_story_006");
            m_SceneManager.TapEnable = false;


            control.onFinished = () =>
                {
                    m_SceneManager.TapEnable = true;

                    InGuide = false;
                    
                    OnGuideFinished();
                };


            return true;
        }


        Coroutine AutoTipCoroutine;
        CCGuideManager m_AutoTip;
        void ShowMapAutoTip()
        {
            // Created once and reused; later calls only move the hand.
            if (m_AutoTip == null)
            {
                m_AutoTip = CCGuideManager.Create(m_GuideCanvas);
            }
            m_AutoTip.ShowHandClick(m_RolePosition.position);
        }

        void HideMapAutoTip()
        {
            if (m_AutoTip != null)
            {
                m_AutoTip.Hide();
            }
        }

        IEnumerator AutoTip()
        {
            while (true)
            {
                // Each cycle hides the tip, waits 5 seconds, runs the checks, then shows the tip
                // for 2.8 seconds, so it repeats about every 7.8 seconds.
                HideMapAutoTip();
                yield return new WaitForSeconds(5);
                //提示判断条件
                //满足条件则退出
                //不满足则执行 show 
                if (TallenorMainController.isPopupShowing)
                {
                    // Each check below ends the coroutine outright rather than skipping one cycle;
                    // only StartAutoTip restarts it.
                    yield break;
                }

                if (m_SceneManager.mSceneEnterAniming)
                {
                    yield break;
                }

                if (m_SceneManager.mSceneEnterShowed)
                {
                    yield break;
                }

                // No tip is shown while story 003 is still pending.
                if (GuideData.GetGuideEnable("guide_story_003"))
                {
                    yield break;
                }
                if (InGuide)
                {
                    yield break;
                }

                ShowMapAutoTip();
                yield return new WaitForSeconds(2.8f);
            }

        }

        public void StartAutoTip()
        {
            // Stops any previous loop first, so only one auto-tip coroutine runs at a time.
            StopAutoTip();
            AutoTipCoroutine = StartCoroutine(AutoTip());
        }

        public void StopAutoTip()
        {
            if (AutoTipCoroutine != null)
            {
                StopCoroutine(AutoTipCoroutine);
            }
            HideMapAutoTip();
        }


        void ShowMapUI()
        {
            m_MapUIs.ForEach(item => item.gameObject.SetActive(true));
        }

        void HideMapUI()
        {
            m_MapUIs.ForEach(item => item.gameObject.SetActive(false));
        }

        /// <summary>
        /// While dressup is pending, both map UIs and start buttons are hidden; while only contest
        /// is pending, only map UIs are hidden; otherwise nothing changes.
        /// </summary>
        public void HideUI()
        {
            //刚开始的时候 脱装引导后 隐藏界面的所有UI 后续竞技引导只隐藏金币 和 排行榜
            if (GuideData.GetGuideEnable("guide_dressup"))
            {
                //自下而上  返回按键 奖励按键 Strore 按键 去竞技 需要检验竞技引导的开关是否开启或者竞技引导完成  如果开了 appearwithGuide 如果没有开 appear
                foreach (var item in m_MapUIs)
                {
                    item.gameObject.SetActive(false);
                }

                foreach (var item in m_StartBtns)
                {
                    item.SetActive(false);
                }
            }
            else if (GuideData.GetGuideEnable("guide_contest"))
            {
                foreach (var item in m_MapUIs)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }
}
