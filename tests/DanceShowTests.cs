/*
 * Tests for the Dance scene, driven through the TestWorld helpers. Every test first calls Enter,
 * which stores the scene manager, route, camera animator and dancer animator in fields; no helper
 * or assertion may read those fields before Enter runs. ChooseMovesAndStart picks the moves, runs
 * the show for twelve seconds and returns the trick states from the route's notes. The frame loops
 * stop as soon as a popup shows, so each loop bound is only a cap. The theory dispatches the
 * result popup's closed signal without playing a show, so the choice of the next screen is tested
 * on its own.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class DanceShowTests
{
    /// <summary>
    /// These fields stay null until Enter sets them.
    /// </summary>
    GameDanceSceneManage scene;
    DanceRouteManager route;
    Animator player, camera;

    // The Dance scene on the first contest (all slots open with Dancetime bought), its dancer and camera.
    void Enter(bool pDancetime = false)
    {
        // The assignment inside the expression keeps the scene manager and reads its
        // curRouteManager in the same step.
        route = (scene = DanceScene(0, pDancetime)).curRouteManager;
        // Transform.Find returns null when the child is missing, and the chained GetComponent call
        // then throws.
        camera = scene.environment.transform.Find("CameraAnimator").GetComponent<Animator>();
        // The dancer is the current role held by TallenorRoleControl, not an object inside the
        // scene's hierarchy.
        player = Instance<TallenorRoleControl>().CurRole.Animation.animator;
    }

    // Each open slot, in order, gets the first move of its list; then the moves are saved and the show starts.
    List<string> ChooseMovesAndStart()
    {
        ChooseMoves();
        Player.Run(12f);
        // Notes with an empty animState are dropped, so the list holds only trick names in note
        // order; the first test compares it element by element with what the dancer played.
        return route.animEventNote.Select(n => n.animState).Where(t => t != "").ToList();
    }

    [Fact]
    public void TheRunPlaysEachChosenTrickAtItsNoteReachesTheFinishAndRecordsATappedEffect()
    {
        Enter();
        // One frame with a single touch, then release; after this the teaching step must read 1,
        // before any move is chosen.
        Input.SetTouches(new Touch());
        Player.RunFrames(1);
        Input.SetTouches();
        Assert.Equal(1, Instance<GameDanceData>().teachStep);
        List<string> tricks = ChooseMovesAndStart();
        var played = new List<string>();
        bool shortEnding = false;
        // The cap is 1200 frames; the loop ends as soon as the result popup shows.
        for (int i = 0; i < 30 * 40 && !TallenorMainController.isPopupShowing; i++)
        {
            Player.RunFrames(1);
            // The |= operator latches the flag, so one frame in arena_01_02 is enough and later
            // frames cannot clear it.
            shortEnding |= camera.GetCurrentAnimatorStateInfo(0).IsName("arena_01_02");
            // Finds which chosen trick the dancer's animator is in on this frame; the result is
            // null when it is in none of them.
            string state = tricks.FirstOrDefault(t => player.GetCurrentAnimatorStateInfo(0).IsName(t));
            // A state is recorded only when it differs from the last one recorded, so a trick held
            // for many frames counts once; frames A, A, B, B, A record A, B, A.
            if (state != null && (played.Count == 0 || played.Last() != state)) played.Add(state);
            // Partway through the run the interactive effect category is opened and item 1 is
            // tapped, which gives the video record one tapped effect.
            if (i == 30 * 6)
            {
                Press<GameDanceEffectCategoryButton>(b => b.DanceEffectCategoryData.CategoryID == DanceEffectCategory.DanceEffect_Interactive);
                Press<GameDanceEffectInteractiveItemButton>(b => b.DanceEffectItemData.m_Index == 1);
            }
        }

        Assert.Equal(6, played.Count);
        // Without Dancetime four skills are selected, while six trick notes play; the Dancetime
        // test expects eight skills.
        Assert.Equal(4, Instance<GameDanceData>().SelectSkills.Count);
        Assert.True(shortEnding && TallenorMainController.isPopupShowing);
        Assert.Equal(tricks, played);
        Player.RunFrames(1);
        // Single throws unless exactly one effect with index 1 was recorded, so a duplicate or
        // missing tap fails here.
        var tap = Instance<GameVideoRecordModel>().GetLatestPlayerVideoData.m_CurSceneData.danceEffectList.Single(e => e.m_Index == 1);
        Assert.Equal(DanceEffectCategory.DanceEffect_Interactive, tap.m_EffectCategory);
        // The recorded time of the tap must lie between 0.1 and 0.43.
        Assert.InRange(tap.m_Time, 0.1f, 0.43f);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void PauseDuringTheRunFreezesTimeUntilResumeAndBackToMapEntersTheMap()
    {
        Enter();
        ChooseMovesAndStart();
        Player.Run(3f);
        Press("DancePause");
        Player.RunFrames(2);
        // The progress is sampled two frames after the pause press; a further second of run must
        // leave both it and the zero time scale unchanged.
        float at = Instance<GameDanceData>().dancePercent;
        Player.Run(1f);

        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(at, Instance<GameDanceData>().dancePercent);
        Press("Popup_Close");
        Player.RunFrames(2);
        Assert.Equal("DancePausePop", ClosedPopup);
        Assert.Equal(1f, Time.timeScale);

        // The cast reaches PressBack on the concrete service; it must report that it handled the
        // press and reopen the pause, which the zero time scale then shows.
        Assert.True(((BackButtonService)Instance<IBackButtonService>()).PressBack());
        Player.RunFrames(2);
        Assert.Equal(0f, Time.timeScale);
        Press("DancePauseBackMap");
        Player.RunFrames(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Map", SceneManager.LastLoadedScene);
        // The left run is gone with its scene: it is not counted, saves no video and opens nothing over the Map.
        Player.Run(40f);
        Assert.Equal(0, Instance<GameRecordStateModel>().EnterDanceTime);
        Assert.Null(Instance<GameVideoRecordModel>().GetLatestPlayerVideoData);
        Assert.False(TallenorMainController.isPopupShowing);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void AfterTheShowTheSavePopupTheVoteVideoAndTheResultTalkLeadToTheResultPopupAndTheFirstContestLeavesThreeHundredCoins()
    {
        Enter();
        // The video popup is replayed with an empty allVoteUIs array and a VideoPopupClose button;
        // the result prefab is a bare object, so only its arrival is checked.
        Buttons(ReplayPrefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup", "allVoteUIs", new GameObject[0]), "VideoPopupClose");
        Resources.Register("DanceFinal/DanceResultPopup", new GameObject("result").AddComponent<DanceScorePopupManager>().gameObject);
        ChooseMovesAndStart();
        Player.Run(20f);
        // After the show the contest count is 1, and the contest guide is enabled until the result
        // popup arrives.
        Assert.Equal(1, Instance<GameRecordStateModel>().EnterDanceTime);
        Assert.True(GuideData.GetGuideEnable("guide_contest"));

        // This closes the save popup, answers the result talk and waits until the vote video is
        // playing.
        Press("Popup_Close");
        Player.Run(1.5f);
        Press("Talk_ok");
        Player.Run(2f);
        Player.Run(3f);
        Assert.True(Instance<GameVideoRecordModel>().isPlayingVideo);
        Press("VideoPopupClose");
        Player.Run(0.5f);
        Assert.Equal("DanceVideoPopup", ClosedPopup);
        // This waits at most 300 frames for the result popup to appear.
        for (int i = 0; i < 30 * 10 && Object.FindObjectOfType<DanceScorePopupManager>() == null; i++) Player.RunFrames(1);

        Assert.NotNull(Object.FindObjectOfType<DanceScorePopupManager>());
        Assert.False(GuideData.GetGuideEnable("guide_contest"));
        Assert.Empty(Player.Errors);
        // Leaving for the Map after the first contest (the result prefab here is bare, so only the coins count).
        Instance<TallenorPopupClosedSignal>().Dispatch("Rateus");
        Player.RunFrames(1);
        Assert.Equal("Map", SceneManager.LastLoadedScene);
        Assert.Equal(300, Instance<GameGLDControl>().RoleProfileUnit.MainRoleCurrencyAmount);
    }

    [Fact]
    public void WithDancetimeEverySlotGetsAMoveAndTheFullEndingPlays()
    {
        Enter(true);
        ChooseMovesAndStart();
        bool ending = false;
        for (int i = 0; i < 30 * 50 && !TallenorMainController.isPopupShowing; i++)
        {
            Player.RunFrames(1);
            ending |= camera.GetCurrentAnimatorStateInfo(0).IsName("End");
        }

        // With Dancetime all eight slots hold a skill, against four without it.
        Assert.Equal(8, Instance<GameDanceData>().SelectSkills.Count);
        Assert.True(ending && TallenorMainController.isPopupShowing);
        Assert.Empty(Player.Errors);
    }

    // Closing the result popup: on an even contest count the offer (while nothing was bought) comes before
    // rate-us, on an odd count rate-us comes first and the offer only when rate-us is never shown; else the map.
    [Theory]
    [InlineData(1, false, false, "Panel_RateUSPop")]
    [InlineData(1, true, false, "Panel_SpecialOffer")]
    [InlineData(1, true, true, "Map")]
    [InlineData(2, false, false, "Panel_SpecialOffer")]
    [InlineData(2, false, true, "Panel_RateUSPop")]
    [InlineData(2, true, true, "Map")]
    public void AfterTheResultRateUsOrTheOfferFollowsByContestCount(int pContest, bool pNeverRate, bool pBought, string pNext)
    {
        Enter();
        // These are bare objects, so any popup the code opens from them can be found only by its
        // name.
        Resources.Register("Panel_RateUSPop", new GameObject("Panel_RateUSPop"));
        Resources.Register("Panel_SpecialOffer", new GameObject("Panel_SpecialOffer"));
        Instance<GameRecordStateModel>().EnterDanceTime = pContest;
        ((RateUsService)Instance<IRateUsService>()).NeverShow = pNeverRate;
        // The NoAds purchase is the purchase each row's pBought flag stands for.
        if (pBought) Inventory.RecordPurchase(Instance<ITallenorStoreConfigData>().GetStoreKey(TallenorStoreID.NoAds));

        Instance<TallenorPopupClosedSignal>().Dispatch("DanceResultPopup");
        Player.RunFrames(1);

        // GameObject.Find looks for the name Unity gives an instantiated copy, the prefab name
        // plus (Clone); when no copy exists the last loaded scene is compared instead, which is
        // how the Map rows pass.
        Assert.Equal(pNext, GameObject.Find(pNext + "(Clone)") != null ? pNext : SceneManager.LastLoadedScene);
        Assert.Empty(Player.Errors);
    }
}
