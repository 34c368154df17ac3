using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

public class DanceShowTests
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    string closed;
    GameDanceSceneManage scene;
    DanceRouteManager route;
    Animator player, camera;

    static T I<T>() => TallenorRoot.GetInstance<T>();

    static T G<T>(object pView, string pField) => (T)pView.GetType().GetField(pField, Fields).GetValue(pView);

    static GameObject Child(Component pParent, string pName)
    {
        var go = new GameObject(pName);
        go.transform.SetParent(pParent.transform, false);
        return go;
    }

    static PointerEventData Click => new PointerEventData(EventSystem.current);

    static T Add<T>(Component pParent, string pName) where T : Component => Child(pParent, pName).AddComponent<T>();

    // The given fields are set (a null one stays empty); each other empty serialized GameObject/component field
    // of the view's own class (only GameObject/Transform ones when pPlain) gets a child, as the prefab holds.
    static T Fill<T>(T pView, bool pPlain = false, params object[] pSet) where T : Component
    {
        for (int i = 0; i < pSet.Length; i += 2) pView.GetType().GetField((string)pSet[i], Fields).SetValue(pView, pSet[i + 1]);
        foreach (FieldInfo f in pView.GetType().GetFields(Fields | BindingFlags.DeclaredOnly))
        {
            System.Type t = f.FieldType;
            if (f.GetValue(pView) != null || pSet.Contains(f.Name) || !(t == typeof(GameObject) || (pPlain ? t == typeof(Transform) : typeof(Component).IsAssignableFrom(t))) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
            var go = Child(pView, f.Name);
            f.SetValue(pView, t == typeof(GameObject) ? (object)go : t == typeof(Transform) ? go.transform : go.AddComponent(t));
        }
        return pView;
    }

    static T Prefab<T>(string pPath, params object[] pSet) where T : Component
    {
        var go = new GameObject(pPath);
        Resources.Register(pPath, go);
        return Fill(go.AddComponent<T>(), false, pSet);
    }

    static void Press(string pName) => Tap<TallenorUINormalButton>(b => b.name == pName);

    static void Tap<T>(System.Func<T, bool> pWhich) where T : TallenorUINormalButton
    {
        foreach (T b in Object.FindObjectsOfType<T>().Where(pWhich)) b.OnPointerClick(Click);
    }

    static void Buttons(Component pParent, params string[] pNames)
    {
        foreach (string n in pNames) Add<TallenorUINormalButton>(pParent, n);
    }

    static RuntimeAnimatorController Controller(params string[] pExits)
    {
        var c = new RuntimeAnimatorController();
        for (int i = 0; i < pExits.Length; i++) c.exitTransitions[pExits[i]] = "idle";
        return c;
    }

    // The Dance scene as it holds it, on the first contest: the rigs of the dancer, camera and route, route 0 on
    // the stage (all slots open with Dancetime bought), the camera with its flashes, the UI and the popups.
    void Enter(bool pDancetime = false)
    {
        TestWorld.Reset();
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);
        if (pDancetime) Inventory.RecordPurchase(I<ITallenorStoreConfigData>().GetStoreKey(TallenorStoreID.Dancetime));
        I<TallenorPopupClosedSignal>().AddListener(k => closed = k);
        TallenorMainController.EnterScene(TallenorSceneID.Dance);
        Add<ParticleSystem>(new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>(), "flash");
        Prefab<DancePlayEffectControl>("DancePlayEffectControl");
        Buttons(Prefab<GameDanceVideoSavePopup>("DanceFinal/DanceVideoSaveUIPrefab", "popupKey", "DanceVideoSave"), "Popup_Close");
        Buttons(Prefab<GameDancePausePopup>("DanceEffect/DancePausePanelPrefab", "popupKey", "DancePausePop"), "DancePauseBackMap", "Popup_Close");
        Prefab<FinishStarManeger>("SkillLevelPopup").rootParent = null;

        var go = new GameObject("GameDanceSceneManage");
        (scene = go.AddComponent<GameDanceSceneManage>()).musicControl = go.AddComponent<GameMusicControl>();
        scene.curRouteManager = route = Add<DanceRouteManager>(Child(scene, "stageParent").transform, "route");
        scene.stageParent = route.transform.parent.gameObject;
        route.curRouteAnim = route.curCamAnim = Controller();
        route.curRouteAnim.animationClips = new[] { new AnimationClip { name = "start", length = 967 / 30f } };
        route.bulletPointParents = new[] { Child(route, "bullet"), Child(route, "bullet") };
        foreach (var b in route.bulletPointParents) Child(b.transform, "point");
        var env = (scene.environment = Child(scene, "environment")).transform;
        Child(env, "SkateboardParent");
        Add<Animator>(env, "BulletCamAnimtor");
        camera = Rigs(env);
        scene.entryCamAnim = Controller("show_05", "Blend Tree");
        scene.countDownSprites = new Sprite[2];
        scene.countDownImage = Add<Image>(Child(scene, "countDown").transform, "image");
        Add<Projector>(scene.shadowControl = Add<CommonShadowControl>(scene, "shadow"), "projector");
        Fill(scene);
        Buttons(G<GameObject>(Fill(G<GameDanceUIControl>(scene, "m_DanceUIControl"), false, "m_ShadowControl", scene.shadowControl), "m_PauseBtn").transform, "DancePause");
        Buttons(G<GameObject>(Fill(G<GameTalkControl>(scene, "m_TalkControl")), "m_BtnOkObj").transform, "Talk_ok");
        Fill(G<GameDanceStageUIControl>(scene, "DanceStageUIControl"), true);
        var scroll = Add<ScrollRect>(scene, "scroll");
        scroll.content = Add<GridLayoutGroup>(scroll, "grid").GetComponent<RectTransform>();
        Buttons(Fill(G<GameDanceSelectDanceUIControl>(scene, "DanceSkillUIControl"), true, "m_StageParent", scene.stageParent,
            "m_SkillScroll", scroll.gameObject.AddComponent<TallenorScrollControl>(), "m_PreviewWindow", scene.previewWindow), "SkillDone");
        Player.Run(3f);
        player = I<TallenorRoleControl>().CurRole.Animation.animator;
    }

    // Each open slot, in order, gets the first move of its list; then the moves are saved and the show starts.
    List<string> ChooseMoves()
    {
        foreach (GameDanceSelectSkillItemButton slot in Object.FindObjectsOfType<GameDanceSelectSkillItemButton>().Where(s => !s.isLock))
        {
            slot.OnPointerClick(Click);
            Player.RunFrames(1);
            Tap<GameDanceSkillListItemButton>(b => b.DanceSkillData.m_Index == 0);
        }
        Press("SkillDone");
        Player.Run(12f);
        return route.animEventNote.Select(n => n.animState).Where(t => t != "").ToList();
    }

    [Fact]
    public void TheRunPlaysEachChosenTrickAtItsNoteReachesTheFinishAndRecordsATappedEffect()
    {
        Enter();
        FingerGestures.FireEvent(new FingerDownEvent());
        Assert.Equal(1, I<GameDanceData>().teachStep);
        List<string> tricks = ChooseMoves();
        var played = new List<string>();
        for (int i = 0; i < 30 * 40 && !TallenorMainController.isPopupShowing; i++)
        {
            Player.RunFrames(1);
            string state = tricks.FirstOrDefault(t => player.GetCurrentAnimatorStateInfo(0).IsName(t));
            if (state != null && (played.Count == 0 || played.Last() != state)) played.Add(state);
            if (i == 30 * 6)
            {
                Tap<GameDanceEffectCategoryButton>(b => b.DanceEffectCategoryData.CategoryID == DanceEffectCategory.DanceEffect_Interactive);
                Tap<GameDanceEffectInteractiveItemButton>(b => b.DanceEffectItemData.m_Index == 1);
            }
        }

        Assert.Equal(6, played.Count);
        Assert.Equal(tricks, played);
        Player.RunFrames(1);
        var tap = I<GameVideoRecordModel>().GetLatestPlayerVideoData.m_CurSceneData.danceEffectList.Single(e => e.m_Index == 1);
        Assert.Equal(DanceEffectCategory.DanceEffect_Interactive, tap.m_EffectCategory);
        Assert.InRange(tap.m_Time, 0.1f, 0.43f);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void PauseDuringTheRunFreezesTimeUntilResumeAndBackToMapEntersTheMap()
    {
        Enter();
        ChooseMoves();
        Player.Run(3f);
        Press("DancePause");
        Player.RunFrames(2);
        float at = I<GameDanceData>().dancePercent;
        Player.Run(1f);

        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(at, I<GameDanceData>().dancePercent);
        Press("Popup_Close");
        Player.RunFrames(2);
        Assert.Equal("DancePausePop", closed);
        Assert.Equal(1f, Time.timeScale);

        Assert.True(((BackButtonService)I<IBackButtonService>()).PressBack());
        Player.RunFrames(2);
        Assert.Equal(0f, Time.timeScale);
        Press("DancePauseBackMap");
        Player.RunFrames(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Map", SceneManager.LastLoadedScene);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void AfterTheShowTheSavePopupTheVoteVideoAndTheResultTalkLeadToTheResultPopup()
    {
        Enter();
        VotePrefab();
        Resources.Register("DanceFinal/DanceResultPopup", new GameObject("result").AddComponent<DanceScorePopupManager>().gameObject);
        ChooseMoves();
        Player.Run(20f);
        Assert.Equal(1, I<GameRecordStateModel>().EnterDanceTime);
        Assert.True(GuideData.GetGuideEnable("guide_contest"));

        Press("Popup_Close");
        Player.Run(1.5f);
        Press("Talk_ok");
        Player.Run(2f);
        Player.Run(3f);
        Assert.True(I<GameVideoRecordModel>().isPlayingVideo);
        Press("VideoPopupClose");
        Player.Run(0.5f);
        Assert.Equal("DanceVideoPopup", closed);
        for (int i = 0; i < 30 * 10 && Object.FindObjectOfType<DanceScorePopupManager>() == null; i++) Player.RunFrames(1);

        Assert.NotNull(Object.FindObjectOfType<DanceScorePopupManager>());
        Assert.False(GuideData.GetGuideEnable("guide_contest"));
        Assert.Empty(Player.Errors);
    }

    // The rival's clip popup as its prefab holds it, with the five routes and the scene base it builds from.
    static void VotePrefab()
    {
        for (int i = 0; i < 5; i++)
        {
            var route = Prefab<DanceRouteManager>("skatepark_route_00" + (i + 1));
            route.curRouteIndex = i;
            route.curRouteAnim = route.curCamAnim = Controller();
            route.bulletPointParents = new GameObject[10];
            for (int j = 0; j < 10; j++) Child((route.bulletPointParents[j] = Child(route, "bullet")).transform, "point");
        }
        Add<Projector>(Prefab<CommonShadowControl>("dance_scene_base"), "projector");
        var popup = Prefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup", "curRouteManager", null, "allVoteUIs", new GameObject[0]);
        Buttons(popup, "VideoPopupClose");
        Rigs(popup.environment.transform);
    }

    // The route rig (facing) and the camera rig (position, look-at focus); returns the camera's animator.
    static Animator Rigs(Transform pEnv)
    {
        Child(Add<Animator>(pEnv, "RouteAnimator"), "facing");
        var cam = Add<Animator>(pEnv, "CameraAnimator");
        Child(cam, "pos");
        Child(cam, "focus");
        return cam;
    }

    [Theory]
    [InlineData(false, "arena_01_02")]
    [InlineData(true, "End")]
    public void TheShortEndingPlaysWhenFewerMovesThanRouteSlotsWereChosen(bool pDancetime, string pEnding)
    {
        Enter(pDancetime);
        ChooseMoves();
        bool ending = false;
        for (int i = 0; i < 30 * 50 && !TallenorMainController.isPopupShowing; i++)
        {
            Player.RunFrames(1);
            ending |= camera.GetCurrentAnimatorStateInfo(0).IsName(pEnding);
        }

        Assert.Equal(pDancetime ? 8 : 4, I<GameDanceData>().SelectSkills.Count);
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
        Resources.Register("Panel_RateUSPop", new GameObject("Panel_RateUSPop"));
        Resources.Register("Panel_SpecialOffer", new GameObject("Panel_SpecialOffer"));
        I<GameRecordStateModel>().EnterDanceTime = pContest;
        ((RateUsService)I<IRateUsService>()).NeverShow = pNeverRate;
        if (pBought) Inventory.RecordPurchase(I<ITallenorStoreConfigData>().GetStoreKey(TallenorStoreID.NoAds));

        I<TallenorPopupClosedSignal>().Dispatch("DanceResultPopup");
        Player.RunFrames(1);

        Assert.Equal(pNext, GameObject.Find(pNext + "(Clone)") != null ? pNext : SceneManager.LastLoadedScene);
        Assert.Empty(Player.Errors);
    }
}
