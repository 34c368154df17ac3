using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

public class AfterTests
{
    static GameGlobalData Boot()
    {
        TestWorld.Reset();
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);
        return TallenorRoot.GetInstance<GameGlobalData>();
    }

    // Gives each empty serialized GameObject/component field declared on the view's class a child, as the prefab holds.
    static T Fill<T>(T pView, bool pActive = true, string pSkip = "") where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            Type t = f.FieldType;
            if (f.GetValue(pView) != null || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.Name == pSkip) continue;
            GameObject go = new GameObject(f.Name);
            go.transform.SetParent(pView.transform, false);
            go.SetActive(pActive || t != typeof(GameObject));
            f.SetValue(pView, t == typeof(GameObject) ? (object)go : t == typeof(Transform) ? go.transform : go.AddComponent(t));
        }
        return pView;
    }

    static T Prefab<T>(string pPath, bool pActive = true, string pSkip = "") where T : Component
    {
        GameObject go = new GameObject(pPath);
        Resources.Register(pPath, go);
        return Fill(go.AddComponent<T>(), pActive, pSkip);
    }

    static GameObject Child(Component pParent, string pName)
    {
        GameObject go = new GameObject(pName);
        go.transform.SetParent(pParent.transform, false);
        return go;
    }

    static void Press(Component pRoot, string pName)
    {
        foreach (TallenorUINormalButton b in pRoot.GetComponentsInChildren<TallenorUINormalButton>())
            if (b.name == pName) b.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    // The replay scenes' parts: the five routes, the scene base with its stage shadow, the effects, and the
    // popup's environment with its camera and route animators.
    static T VideoPrefab<T>(string pPath) where T : Component
    {
        for (int i = 0; i < 5; i++)
        {
            DanceRouteManager route = Prefab<DanceRouteManager>("skatepark_route_00" + (i + 1));
            route.curRouteIndex = i;
            route.curRouteAnim = new RuntimeAnimatorController();
            route.curCamAnim = new RuntimeAnimatorController();
            route.bulletPointParents = new GameObject[10];
            for (int j = 0; j < 10; j++)
                Child((route.bulletPointParents[j] = Child(route, "bullet" + j)).transform, "point");
        }
        GameObject scene = new GameObject("dance_scene_base");
        Resources.Register("dance_scene_base", scene);
        Child(Child(scene.transform, "shadow").AddComponent<CommonShadowControl>(), "projector").AddComponent<Projector>();
        Prefab<DancePlayEffectControl>("DancePlayEffectControl");
        T popup = Prefab<T>(pPath, true, "curRouteManager");
        Transform env = ((GameObject)Get(popup, "environment")).transform;
        GameObject cam = Child(env, "CameraAnimator");
        cam.AddComponent<Animator>();
        Child(cam.transform, "pos");
        Child(cam.transform, "focus");
        Child(Child(env, "RouteAnimator").AddComponent<Animator>(), "facing");
        return popup;
    }

    static object Get(object pView, string pField)
    {
        return pView.GetType().GetField(pField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(pView);
    }

    static void Set(object pView, string pField, object pValue)
    {
        pView.GetType().GetField(pField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(pView, pValue);
    }

    [Fact]
    public void SpaActivityRaisesTheStyleLevelByTheGainRuleAndAddsASpaStar()
    {
        GameGlobalData data = Boot();
        TallenorMainController.EnterScene(TallenorSceneID.Spa);
        data.curRoleInfos.stylelevel = 3.2f;
        Prefab<FinishStarManeger>("SkillLevelPopup").rootParent = null;
        bool finished = false;
        TallenorRoot.GetInstance<ProcessBarFinishedSignal>().AddListener(() => finished = true);

        FinishStarManeger popup = TallenorLoad.Instantiate("SkillLevelPopup", null, TallenorLoad.TransStayOption.Non).GetComponent<FinishStarManeger>();
        Player.Run(3f);
        Assert.Equal("LV.3", popup.styleLvText.text);
        Player.Run(8f);

        // Level 3 gains 0.5 - 2 * 0.05 = 0.4; the star count is capped at 1 while the contest guide runs.
        Assert.True(finished);
        Assert.True(popup == null);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        GameRoleDB saved = TallenorRoot.GetInstance<GameGlobalData>().curRoleInfos;
        Assert.Equal(3.6f, saved.stylelevel, 3);
        Assert.Equal(1, saved.GetSceneStar(TallenorSceneID.Spa));
        Assert.Equal(1, saved.curStarNum);
    }

    [Fact]
    public void FansPanelShowsTheCurrentRolesSharesAndCrown()
    {
        GameGlobalData data = Boot();
        data.curRole = GameRoleID.HipHop;
        data.roleInfos(GameRoleID.Ballet).fans = 300;
        data.roleInfos(GameRoleID.HipHop).fans = 100;
        GameObject panels = new GameObject("GlobalResults");
        GameDanceResultFansControl control = panels.AddComponent<GameDanceResultFansControl>();
        Fill(control);
        GameDanceGlobalResultsControl ballet = Fill((GameDanceGlobalResultsControl)Get(control, "m_BalletResultControl"));
        GameDanceGlobalResultsControl hiphop = Fill((GameDanceGlobalResultsControl)Get(control, "m_HiphopResultControl"));
        Set(hiphop, "m_RoleID", GameRoleID.HipHop);
        Player.RunFrames(2);

        Assert.False(ballet.gameObject.activeSelf);
        Assert.Equal(0.75f, ((Image)Get(hiphop, "m_BalletImage")).fillAmount);
        Assert.Equal(0.25f, ((Image)Get(hiphop, "m_HiphopImage")).fillAmount);
        Assert.Equal(-175 + 390 * 0.25f, ((Image)Get(hiphop, "m_VSImage")).transform.localPosition.x, 3);
        Assert.True(((GameObject)Get(hiphop, "m_BalletCrown")).activeSelf);
        Assert.False(((GameObject)Get(hiphop, "m_HiphopCrown")).activeSelf);

        data.roleInfos(GameRoleID.HipHop).fans = 300;
        control.UpdateUI(true);
        Assert.False(((GameObject)Get(hiphop, "m_BalletCrown")).activeSelf);
        Assert.False(((GameObject)Get(hiphop, "m_HiphopCrown")).activeSelf);
        Assert.Equal(0.5f, ((Image)Get(hiphop, "m_HiphopImage")).fillAmount);
    }

    [Fact]
    public void LeaderboardMovesThePlayersRowToTheNewRankAndSavesItAsSeen()
    {
        GameGlobalData data = Boot();
        GameRoleDB role = data.curRoleInfos;
        role.cacheLevel = 90;
        role.fans = 2019;
        role.level = data.GetRoleRank();
        data.SaveRoleInfos();
        GameRankItemView row = Prefab<GameRankItemView>("RankItem", false);
        new GameObject("name").transform.SetParent(((Image)Get(row, "m_Head")).transform, false);
        GameRankPopup prefab = Prefab<GameRankPopup>("GameRankPopup");
        prefab.popupKey = "GameRankPopup";
        Set(prefab, "m_ItemPrefabs", row.gameObject);

        GameRankPopup popup = TallenorMainController.ShowPopup<GameRankPopup>("GameRankPopup", TabTale.IModalMaskType.Masked);
        Player.Run(1f);
        Assert.False(TallenorMainController.Instance.TouchEnable);
        Player.Run(3f);

        Transform grid = ((GridLayoutGroup)Get(popup, "m_Grid")).transform;
        GameRankItemView mine = grid.GetChild(70).GetComponent<GameRankItemView>();
        Assert.Equal(100, grid.childCount);
        Assert.Equal(role.name, ((Text)Get(mine, "m_NPCName")).text);
        Assert.Equal("71", ((Text)Get(mine, "m_RankNum")).text);
        Assert.Equal(70 * 59f, grid.localPosition.y);
        Assert.True(((GameObject)Get(grid.GetChild(0).GetComponent<GameRankItemView>(), "m_first")).activeSelf);
        Assert.True(TallenorMainController.Instance.TouchEnable);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        Assert.Equal(71, TallenorRoot.GetInstance<GameGlobalData>().curRoleInfos.cacheLevel);
    }

    [Fact]
    public void RivalClipRebuildsItsDancerAndRouteAndPlaysFifteenSecondsThenTheVoteClosesIt()
    {
        GameGlobalData data = Boot();
        DanceVideoPopupManager prefab = VideoPrefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup");
        prefab.allVoteUIs = new[] { Child(prefab, "vote1"), Child(prefab, "vote2"), Child(prefab, "vote3") };
        Child(prefab, "DanceVote02").AddComponent<TallenorUINormalButton>();
        string json = data.recordVideoModel.BalletRankVideoList[5];
        GameVideoData rival = JsonMapper.ToObject<GameVideoData>(json);
        string closed = null;
        TallenorRoot.GetInstance<TallenorPopupClosedSignal>().AddListener(k => closed = k);

        data.recordVideoModel.ShowVideoPopup(json);
        Player.Run(1f);
        DanceVideoPopupManager popup = TallenorMainController.Instance.GetComponentInChildren<DanceVideoPopupManager>();
        DanceRouteManager route = popup.curRouteManager;
        Assert.Equal(rival.m_CurSceneData.m_CurDanceStageData[3], route.curRouteIndex);
        Assert.Equal(rival.m_CurSceneData.m_CurPlayerSkillData[0].m_TargetAnis[0], route.animEventNote.First(n => n.danceMoveIndex == 0).animState);
        Assert.EndsWith(" " + rival.m_CurCharacterData.playerName, popup.playerNameText.text);
        Assert.NotNull(popup.environment.GetComponentInChildren<TallenorRoleEntity>());
        Press(popup, "DanceVote02");
        Assert.True(popup.allVoteUIs[1].activeSelf && !popup.allVoteUIs[2].activeSelf);
        Text timer = popup.fillTimeText;
        Player.Run(13.5f);
        Assert.Null(closed);
        Assert.True(data.recordVideoModel.isPlayingVideo);
        Player.Run(2f);

        Assert.Equal("00:00", timer.text);
        Assert.Equal("DanceVideoPopup", closed);
        Assert.False(data.recordVideoModel.isPlayingVideo);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void FullScreenVideoPausesAndPlaysASavedVideoToItsEndThenCloses()
    {
        GameGlobalData data = Boot();
        DanceVideoFullScreenManager prefab = VideoPrefab<DanceVideoFullScreenManager>("DanceVideoFullScreenPopup");
        prefab.entryCamAnim = new RuntimeAnimatorController();
        prefab.entryCamAnim.exitTransitions["show_01"] = prefab.entryCamAnim.exitTransitions["Blend Tree"] = "idle";
        prefab.countDownSprites = new Sprite[2];
        prefab.countDownImage.transform.SetParent(Child(prefab, "countDown").transform, false);
        Child(prefab.sceneCamera, "click").AddComponent<ParticleSystem>();
        Child(prefab, "VideoPopupPause").AddComponent<TallenorUINormalButton>();
        data.recordVideoModel.curVideoData = data.recordVideoModel.BalletRankVideoList[2];
        string closed = null;
        TallenorRoot.GetInstance<TallenorPopupClosedSignal>().AddListener(k => closed = k);

        DanceVideoFullScreenManager popup = TallenorMainController.ShowPopup<DanceVideoFullScreenManager>("DanceVideoFullScreenPopup", TabTale.IModalMaskType.NonMasked);
        Player.Run(1f);
        Press(popup, "VideoPopupPause");
        Assert.Equal(0f, Time.timeScale);
        Player.Run(10f);
        Assert.Null(closed);
        Press(popup, "VideoPopupPause");
        Assert.Equal(1f, Time.timeScale);
        Player.Run(8f);

        Assert.Equal("DanceVideoFullScreenPopup", closed);
        Assert.False(data.recordVideoModel.isPlayingVideo);
        Assert.Empty(Player.Errors);
    }

    // The result popup as its prefab holds it (with the clip popup it loops behind it), in the contest scene
    // with its camera and dancer, opened as the scene opens it after contest pContest; pCoins gets each landed coin's gold.
    static DanceScorePopupManager ShowResult(GameGlobalData pData, int pContest, List<int> pCoins, List<string> pAnims)
    {
        VideoPrefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup").allVoteUIs = new GameObject[0];
        DanceScorePopupManager p = Prefab<DanceScorePopupManager>("DanceFinal/DanceResultPopup");
        p.totalScoreText.transform.SetParent(Child(p, "label").transform, false);
        p.scoreCurve = new AnimationCurve { keys = new[] { new Keyframe(), new Keyframe { time = 1, value = 1 } } };
        Child(p.particleParent.transform, "fx").AddComponent<ParticleSystem>();
        for (int i = 0; i < 21; i++) Child(p.flyCoinsParent.transform, "coin");
        for (int i = 0; i < 5; i++) Child(p.flyHeartParent.transform, "heart");
        Child(p.lightEffect.transform, "light0");
        Child(p.lightEffect.transform, "light1");
        p.gradeUis = new GameObject[3];
        p.starUis = new GameObject[3];
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = Child(p, "slot" + i);
            Child(slot.transform, "fx").AddComponent<ParticleSystem>();
            (i < 3 ? p.gradeUis : p.starUis)[i % 3] = Child(slot.transform, "badge");
            slot.transform.GetChild(1).gameObject.SetActive(false);
        }
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        TallenorRoleControl roles = TallenorRoot.GetInstance<TallenorRoleControl>();
        roles.CurRole = roles.CreateTempRole(pData.GetRoleName(pData.curRole), "role");
        pData.recordStateModel.EnterDanceTime = pContest;
        TallenorRoot.GetInstance<GoldUpdateSignal>().AddListener((g, r) => pCoins.Add(g));
        TallenorRoot.GetInstance<GameDanceData>().playAnimByStateSignal.AddListener(pAnims.Add);
        return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("DanceFinal/DanceResultPopup")).GetComponent<DanceScorePopupManager>();
    }

    static int Score(Text pText)
    {
        return int.Parse(pText.text.Split('/')[0]);
    }

    static int Shown(GameObject[] pBadges)
    {
        return pBadges.Count(b => b.activeSelf);
    }

    [Fact]
    public void SixthContestResultSavesTheFansGainRankAndGoldAndShowsTheThresholdStars()
    {
        GameGlobalData data = Boot();
        data.DuMessionCompleted = data.DURVUsed = data.FitnessRVUsed = data.DanceRVUsed = true;
        data.curRoleInfos.fans = 5000;
        GameGLDRoleProfileUnit wallet = TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit;
        int gold = wallet.MainRoleProfile.Currency.Value;
        string closed = null;
        TallenorRoot.GetInstance<TallenorPopupClosedSignal>().AddListener(k => closed = k);
        List<int> coins = new List<int>();

        DanceScorePopupManager popup = ShowResult(data, 6, coins, new List<string>());
        Player.Run(9f);
        int total = Score(popup.styleScoreText) + Score(popup.fitnessScoreText) + Score(popup.danceScoreText);
        GameObject[] stars = popup.starUis;
        Assert.Equal(total > 200 ? 3 : total > 130 ? 2 : 1, Shown(stars));
        Player.Run(8f);

        Assert.Equal("DanceResultPopup", closed);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        GameGlobalData saved = TallenorRoot.GetInstance<GameGlobalData>();
        Assert.Equal(5000 + 1800 * total / 300 + 20 * 6, saved.curRoleInfos.fans);
        Assert.Equal(saved.GetRoleRank(), saved.curRoleInfos.level);
        Assert.Equal(gold + total * 2 - 100, TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit.MainRoleProfile.Currency.Value);
    }

    // The first five contests read the tables (fans set, gain shown, stars); the grade and the animation follow
    // the total's thresholds (above 200, above 130); the gold, total*2-100, comes in coins of at most 25.
    [Theory]
    [InlineData(1, 337, 337, 2, 1, 180)]
    [InlineData(2, 1049, 712, 2, 1, 210)]
    [InlineData(3, 2019, 970, 2, 1, 260)]
    [InlineData(4, 2144, 125, 1, 2, 160)]
    [InlineData(5, 3644, 1500, 3, 0, 320)]
    public void FirstFiveContestsFollowTheTablesTheThresholdsAndTheCoinSplit(int pContest, int pFans, int pGain, int pStars, int pGrade, int pGold)
    {
        GameGlobalData data = Boot();
        List<int> coins = new List<int>();
        List<string> anims = new List<string>();

        DanceScorePopupManager popup = ShowResult(data, pContest, coins, anims);
        Player.Run(9f);
        Assert.Equal(pFans, data.curRoleInfos.fans);
        Assert.Equal(pGain.ToString(), popup.totalScoreText.text);
        Assert.Equal(pStars, Shown(popup.starUis));
        Assert.True(popup.gradeUis[pGrade].activeSelf);
        Assert.Equal(1, Shown(popup.gradeUis));
        Assert.Equal(pGrade < 2 ? "arena_win01" : "arena_lose01", anims[0]);
        Player.Run(8f);

        Assert.Equal(pGold / 25 + 1, coins.Count);
        Assert.Equal(pGold, coins.Sum());
        Assert.All(coins, c => Assert.InRange(c, 0, 25));
        Assert.Empty(Player.Errors);
    }
}
