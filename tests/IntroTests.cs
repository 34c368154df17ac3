/*
 * Tests for the intro. BootIntro boots the game and builds the intro scene by hand; when its flag
 * is true, introEnterKey is recorded first, which stands for a later launch. The first test picks
 * a role, follows the demo run and four mentor talk lines, and ends in the Map. The second test
 * checks that a later launch skips the role picker, and that CleanNoUseAnimClip keeps a play clip
 * only for the clip that was set.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class IntroTests
{
    static Animator AnimatorWithTwoChildren(string name)
    {
        Animator animator = new GameObject(name).AddComponent<Animator>();
        Child(animator, "child0");
        Child(animator, "child1");
        return animator;
    }

    static void TapAndStep(Component button)
    {
        // The button is tapped through its TallenorUINormalButton and one frame then runs, so the
        // tap takes effect before the next assertion.
        button.GetComponent<TallenorUINormalButton>().OnPointerClick(Tap());
        Player.RunFrames(1);
    }

    // The game's boot, then the intro scene's objects and the prefabs the intro loads.
    static GameIntroSceneManager BootIntro(bool later)
    {
        TestWorld.Reset();
        TallenorRoot.Init();
        if (later)
            Instance<GameRecordStateModel>().SetData(GameGlobalData.introEnterKey, true);
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);

        // Registers the prefabs the intro loads: the effect control and the role picker with two
        // role buttons, indexes 0 and 1, each with a name Text, plus a Common_Ok button.
        Prefab<DancePlayEffectControl>("DancePlayEffectControl");
        GameSelectRolePopup picker = Prefab<GameSelectRolePopup>("GameSelectRolePopup", "popupKey", "selectrolecharacter");
        for (int i = 0; i < 2; i++)
        {
            Image button = Add<Image>(picker, "Role_" + i);
            Add<Text>(button, "name");
            button.gameObject.AddComponent<GameIntroSelectRoleButton>().mIndex = i;
        }
        Buttons(picker, "Common_Ok");

        MainCamera();
        Animator cameraAnimator = AnimatorWithTwoChildren("CameraAnimator");
        // The camera animator gets a controller with a show_03 state; the route shares a single
        // controller for the route and camera animations and has no bullet points.
        cameraAnimator.runtimeAnimatorController = Controller("show_03");
        DanceRouteManager route = new GameObject("Route").AddComponent<DanceRouteManager>();
        route.curRouteAnim = route.curCamAnim = Controller();
        route.bulletPointParents = new GameObject[0];
        CommonShadowControl shadow = new GameObject("Shadow").AddComponent<CommonShadowControl>();
        Add<Projector>(shadow, "Projector").material = new Material(Shader.Find("Projector/Light"));

        GameIntroSceneManager intro = new GameObject("IntroSceneManager").AddComponent<GameIntroSceneManager>();
        intro.cameraAnimtor = cameraAnimator;
        intro.routeAnimtor = AnimatorWithTwoChildren("RouteAnimator");
        // Set assigns the private fields by name and returns the intro manager.
        return Set(intro, "m_SelectRoleParent", new GameObject("SelectRoleParent").transform, "curRouteManager", route, "shadowControl", shadow);
    }

    [Fact]
    public void FirstLaunchPicksARoleRunsTheDemoThenTheMentorTalksAndTheMapOpens()
    {
        GameIntroSceneManager intro = BootIntro(false);
        Player.Run(2f);
        GameSelectRolePopup picker = Object.FindObjectOfType<GameSelectRolePopup>();
        Assert.NotNull(picker);
        GameIntroSelectRoleButton hipHop = picker.GetComponentsInChildren<GameIntroSelectRoleButton>().Single(b => b.mIndex == 1);
        // The button at index 1 shows the name Vicky and is the hip-hop role.
        Assert.Equal("Vicky", hipHop.nameText.text);
        // Lily's brown hair keeps its own hue: no hue is pushed to its material.
        GameIntroSelectRoleButton ballet = picker.GetComponentsInChildren<GameIntroSelectRoleButton>().Single(b => b.mIndex == 0);
        Assert.NotEqual(Color.HSVToRGB(0f, 1f, 1f), ballet.roleEntity.Dress.GetDressItemsByCategory("hair")[0].ItemRenderers[0].material.GetColor("_Hue"));

        TapAndStep(hipHop);
        Assert.True(hipHop.selected);
        TapAndStep(picker.transform.Find("Common_Ok"));

        GameGlobalData data = Instance<GameGlobalData>();
        // After OK the intro key is recorded, the current role is HipHop, and a new
        // GameRecordStateModel also reads HipHop, so the choice outlives the instance.
        Assert.True(data.recordStateModel.HasKey(GameGlobalData.introEnterKey));
        Assert.Equal(GameRoleID.HipHop, data.curRole);
        Assert.Equal("Vicky", data.curRoleInfos.name);
        Assert.Equal(GameRoleID.HipHop, new GameRecordStateModel().CurrentRoleID);

        // The dance audio control must exist within ten frames of the pick, and four seconds later
        // the route is in arena_01_02.
        Player.RunFrames(10);
        Assert.NotNull(Object.FindObjectOfType<DanceAnimAudioControl>());
        Player.Run(4f);
        Assert.True(intro.routeAnimtor.GetCurrentAnimatorStateInfo(0).IsName("arena_01_02"));
        Assert.NotNull(GameObject.Find("metor"));
        for (int i = 0; i < 4; i++)
        {
            TalkGuideControl talk = Object.FindObjectOfType<TalkGuideControl>();
            // The key is intro_talk_00 followed by i + 1, so i = 0 gives intro_talk_001; each line
            // is tapped away before the next one is read.
            Assert.Equal(GameLocalization.Get("intro_talk_00" + (i + 1)), talk.GetComponentInChildren<Text>(true).text);
            talk.OnPointerClick(Tap());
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
        // After arena_jump01 is set and the unused clips are cleaned, jump01 points to the play
        // clip, while dance01 and run fall back to the template's clips.
        anim.SetAnimClip("arena_jump01");
        anim.CleanNoUseAnimClip();
        Assert.Same(play.animationClips[0], anim.animController["arena_jump01"]);
        Assert.Same(template.animationClips[2], anim.animController["arena_dance01"]);
        Assert.Same(template.animationClips[0], anim.animController["arena_run"]);

        Assert.Empty(Player.Errors);
    }
}
