using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helpers: a fresh saved-data folder and an empty engine world for each test, the game's boot, and the scene
// and prefab parts the tests build as the game's scenes and prefabs hold them.
public static class TestWorld
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // The key of the popup closed last since the boot.
    public static string ClosedPopup;

    public static string Reset()
    {
        // The last test's objects are destroyed (and save) before the data folder changes.
        Player.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        return dir;
    }

    // The game's boot: the main controller builds the context and enters the first scene.
    public static void Boot()
    {
        Reset();
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);
        ClosedPopup = null;
        Instance<TallenorPopupClosedSignal>().AddListener(pKey => ClosedPopup = pKey);
    }

    public static T Instance<T>() => TallenorRoot.GetInstance<T>();

    public static PointerEventData Tap() => new PointerEventData(EventSystem.current);

    // Taps each button of the kind that matches / of that name, in the world or under pRoot.
    public static void Press<T>(Func<T, bool> pWhich, Component pRoot = null) where T : TallenorUINormalButton
    {
        foreach (T button in (pRoot == null ? UnityEngine.Object.FindObjectsOfType<T>() : pRoot.GetComponentsInChildren<T>()).Where(pWhich)) button.OnPointerClick(Tap());
    }

    public static void Press(string pName, Component pRoot = null) => Press<TallenorUINormalButton>(pButton => pButton.name == pName, pRoot);

    static FieldInfo Field(object pTarget, string pField)
    {
        for (Type type = pTarget.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(pField, Fields);
            if (field != null) return field;
        }
        throw new ArgumentException(pField);
    }

    public static T Get<T>(object pTarget, string pField) => (T)Field(pTarget, pField).GetValue(pTarget);

    // Sets the fields given as name, value pairs.
    public static T Set<T>(T pTarget, params object[] pFields)
    {
        for (int i = 0; i < pFields.Length; i += 2) Field(pTarget, (string)pFields[i]).SetValue(pTarget, pFields[i + 1]);
        return pTarget;
    }

    public static GameObject Child(Component pParent, string pName)
    {
        GameObject child = new GameObject(pName);
        child.transform.SetParent(pParent == null ? null : pParent.transform, false);
        return child;
    }

    public static GameObject Child(GameObject pParent, string pName) => Child(pParent.transform, pName);

    // A child (a root object without a parent) holding the component (a Transform: its own), with the fields set.
    public static T Add<T>(Component pParent, string pName, params object[] pFields) where T : Component
    {
        GameObject child = Child(pParent, pName);
        return Set(child.GetComponent<T>() ?? child.AddComponent<T>(), pFields);
    }

    public static T Add<T>(GameObject pParent, string pName, params object[] pFields) where T : Component => Add<T>(pParent.transform, pName, pFields);

    public static void Buttons(Component pParent, params string[] pNames)
    {
        foreach (string name in pNames) Add<TallenorUINormalButton>(pParent, name);
    }

    // The given fields are set (a null one stays empty); each other empty serialized GameObject/component field of the
    // view's own class (only GameObject/Transform ones when pPlain) gets a child, as the prefab holds.
    public static T Fill<T>(T pView, bool pPlain = false, params object[] pSet) where T : Component
    {
        Set(pView, pSet);
        foreach (FieldInfo field in pView.GetType().GetFields(Fields))
        {
            Type type = field.FieldType;
            if (field.GetValue(pView) != null || pSet.Contains(field.Name) || !(type == typeof(GameObject) || (pPlain ? type == typeof(Transform) : typeof(Component).IsAssignableFrom(type))) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false))) continue;
            GameObject child = Child(pView, field.Name);
            field.SetValue(pView, type == typeof(GameObject) ? (object)child : type == typeof(Transform) ? child.transform : child.AddComponent(type));
        }
        return pView;
    }

    public static T Prefab<T>(string pPath, params object[] pSet) where T : Component
    {
        GameObject prefab = new GameObject(pPath);
        Resources.Register(pPath, prefab);
        return Fill(prefab.AddComponent<T>(), false, pSet);
    }

    public static Camera MainCamera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

    // The star popup an activity's progress opens.
    public static FinishStarManeger SkillLevelPopup() => Prefab<FinishStarManeger>("SkillLevelPopup", "rootParent", null);

    // A controller whose given states pass to "idle" when their clip ends.
    public static RuntimeAnimatorController Controller(params string[] pExits)
    {
        RuntimeAnimatorController controller = new RuntimeAnimatorController();
        foreach (string state in pExits) controller.exitTransitions[state] = "idle";
        return controller;
    }

    public static TallenorScrollControl Scroll(Component pParent)
    {
        ScrollRect scroll = Add<ScrollRect>(pParent, "Scroll");
        scroll.content = Add<GridLayoutGroup>(scroll, "Grid").GetComponent<RectTransform>();
        return scroll.gameObject.AddComponent<TallenorScrollControl>();
    }

    // The route rig (facing) and the camera rig (position, look-at focus); returns the camera's animator.
    public static Animator Rigs(Component pEnvironment)
    {
        Child(Add<Animator>(pEnvironment, "RouteAnimator"), "facing");
        Animator camera = Add<Animator>(pEnvironment, "CameraAnimator");
        Child(camera, "pos");
        Child(camera, "focus");
        return camera;
    }

    // A replay popup's prefab (the given fields set) with its environment's rigs, and the parts replays build from:
    // the five routes, the scene base with its stage shadow and the effects.
    public static T ReplayPrefab<T>(string pPath, params object[] pSet) where T : Component
    {
        for (int i = 0; i < 5; i++)
        {
            DanceRouteManager route = Prefab<DanceRouteManager>("skatepark_route_00" + (i + 1));
            route.curRouteIndex = i;
            route.curRouteAnim = route.curCamAnim = Controller();
            route.bulletPointParents = new GameObject[10];
            for (int j = 0; j < 10; j++) Child(route.bulletPointParents[j] = Child(route, "bullet"), "point");
        }
        Add<Projector>(Prefab<CommonShadowControl>("dance_scene_base"), "projector");
        Prefab<DancePlayEffectControl>("DancePlayEffectControl");
        T popup = Prefab<T>(pPath, new object[] { "curRouteManager", null }.Concat(pSet).ToArray());
        Rigs(Get<GameObject>(popup, "environment").transform);
        return popup;
    }

    // The Dance scene as it holds it, entered after pContest contests: the rigs of the dancer, camera and route,
    // route 0 on the stage, the stage design UI under its UI camera with the floor models, the move selection, the
    // camera with its flashes, the dance UI, the talk and the popups.
    public static GameDanceSceneManage DanceScene(int pContest = 0, bool pDancetime = false)
    {
        Boot();
        if (pDancetime) Inventory.RecordPurchase(Instance<ITallenorStoreConfigData>().GetStoreKey(TallenorStoreID.Dancetime));
        Instance<GameRecordStateModel>().EnterDanceTime = pContest;
        TallenorMainController.EnterScene(TallenorSceneID.Dance);
        Add<ParticleSystem>(MainCamera(), "flash");
        Prefab<DancePlayEffectControl>("DancePlayEffectControl");
        Buttons(Prefab<GameDanceVideoSavePopup>("DanceFinal/DanceVideoSaveUIPrefab", "popupKey", "DanceVideoSave"), "Popup_Close");
        Buttons(Prefab<GameDancePausePopup>("DanceEffect/DancePausePanelPrefab", "popupKey", "DancePausePop"), "DancePauseBackMap", "Popup_Close");
        SkillLevelPopup();
        for (int i = 1; i <= 5; i++) Prefab<GameDanceStageItemTag>("skatepark_track_00" + i);

        GameObject root = new GameObject("GameDanceSceneManage");
        GameDanceSceneManage scene = root.AddComponent<GameDanceSceneManage>();
        scene.musicControl = root.AddComponent<GameMusicControl>();
        DanceRouteManager route = scene.curRouteManager = Add<DanceRouteManager>(scene.stageParent = Child(scene, "stageParent"), "route");
        route.curRouteAnim = route.curCamAnim = Controller();
        route.curRouteAnim.animationClips = new[] { new AnimationClip { name = "start", length = 967 / 30f } };
        route.bulletPointParents = new[] { Child(route, "bullet"), Child(route, "bullet") };
        foreach (GameObject bullet in route.bulletPointParents) Child(bullet, "point");
        Transform environment = (scene.environment = Child(scene, "environment")).transform;
        Child(environment, "SkateboardParent");
        Add<Animator>(environment, "BulletCamAnimtor");
        Rigs(environment);
        scene.entryCamAnim = Controller("show_05", "Blend Tree");
        scene.countDownSprites = new Sprite[2];
        scene.countDownImage = Add<Image>(Child(scene, "countDown"), "image");
        Add<Projector>(scene.shadowControl = Add<CommonShadowControl>(scene, "shadow"), "projector");
        GameDanceStageUIControl stage = Add<GameDanceStageUIControl>(Add<Camera>(scene, "UICamera"), "StageUI");
        Fill(scene, false, "DanceStageUIControl", stage);
        Buttons(Get<GameObject>(Fill(Get<GameDanceUIControl>(scene, "m_DanceUIControl"), false, "m_ShadowControl", scene.shadowControl), "m_PauseBtn").transform, "DancePause");
        Buttons(Get<GameObject>(Fill(Get<GameTalkControl>(scene, "m_TalkControl")), "m_BtnOkObj").transform, "Talk_ok");

        Fill(stage, true, "musicControl", scene.musicControl, "stageParent", scene.stageParent, "m_CategoryScroll", Scroll(stage), "m_ItemScroll", Scroll(stage),
            "m_NextBtn", Add<GameDanceNextButton>(stage, "StageDone"));
        foreach (string parent in new[] { "m_BGParent", "m_FloorParent", "m_RouteParent", "m_AudioParent" }) Get<Transform>(stage, parent).SetParent(scene.stageParent.transform, false);
        stage.modelParticels = Enumerable.Range(0, 3).Select(i => Add<ParticleSystem>(stage, "Particle")).ToArray();
        Add<Image>(stage.lineRenderParent, "RouteImage");
        stage.lockPointUI = Resources.Load<Sprite>("lock");
        stage.unLockPointUI = Resources.Load<Sprite>("unlock");
        Buttons(Fill(Get<GameDanceSelectDanceUIControl>(scene, "DanceSkillUIControl"), true, "m_StageParent", scene.stageParent,
            "m_SkillScroll", Scroll(scene), "m_PreviewWindow", scene.previewWindow), "SkillDone", "BackStage");
        Player.Run(3f);
        return scene;
    }

    // Each open slot (the last first when pLastSlotFirst) gets the move of its list with that index; then SkillDone saves them.
    public static void ChooseMoves(int pMoveIndex = 0, bool pLastSlotFirst = false)
    {
        var slots = UnityEngine.Object.FindObjectsOfType<GameDanceSelectSkillItemButton>().Where(pSlot => !pSlot.isLock);
        foreach (GameDanceSelectSkillItemButton slot in pLastSlotFirst ? slots.Reverse() : slots)
        {
            slot.OnPointerClick(Tap());
            Player.RunFrames(1);
            Press<GameDanceSkillListItemButton>(pItem => pItem.DanceSkillData.m_Index == pMoveIndex);
        }
        Press("SkillDone");
    }
}
