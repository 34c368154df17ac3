using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

public class IntroTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static Animator AnimatorWithTwoChildren(string name)
    {
        Animator animator = new GameObject(name).AddComponent<Animator>();
        Child(animator.gameObject, "child0");
        Child(animator.gameObject, "child1");
        return animator;
    }

    static void Tap(Component button)
    {
        button.GetComponent<TallenorUINormalButton>().OnPointerClick(new PointerEventData(EventSystem.current));
        Player.RunFrames(1);
    }

    // The game's boot, then the intro scene's objects and the prefabs the intro loads.
    static GameIntroSceneManager BootIntro(bool later)
    {
        TestWorld.Reset();
        TallenorRoot.Init();
        if (later)
            TallenorRoot.GetInstance<GameRecordStateModel>().SetData(GameGlobalData.introEnterKey, true);
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);

        GameObject effects = new GameObject("DancePlayEffectControl");
        effects.AddComponent<DancePlayEffectControl>();
        Resources.Register("DancePlayEffectControl", effects);
        GameObject picker = new GameObject("GameSelectRolePopup");
        picker.AddComponent<GameSelectRolePopup>().popupKey = "selectrolecharacter";
        for (int i = 0; i < 2; i++)
        {
            GameObject button = Child(picker, "Role_" + i);
            Child(button, "name").AddComponent<Text>();
            button.AddComponent<Image>();
            button.AddComponent<GameIntroSelectRoleButton>().mIndex = i;
        }
        Child(picker, "Common_Ok").AddComponent<TallenorUINormalButton>();
        Resources.Register("GameSelectRolePopup", picker);

        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Animator cameraAnimator = AnimatorWithTwoChildren("CameraAnimator");
        RuntimeAnimatorController flyIn = new RuntimeAnimatorController();
        flyIn.exitTransitions["show_03"] = "idle";
        cameraAnimator.runtimeAnimatorController = flyIn;
        DanceRouteManager route = new GameObject("Route").AddComponent<DanceRouteManager>();
        route.curRouteAnim = new RuntimeAnimatorController();
        route.curCamAnim = new RuntimeAnimatorController();
        route.bulletPointParents = new GameObject[0];
        CommonShadowControl shadow = new GameObject("Shadow").AddComponent<CommonShadowControl>();
        Child(shadow.gameObject, "Projector").AddComponent<Projector>().material = new Material(Shader.Find("Projector/Light"));

        GameIntroSceneManager intro = new GameObject("IntroSceneManager").AddComponent<GameIntroSceneManager>();
        intro.cameraAnimtor = cameraAnimator;
        intro.routeAnimtor = AnimatorWithTwoChildren("RouteAnimator");
        Set(intro, "m_SelectRoleParent", new GameObject("SelectRoleParent").transform);
        Set(intro, "curRouteManager", route);
        Set(intro, "shadowControl", shadow);
        return intro;
    }

    [Fact]
    public void FirstLaunchPicksARoleRunsTheDemoThenTheMentorTalksAndTheMapOpens()
    {
        GameIntroSceneManager intro = BootIntro(false);
        Player.Run(2f);
        GameSelectRolePopup picker = Object.FindObjectOfType<GameSelectRolePopup>();
        Assert.NotNull(picker);
        GameIntroSelectRoleButton hipHop = picker.GetComponentsInChildren<GameIntroSelectRoleButton>().Single(b => b.mIndex == 1);
        Assert.Equal("Vicky", hipHop.nameText.text);

        Tap(hipHop);
        Assert.True(hipHop.selected);
        Tap(picker.transform.Find("Common_Ok"));

        GameGlobalData data = TallenorRoot.GetInstance<GameGlobalData>();
        Assert.True(data.recordStateModel.HasKey(GameGlobalData.introEnterKey));
        Assert.Equal(GameRoleID.HipHop, data.curRole);
        Assert.Equal("Vicky", data.curRoleInfos.name);
        Assert.Equal(GameRoleID.HipHop, new GameRecordStateModel().CurrentRoleID);

        Player.RunFrames(10);
        Assert.NotNull(Object.FindObjectOfType<DanceAnimAudioControl>());
        Player.Run(4f);
        Assert.True(intro.routeAnimtor.GetCurrentAnimatorStateInfo(0).IsName("arena_01_02"));
        Assert.NotNull(GameObject.Find("metor"));
        for (int i = 0; i < 4; i++)
        {
            TalkGuideControl talk = Object.FindObjectOfType<TalkGuideControl>();
            Assert.Equal(GameLocalization.Get("intro_talk_00" + (i + 1)), talk.GetComponentInChildren<Text>(true).text);
            talk.OnPointerClick(new PointerEventData(EventSystem.current));
            Player.RunFrames(1);
        }
        Player.Run(3.5f);

        Assert.Equal("Map", SceneManager.LastLoadedScene);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void RulesTheIntroRestsOn()
    {
        // A later launch skips the picker and goes straight to the demo run.
        BootIntro(true);
        Player.RunFrames(12);
        Assert.Null(Object.FindObjectOfType<GameSelectRolePopup>());
        Assert.NotNull(Object.FindObjectOfType<DanceAnimAudioControl>());

        // The run's controller keeps only the phase clips marked.
        RuntimeAnimatorController template = new RuntimeAnimatorController();
        template.animationClips = new[] { "arena_run", "arena_jump01", "arena_dance01" }.Select(n => new AnimationClip { name = n }).ToArray();
        RuntimeAnimatorController play = new RuntimeAnimatorController();
        play.animationClips = new[] { "arena_jump01", "arena_dance01" }.Select(n => new AnimationClip { name = n, length = 2f }).ToArray();
        Resources.Register("Animator/testAnim", template);
        Resources.Register("Animator/testAnim_play", play);
        CommonRuntimeAnimControl anim = CommonRuntimeAnimControl.InitOverrideAnim("Animator/testAnim", new GameObject("model").AddComponent<Animator>());
        anim.InitAnimControl(anim.dancePlayAnimCtrl);
        anim.SetAnimClip("arena_jump01");
        anim.CleanNoUseAnimClip();
        Assert.Same(play.animationClips[0], anim.animController["arena_jump01"]);
        Assert.Same(template.animationClips[2], anim.animController["arena_dance01"]);
        Assert.Same(template.animationClips[0], anim.animController["arena_run"]);

        // A move's clips go to the notes of its slot, in order.
        DanceRouteManager route = Object.FindObjectOfType<DanceRouteManager>();
        GameSkillsData grind = new GameSkillsData { m_TargetAnis = new List<string> { "arena_banister010", "arena_banister012" } };
        List<RouteEventNote> copies = route.GetRouteEventsByIndex(grind, 1);
        Assert.Equal(new[] { "arena_banister010", "arena_banister012" }, copies.Select(n => n.animState));
        Assert.Equal(new[] { 134 / 967f, 192 / 967f }, copies.Select(n => n.startPercent));
        route.SetSelectSkillToRoute(grind, 1);
        Assert.Equal(copies.Select(n => n.animState), route.animEventNote.Where(n => n.danceMoveIndex == 1).Select(n => n.animState));
        Assert.Empty(Player.Errors);
    }
}
