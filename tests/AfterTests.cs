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
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    string closed;

    GameGlobalData Boot()
    {
        TestWorld.Reset();
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);
        I<TallenorPopupClosedSignal>().AddListener(k => closed = k);
        return I<GameGlobalData>();
    }

    // Each empty serialized GameObject/component field of the view's class gets a child, as the prefab holds.
    static T Fill<T>(T pView, bool pActive = true, string pSkip = "") where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields(Fields | BindingFlags.DeclaredOnly))
        {
            System.Type t = f.FieldType;
            if (f.GetValue(pView) != null || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.Name == pSkip) continue;
            var go = Child(pView, f.Name);
            go.SetActive(pActive || t != typeof(GameObject));
            f.SetValue(pView, t == typeof(GameObject) ? (object)go : t == typeof(Transform) ? go.transform : go.AddComponent(t));
        }
        return pView;
    }

    static T Prefab<T>(string pPath, bool pActive = true, string pSkip = "") where T : Component
    {
        var go = new GameObject(pPath);
        Resources.Register(pPath, go);
        return Fill(go.AddComponent<T>(), pActive, pSkip);
    }

    static GameObject Child(Component pParent, string pName)
    {
        var go = new GameObject(pName);
        go.transform.SetParent(pParent.transform, false);
        return go;
    }

    static T I<T>() => TallenorRoot.GetInstance<T>();

    static T G<T>(object pView, string pField) => (T)pView.GetType().GetField(pField, Fields).GetValue(pView);

    static void Press(Component pRoot, string pName)
    {
        foreach (TallenorUINormalButton b in pRoot.GetComponentsInChildren<TallenorUINormalButton>())
            if (b.name == pName) b.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    // The replays' parts: the five routes, the scene base with its stage shadow, the effects, and the popup's
    // environment with its camera and route animators.
    static T VideoPrefab<T>(string pPath) where T : Component
    {
        for (int i = 0; i < 5; i++)
        {
            var route = Prefab<DanceRouteManager>("skatepark_route_00" + (i + 1));
            route.curRouteIndex = i;
            route.curRouteAnim = new RuntimeAnimatorController();
            route.curCamAnim = new RuntimeAnimatorController();
            route.bulletPointParents = new GameObject[10];
            for (int j = 0; j < 10; j++)
                Child((route.bulletPointParents[j] = Child(route, "bullet")).transform, "point");
        }
        var scene = new GameObject("dance_scene_base");
        Resources.Register("dance_scene_base", scene);
        Child(Child(scene.transform, "shadow").AddComponent<CommonShadowControl>(), "projector").AddComponent<Projector>();
        Prefab<DancePlayEffectControl>("DancePlayEffectControl");
        T popup = Prefab<T>(pPath, true, "curRouteManager");
        var env = G<GameObject>(popup, "environment").transform;
        var cam = Child(env, "CameraAnimator").AddComponent<Animator>();
        Child(cam, "pos");
        Child(cam, "focus");
        Child(Child(env, "RouteAnimator").AddComponent<Animator>(), "facing");
        return popup;
    }

    [Fact]
    public void SpaActivityRaisesTheStyleLevelByTheGainRuleAndAddsASpaStar()
    {
        var data = Boot();
        TallenorMainController.EnterScene(TallenorSceneID.Spa);
        data.curRoleInfos.stylelevel = 3.2f;
        Prefab<FinishStarManeger>("SkillLevelPopup").rootParent = null;
        var finished = false;
        I<ProcessBarFinishedSignal>().AddListener(() => finished = true);

        new GameObject("SpaScene").AddComponent<GameGenericSceneBase>();
        Player.RunFrames(2);

        I<ProcessBarAddSignal>().Dispatch(60);
        I<ProcessBarAddSignal>().Dispatch(40);
        var popup = Object.FindObjectOfType<FinishStarManeger>();
        Player.Run(3f);
        Assert.Equal("LV.3", popup.styleLvText.text);
        Player.Run(8f);

        // Level 3 gains 0.5 - 2 * 0.05; the stars are capped at 1 while the contest guide runs.
        Assert.True(finished && popup == null);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        var saved = I<GameGlobalData>().curRoleInfos;
        Assert.Equal(3.6f, saved.stylelevel, 3);
        Assert.Equal(1, saved.GetSceneStar(TallenorSceneID.Spa));
        Assert.Equal(1, saved.curStarNum);
    }

    [Fact]
    public void FansPanelShowsTheCurrentRolesSharesAndCrown()
    {
        var data = Boot();
        data.curRole = GameRoleID.HipHop;
        data.roleInfos(GameRoleID.Ballet).fans = 300;
        data.roleInfos(GameRoleID.HipHop).fans = 100;
        var control = Fill(new GameObject("GlobalResults").AddComponent<GameDanceResultFansControl>());
        var ballet = Fill(G<GameDanceGlobalResultsControl>(control, "m_BalletResultControl"));
        var hiphop = Fill(G<GameDanceGlobalResultsControl>(control, "m_HiphopResultControl"));
        hiphop.GetType().GetField("m_RoleID", Fields).SetValue(hiphop, GameRoleID.HipHop);
        Player.RunFrames(2);

        Assert.False(ballet.gameObject.activeSelf);
        Assert.Equal(0.75f, G<Image>(hiphop, "m_BalletImage").fillAmount);
        Assert.Equal(0.25f, G<Image>(hiphop, "m_HiphopImage").fillAmount);
        Assert.Equal(-175 + 390 * 0.25f, G<Image>(hiphop, "m_VSImage").transform.localPosition.x, 3);
        Assert.True(G<GameObject>(hiphop, "m_BalletCrown").activeSelf);
        Assert.False(G<GameObject>(hiphop, "m_HiphopCrown").activeSelf);

        data.roleInfos(GameRoleID.HipHop).fans = 300;
        control.UpdateUI(true);
        Assert.False(G<GameObject>(hiphop, "m_BalletCrown").activeSelf || G<GameObject>(hiphop, "m_HiphopCrown").activeSelf);
        Assert.Equal(0.5f, G<Image>(hiphop, "m_HiphopImage").fillAmount);
    }

    [Fact]
    public void LeaderboardMovesThePlayersRowToTheNewRankAndSavesItAsSeen()
    {
        var data = Boot();
        var role = data.curRoleInfos;
        role.cacheLevel = 90;
        role.fans = 2019;
        role.level = data.GetRoleRank();
        data.SaveRoleInfos();
        var avatar = G<Image>(Fill(new GameObject("InfoBar").AddComponent<CharacterInfoBarHeadImageControl>()), "m_SmallAvatar");
        avatar.sprite = Resources.Load<Sprite>("head_ballet");
        var row = Prefab<GameRankItemView>("RankItem", false);
        Child(G<Image>(row, "m_Head"), "name");
        var prefab = Prefab<GameRankPopup>("GameRankPopup");
        prefab.popupKey = "GameRankPopup";
        prefab.GetType().GetField("m_ItemPrefabs", Fields).SetValue(prefab, row.gameObject);

        var popup = TallenorMainController.ShowPopup<GameRankPopup>("GameRankPopup", TabTale.IModalMaskType.Masked);
        Player.Run(1f);
        Assert.False(TallenorMainController.Instance.TouchEnable);
        Player.Run(3f);

        var grid = G<GridLayoutGroup>(popup, "m_Grid").transform;
        var mine = grid.GetChild(70).GetComponent<GameRankItemView>();
        Assert.Equal(100, grid.childCount);
        Assert.Equal(role.name, G<Text>(mine, "m_NPCName").text);
        Assert.Equal("71", G<Text>(mine, "m_RankNum").text);
        Assert.Same(avatar.sprite, G<Image>(mine, "m_Head").sprite);
        Assert.Equal(70 * 59f, grid.localPosition.y);
        Assert.True(G<GameObject>(grid.GetChild(0).GetComponent<GameRankItemView>(), "m_first").activeSelf);
        Assert.True(TallenorMainController.Instance.TouchEnable);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        Assert.Equal(71, I<GameGlobalData>().curRoleInfos.cacheLevel);
    }

    [Fact]
    public void RivalClipRebuildsItsDancerAndRouteAndPlaysFifteenSecondsThenTheVoteClosesIt()
    {
        var data = Boot();
        var prefab = VideoPrefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup");
        prefab.allVoteUIs = new[] { Child(prefab, "vote"), Child(prefab, "vote"), Child(prefab, "vote") };
        Child(prefab, "DanceVote02").AddComponent<TallenorUINormalButton>();
        var json = data.recordVideoModel.BalletRankVideoList[5];
        var rival = JsonMapper.ToObject<GameVideoData>(json);

        data.recordVideoModel.ShowVideoPopup(json);
        Player.Run(1f);
        var popup = TallenorMainController.Instance.GetComponentInChildren<DanceVideoPopupManager>();
        var route = popup.curRouteManager;
        Assert.Equal(rival.m_CurSceneData.m_CurDanceStageData[3], route.curRouteIndex);
        Assert.Equal(rival.m_CurSceneData.m_CurPlayerSkillData[0].m_TargetAnis[0], route.animEventNote.First(n => n.danceMoveIndex == 0).animState);
        Assert.EndsWith(" " + rival.m_CurCharacterData.playerName, popup.playerNameText.text);
        Assert.NotNull(popup.environment.GetComponentInChildren<TallenorRoleEntity>());
        Press(popup, "DanceVote02");
        Assert.True(popup.allVoteUIs[1].activeSelf && !popup.allVoteUIs[2].activeSelf);
        var timer = popup.fillTimeText;
        Player.Run(13.5f);
        Assert.True(closed == null && data.recordVideoModel.isPlayingVideo);
        Player.Run(2f);

        Assert.Equal("00:00", timer.text);
        Assert.Equal("DanceVideoPopup", closed);
        Assert.False(data.recordVideoModel.isPlayingVideo);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void FullScreenVideoPausesAndPlaysASavedVideoToItsEndThenCloses()
    {
        var data = Boot();
        var prefab = VideoPrefab<DanceVideoFullScreenManager>("DanceVideoFullScreenPopup");
        prefab.entryCamAnim = new RuntimeAnimatorController();
        prefab.entryCamAnim.exitTransitions["show_01"] = prefab.entryCamAnim.exitTransitions["Blend Tree"] = "idle";
        prefab.countDownSprites = new Sprite[2];
        prefab.countDownImage.transform.SetParent(Child(prefab, "countDown").transform, false);
        Child(prefab.sceneCamera, "click").AddComponent<ParticleSystem>();
        Child(prefab, "VideoPopupPause").AddComponent<TallenorUINormalButton>();
        data.recordVideoModel.curVideoData = data.recordVideoModel.BalletRankVideoList[2];

        var popup = TallenorMainController.ShowPopup<DanceVideoFullScreenManager>("DanceVideoFullScreenPopup", TabTale.IModalMaskType.NonMasked);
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

    // The result popup as its prefab holds it, the clip popup looping behind it, in the contest scene with its
    // camera and dancer, opened as the scene opens it after contest pContest.
    static DanceScorePopupManager ShowResult(GameGlobalData pData, int pContest, List<int> pCoins, List<string> pAnims)
    {
        VideoPrefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup").allVoteUIs = new GameObject[0];
        var p = Prefab<DanceScorePopupManager>("DanceFinal/DanceResultPopup");
        p.totalScoreText.transform.SetParent(Child(p, "label").transform, false);
        p.scoreCurve = new AnimationCurve { keys = new[] { new Keyframe(), new Keyframe { time = 1, value = 1 } } };
        Child(p.particleParent.transform, "fx").AddComponent<ParticleSystem>();
        for (int i = 0; i < 23; i++) Child(i < 2 ? p.lightEffect.transform : p.flyCoinsParent.transform, "light or coin");
        for (int i = 0; i < 5; i++) Child(p.flyHeartParent.transform, "heart");
        p.gradeUis = new GameObject[3];
        p.starUis = new GameObject[3];
        for (int i = 0; i < 6; i++)
        {
            var slot = Child(p, "slot");
            Child(slot.transform, "fx").AddComponent<ParticleSystem>();
            ((i < 3 ? p.gradeUis : p.starUis)[i % 3] = Child(slot.transform, "badge")).SetActive(false);
        }
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var roles = I<TallenorRoleControl>();
        roles.CurRole = roles.CreateTempRole(pData.GetRoleName(pData.curRole), "role");
        pData.recordStateModel.EnterDanceTime = pContest;
        I<GoldUpdateSignal>().AddListener((g, r) => pCoins.Add(g));
        I<GameDanceData>().playAnimByStateSignal.AddListener(pAnims.Add);
        return Object.Instantiate(Resources.Load<GameObject>("DanceFinal/DanceResultPopup")).GetComponent<DanceScorePopupManager>();
    }

    static int Score(Text pText) => int.Parse(pText.text.Split('/')[0]);

    static int Shown(GameObject[] pBadges) => pBadges.Count(b => b.activeSelf);

    [Fact]
    public void SixthContestResultSavesTheFansGainRankAndGoldAndShowsTheThresholdStars()
    {
        var data = Boot();
        data.DuMessionCompleted = data.DURVUsed = data.FitnessRVUsed = data.DanceRVUsed = true;
        data.curRoleInfos.fans = 5000;
        var gold = I<GameGLDControl>().RoleProfileUnit.MainRoleProfile.Currency.Value;

        var popup = ShowResult(data, 6, new List<int>(), new List<string>());
        Player.Run(9f);
        var total = Score(popup.styleScoreText) + Score(popup.fitnessScoreText) + Score(popup.danceScoreText);
        Assert.Equal(total > 200 ? 3 : total > 130 ? 2 : 1, Shown(popup.starUis));
        Player.Run(8f);

        Assert.Equal("DanceResultPopup", closed);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        var saved = I<GameGlobalData>();
        Assert.Equal(5000 + 1800 * total / 300 + 20 * 6, saved.curRoleInfos.fans);
        Assert.Equal(saved.GetRoleRank(), saved.curRoleInfos.level);
        Assert.Equal(gold + total * 2 - 100, I<GameGLDControl>().RoleProfileUnit.MainRoleProfile.Currency.Value);
    }

    // Tables: fans set, gain shown, stars. Thresholds (above 200, above 130): grade and animation. Coin split:
    // the gold, total*2-100, in coins of at most 25.
    [Theory]
    [InlineData(1, 337, 337, 2, 1, 180)]
    [InlineData(2, 1049, 712, 2, 1, 210)]
    [InlineData(3, 2019, 970, 2, 1, 260)]
    [InlineData(4, 2144, 125, 1, 2, 160)]
    [InlineData(5, 3644, 1500, 3, 0, 320)]
    public void FirstFiveContestsFollowTheTablesTheThresholdsAndTheCoinSplit(int pContest, int pFans, int pGain, int pStars, int pGrade, int pGold)
    {
        var data = Boot();
        var coins = new List<int>();
        var anims = new List<string>();

        var popup = ShowResult(data, pContest, coins, anims);
        Player.Run(9f);
        Assert.Equal(pFans, data.curRoleInfos.fans);
        Assert.Equal(pGain.ToString(), popup.totalScoreText.text);
        Assert.Equal(pStars, Shown(popup.starUis));
        Assert.True(popup.gradeUis[pGrade].activeSelf && Shown(popup.gradeUis) == 1);
        Assert.Equal(pGrade < 2 ? "arena_win01" : "arena_lose01", anims[0]);
        Player.Run(8f);

        Assert.Equal(pGold / 25 + 1, coins.Count);
        Assert.Equal(pGold, coins.Sum());
        Assert.All(coins, c => Assert.InRange(c, 0, 25));
        Assert.Empty(Player.Errors);
    }
}
