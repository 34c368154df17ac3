/*
 * Exercises the screens that follow an activity end to end: the style gain, the fans panel, the
 * leaderboard, replayed dance clips and the contest result. Every test starts from BootData or a
 * helper that calls it, edits the shared GameGlobalData, builds or loads the popup under test and
 * runs simulated time through Player. It then checks the UI, checks Player.Errors, and checks what
 * was persisted after TallenorRoot.Init reloads the saved state. Leaderboard opens the rank popup
 * and MovedRows waits for the player's row to move. ShowResult assembles the result popup with
 * listeners that record each gold update and dancer animation, so the contest tests can compare
 * them with their tables.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class AfterTests
{
    /// <summary>
    /// Boots the test world and returns the single GameGlobalData that both the tests and the code
    /// under test read.
    /// </summary>
    static GameGlobalData BootData()
    {
        Boot();
        return Instance<GameGlobalData>();
    }

    [Theory]
    [InlineData(TallenorSceneID.Spa)]
    [InlineData(TallenorSceneID.NailSalon)]
    public void AStyleActivityRaisesTheStyleLevelByTheGainRuleAndAddsTheScenesStar(TallenorSceneID pScene)
    {
        var data = BootData();
        TallenorMainController.EnterScene(pScene);
        // Set before the scene component exists at the next step, so the activity starts from 3.2;
        // the gain traced below is 0.5 - 0.1 = 0.4, giving the 3.6 checked after the reload.
        data.curRoleInfos.stylelevel = 3.2f;
        SkillLevelPopup();
        var finished = false;
        // Records the bar's finished signal so the end of the activity can be asserted without
        // reaching into the popup.
        Instance<ProcessBarFinishedSignal>().AddListener(() => finished = true);

        // The scene object is named after the scene, for example "SpaScene"; two frames let its
        // Awake and Start run before progress is added.
        new GameObject(pScene + "Scene").AddComponent<GameGenericSceneBase>();
        Player.RunFrames(2);

        // Two additions totalling 100 fill the bar, which brings up the star popup that is looked
        // up right after.
        Instance<ProcessBarAddSignal>().Dispatch(60);
        Instance<ProcessBarAddSignal>().Dispatch(40);
        var popup = Object.FindObjectOfType<FinishStarManeger>();
        Player.Run(3f);
        // After 3 s the popup still shows level 3, because 3.6 keeps the integer part 3.
        Assert.Equal("LV.3", popup.styleLvText.text);
        Player.Run(8f);

        // Level 3 gains 0.5 - 2 * 0.05; the stars are capped at 1 while the contest guide runs.
        Assert.True(finished && popup == null);
        Assert.Empty(Player.Errors);
        // Reloading from the save proves the level and stars were written out, not just changed in
        // memory.
        TallenorRoot.Init();
        var saved = Instance<GameGlobalData>().curRoleInfos;
        // Compared to three decimal places because 3.2 + 0.4 in float arithmetic is not exactly
        // 3.6.
        Assert.Equal(3.6f, saved.stylelevel, 3);
        Assert.Equal(1, saved.GetSceneStar(pScene));
        Assert.Equal(1, saved.curStarNum);
    }

    [Fact]
    public void FansPanelShowsTheCurrentRolesSharesAndCrown()
    {
        var data = BootData();
        // The current role decides which result panel stays visible; with HipHop current, the
        // ballet panel is expected hidden.
        data.curRole = GameRoleID.HipHop;
        data.roleInfos(GameRoleID.Ballet).fans = 300;
        data.roleInfos(GameRoleID.HipHop).fans = 100;
        var control = Fill(new GameObject("GlobalResults").AddComponent<GameDanceResultFansControl>());
        var ballet = Fill(Get<GameDanceGlobalResultsControl>(control, "m_BalletResultControl"));
        var hiphop = Fill(Get<GameDanceGlobalResultsControl>(control, "m_HiphopResultControl"));
        // Gives the hiphop panel its role before the two frames in which it draws.
        Set(hiphop, "m_RoleID", GameRoleID.HipHop);
        Player.RunFrames(2);

        Assert.False(ballet.gameObject.activeSelf);
        // Shares are fans over total fans: 300 / 400 = 0.75 for Ballet and 100 / 400 = 0.25 for
        // HipHop.
        Assert.Equal(0.75f, Get<Image>(hiphop, "m_BalletImage").fillAmount);
        Assert.Equal(0.25f, Get<Image>(hiphop, "m_HiphopImage").fillAmount);
        // The VS marker sits at -175 plus the 390-unit bar times HipHop's share: -175 + 97.5 =
        // -77.5.
        Assert.Equal(-175 + 390 * 0.25f, Get<Image>(hiphop, "m_VSImage").transform.localPosition.x, 3);
        // The crown goes to the side with more fans, here Ballet's 300.
        Assert.True(Get<GameObject>(hiphop, "m_BalletCrown").activeSelf);
        Assert.False(Get<GameObject>(hiphop, "m_HiphopCrown").activeSelf);

        data.roleInfos(GameRoleID.HipHop).fans = 300;
        // UpdateUI is called directly so the tie is drawn without waiting for frames.
        control.UpdateUI(true);
        // With 300 against 300 neither side leads, so neither crown shows and each share is 0.5.
        Assert.False(Get<GameObject>(hiphop, "m_BalletCrown").activeSelf || Get<GameObject>(hiphop, "m_HiphopCrown").activeSelf);
        Assert.Equal(0.5f, Get<Image>(hiphop, "m_HiphopImage").fillAmount);
    }

    // The leaderboard popup with its row as the prefabs hold them (medals off) and the info bar's avatar, opened
    // for a player who last saw rank pSeen and now has pFans fans.
    static GameRankPopup Leaderboard(int pSeen, int pFans)
    {
        var data = BootData();
        var role = data.curRoleInfos;
        // cacheLevel holds the rank the player last saw, and the popup animates from that rank.
        role.cacheLevel = pSeen;
        role.fans = pFans;
        // The stored rank is recomputed from the new fan count so the role's level agrees with
        // GetRoleRank before the popup opens.
        role.level = data.GetRoleRank();
        data.SaveRoleInfos();
        // The info bar's small avatar gets a real sprite so the player's row can later be checked
        // to show the same one.
        var avatar = Get<Image>(Fill(new GameObject("InfoBar").AddComponent<CharacterInfoBarHeadImageControl>()), "m_SmallAvatar");
        avatar.sprite = Resources.Load<Sprite>("head_ballet");
        var row = Prefab<GameRankItemView>("RankItem");
        foreach (var medal in new[] { "m_first", "m_second", "m_third" }) Get<GameObject>(row, medal).SetActive(false);
        Child(Get<Image>(row, "m_Head"), "name");
        var prefab = Prefab<GameRankPopup>("GameRankPopup");
        // The popup prefab gets its key and the row prefab before it is shown through the main
        // controller.
        prefab.popupKey = "GameRankPopup";
        Set(prefab, "m_ItemPrefabs", row.gameObject);

        var popup = TallenorMainController.ShowPopup<GameRankPopup>("GameRankPopup", TabTale.IModalMaskType.Masked);
        Player.Run(1f);
        // Touch is off while the popup loads and moves the row; the later tests check it comes
        // back.
        Assert.False(TallenorMainController.Instance.TouchEnable);
        return popup;
    }

    // The grid once the player's row has moved.
    static Transform MovedRows(GameRankPopup pPopup)
    {
        // Three more seconds let the player's row finish moving before the grid is read.
        Player.Run(3f);
        return Get<GridLayoutGroup>(pPopup, "m_Grid").transform;
    }

    /// <summary>
    /// Reports whether the given medal object is active on the row at index pRow of the grid.
    /// </summary>
    static bool Medal(Transform pGrid, int pRow, string pMedal) => Get<GameObject>(pGrid.GetChild(pRow).GetComponent<GameRankItemView>(), pMedal).activeSelf;

    [Fact]
    public void LeaderboardMovesThePlayersRowToTheNewRankAndSavesItAsSeen()
    {
        // Last seen at rank 90, 2019 fans now rank 71, which is index 70 among the 100 rows.
        var grid = MovedRows(Leaderboard(90, 2019));
        var role = Instance<GameGlobalData>().curRoleInfos;
        var mine = grid.GetChild(70).GetComponent<GameRankItemView>();
        Assert.Equal(100, grid.childCount);
        Assert.Equal(role.name, Get<Text>(mine, "m_NPCName").text);
        Assert.Equal("71", Get<Text>(mine, "m_RankNum").text);
        Assert.Same(Get<Image>(Object.FindObjectOfType<CharacterInfoBarHeadImageControl>(), "m_SmallAvatar").sprite, Get<Image>(mine, "m_Head").sprite);
        // The grid is scrolled by the row index times 59: 70 * 59 = 4130.
        Assert.Equal(70 * 59f, grid.localPosition.y);
        // Medals are switched back on by the popup even though the row prefab had them all off.
        Assert.True(Medal(grid, 0, "m_first"));
        Assert.True(TallenorMainController.Instance.TouchEnable);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        // After the move, the new rank 71 is saved as the one last seen.
        Assert.Equal(71, Instance<GameGlobalData>().curRoleInfos.cacheLevel);
    }

    [Fact]
    public void APlayerFallingFromSecondToLastMovesToTheLastRowAndTheMedalsMoveUp()
    {
        // A player seen at rank 2 with no fans falls to row index 99; the rows below close up, so
        // row 1 takes the second medal and row 2 the third.
        var grid = MovedRows(Leaderboard(2, 0));
        Assert.True(Get<GameRankItemData>(grid.GetChild(99).GetComponent<GameRankItemView>(), "mRankItemData").mainRole);
        Assert.True(Medal(grid, 1, "m_second") && !Medal(grid, 1, "m_third"));
        // On the row showing the third medal, the rank number text is disabled.
        Assert.True(Medal(grid, 2, "m_third") && !Get<Text>(grid.GetChild(2).GetComponent<GameRankItemView>(), "m_RankNum").enabled);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void BackWhileTheLeaderboardLoadsClosesItAndGivesTouchBack()
    {
        Leaderboard(90, 2019);
        // PressBack returns true when a listener handled the press; it is pressed after 1 s,
        // before the 3 s row move ends.
        Assert.True(((TabTale.BackButtonService)Instance<TabTale.IBackButtonService>()).PressBack());
        Player.Run(1f);

        Assert.Equal("GameRankPopup", ClosedPopup);
        Assert.True(TallenorMainController.Instance.TouchEnable);
        // Closing early keeps the old seen rank 90, so the move is shown again next time.
        Assert.Equal(90, Instance<GameGlobalData>().curRoleInfos.cacheLevel);
    }

    [Fact]
    public void RivalClipRebuildsItsDancerAndRouteAndPlaysFifteenSecondsThenTheVoteClosesIt()
    {
        var data = BootData();
        var prefab = ReplayPrefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup");
        // Three vote indicators are given to the prefab, and voting for the second is expected to
        // light only index 1.
        prefab.allVoteUIs = new[] { Child(prefab, "vote"), Child(prefab, "vote"), Child(prefab, "vote") };
        Buttons(prefab, "DanceVote02");
        var json = data.recordVideoModel.BalletRankVideoList[5];
        // The same JSON the popup receives is parsed here so the assertions can read the rival's
        // recorded stage, skill and name.
        var rival = JsonMapper.ToObject<GameVideoData>(json);

        data.recordVideoModel.ShowVideoPopup(json);
        Player.Run(1f);
        var popup = TallenorMainController.Instance.GetComponentInChildren<DanceVideoPopupManager>();
        var route = popup.curRouteManager;
        // The route index rebuilt for the replay matches element 3 of the rival's stage data.
        Assert.Equal(rival.m_CurSceneData.m_CurDanceStageData[3], route.curRouteIndex);
        Assert.Equal(rival.m_CurSceneData.m_CurPlayerSkillData[0].m_TargetAnis[0], route.animEventNote.First(n => n.danceMoveIndex == 0).animState);
        Assert.EndsWith(" " + rival.m_CurCharacterData.playerName, popup.playerNameText.text);
        Assert.NotNull(popup.environment.GetComponentInChildren<TallenorRoleEntity>());
        Press("DanceVote02", popup);
        Assert.True(popup.allVoteUIs[1].activeSelf && !popup.allVoteUIs[2].activeSelf);
        // Kept before the popup closes, because the timer text is read after the vote has closed
        // it.
        var timer = popup.fillTimeText;
        // At 14.5 s in, the clip is still playing and nothing has closed; 2 s later, past 15 s,
        // the popup has closed and its timer reads 00:00.
        Player.Run(13.5f);
        Assert.True(ClosedPopup == null && data.recordVideoModel.isPlayingVideo);
        Player.Run(2f);

        Assert.Equal("00:00", timer.text);
        Assert.Equal("DanceVideoPopup", ClosedPopup);
        Assert.False(data.recordVideoModel.isPlayingVideo);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void FullScreenVideoPausesAndPlaysASavedVideoToItsEndThenCloses()
    {
        var data = BootData();
        // The replay prefab gets an entry camera animator using the show_01 controller, two empty
        // countdown sprites and a click particle under its camera.
        var prefab = ReplayPrefab<DanceVideoFullScreenManager>("DanceVideoFullScreenPopup", "entryCamAnim", Controller("show_01", "Blend Tree"));
        prefab.countDownSprites = new Sprite[2];
        prefab.countDownImage.transform.SetParent(Child(prefab, "countDown").transform, false);
        Add<ParticleSystem>(prefab.sceneCamera, "click");
        Buttons(prefab, "VideoPopupPause");
        // Video index 2 of the saved ballet rank list is the one the full-screen popup plays.
        data.recordVideoModel.curVideoData = data.recordVideoModel.BalletRankVideoList[2];

        var popup = TallenorMainController.ShowPopup<DanceVideoFullScreenManager>("DanceVideoFullScreenPopup", TabTale.IModalMaskType.NonMasked);
        Player.Run(1f);
        Press("VideoPopupPause", popup);
        // Pausing sets the global time scale to 0, so the 10 s run that follows leaves the popup
        // open.
        Assert.Equal(0f, Time.timeScale);
        Player.Run(10f);
        Assert.Null(ClosedPopup);
        Press("VideoPopupPause", popup);
        // Resuming restores time scale 1, and the next 8 s reach the video's end and close it.
        Assert.Equal(1f, Time.timeScale);
        Player.Run(8f);

        Assert.Equal("DanceVideoFullScreenPopup", ClosedPopup);
        Assert.False(data.recordVideoModel.isPlayingVideo);
        Assert.Empty(Player.Errors);
    }

    // The result popup as its prefab holds it, the clip popup looping behind it, in the contest scene with its
    // camera and dancer, opened as the scene opens it after contest pContest.
    static DanceScorePopupManager ShowResult(GameGlobalData pData, int pContest, List<int> pCoins, List<string> pAnims)
    {
        // The clip popup is registered with no vote UIs, so it can loop behind the result without
        // voting.
        ReplayPrefab<DanceVideoPopupManager>("DanceFinal/DanceVideoPopup", "allVoteUIs", new GameObject[0]);
        var p = Prefab<DanceScorePopupManager>("DanceFinal/DanceResultPopup");
        p.totalScoreText.transform.SetParent(Child(p, "label").transform, false);
        // A straight curve from (0, 0) to (1, 1).
        p.scoreCurve = new AnimationCurve { keys = new[] { new Keyframe(), new Keyframe { time = 1, value = 1 } } };
        Add<ParticleSystem>(p.particleParent.transform, "fx");
        // 23 children: the first 2 under the light effect and the other 21 under the flying-coin
        // parent.
        for (int i = 0; i < 23; i++) Child(i < 2 ? p.lightEffect.transform : p.flyCoinsParent.transform, "light or coin");
        for (int i = 0; i < 5; i++) Child(p.flyHeartParent.transform, "heart");
        p.gradeUis = new GameObject[3];
        p.starUis = new GameObject[3];
        // Six slots with a particle each: slots 0 to 2 hold the grade badges and slots 3 to 5 the
        // star badges, indexed i % 3, all starting hidden.
        for (int i = 0; i < 6; i++)
        {
            var slot = Child(p, "slot");
            Add<ParticleSystem>(slot.transform, "fx");
            ((i < 3 ? p.gradeUis : p.starUis)[i % 3] = Child(slot.transform, "badge")).SetActive(false);
        }
        MainCamera();
        var roles = Instance<TallenorRoleControl>();
        // The current dancer is a temporary role named after the current role.
        roles.CurRole = roles.CreateTempRole(pData.GetRoleName(pData.curRole), "role");
        // The contest number decides which row of the fan and gold tables the result uses.
        pData.recordStateModel.EnterDanceTime = pContest;
        // Each gold update's amount is added to pCoins, so the coins of one payout can be counted
        // and summed.
        Instance<GoldUpdateSignal>().AddListener((g, r) => pCoins.Add(g));
        Instance<GameDanceData>().playAnimByStateSignal.AddListener(pAnims.Add);
        return Object.Instantiate(Resources.Load<GameObject>("DanceFinal/DanceResultPopup")).GetComponent<DanceScorePopupManager>();
    }

    /// <summary>
    /// Reads the part of a score label before the slash, for example 70 from "70/100".
    /// </summary>
    static int Score(Text pText) => int.Parse(pText.text.Split('/')[0]);

    /// <summary>
    /// Counts the badges currently shown.
    /// </summary>
    static int Shown(GameObject[] pBadges) => pBadges.Count(b => b.activeSelf);

    [Fact]
    public void SixthContestResultSavesTheFansGainRankAndGoldAndShowsTheThresholdStars()
    {
        var data = BootData();
        data.DuMessionCompleted = data.DURVUsed = data.FitnessRVUsed = data.DanceRVUsed = true;
        data.curRoleInfos.fans = 5000;
        // The wallet before the result, so the payout can be checked as a difference.
        var gold = Instance<GameGLDControl>().RoleProfileUnit.MainRoleProfile.Currency.Value;

        var popup = ShowResult(data, 6, new List<int>(), new List<string>());
        Player.Run(9f);
        // The seeded scores sum to 199: two stars, just under the third's threshold (above 200).
        Assert.Equal(199, Score(popup.styleScoreText) + Score(popup.fitnessScoreText) + Score(popup.danceScoreText));
        Assert.Equal(2, Shown(popup.starUis));
        Player.Run(8f);

        Assert.Equal("DanceResultPopup", ClosedPopup);
        Assert.Empty(Player.Errors);
        TallenorRoot.Init();
        var saved = Instance<GameGlobalData>();
        // Fans 5000 + 1800 * 199 / 300 + 20 * 6; gold 199 * 2 - 100.
        Assert.Equal(6314, saved.curRoleInfos.fans);
        Assert.Equal(48, saved.curRoleInfos.level);
        Assert.Equal(48, saved.GetRoleRank());
        // 199 * 2 - 100 = 298 gold.
        Assert.Equal(gold + 298, Instance<GameGLDControl>().RoleProfileUnit.MainRoleProfile.Currency.Value);
    }

    [Fact]
    public void ClosingTheResultWhileCoinsFlyStillPaysTheRoundsGold()
    {
        var data = BootData();
        var wallet = Instance<GameGLDControl>().RoleProfileUnit.MainRoleProfile.Currency;
        var gold = wallet.Value;
        var coins = new List<int>();
        // Contest 1 pays 180 gold, as in the table test below.
        var popup = ShowResult(data, 1, coins, new List<string>());
        Buttons(popup, "DanceResultClose");
        // Closed once the first of its eight coins has landed.
        for (int i = 0; i < 80 && coins.Count == 0; i++) Player.Run(0.25f);
        // Between 1 and 7 of the 8 coins have landed, so the close below happens mid-flight.
        Assert.InRange(coins.Count, 1, 7);
        Press("DanceResultClose", popup);
        Player.Run(1f);

        Assert.Equal("DanceResultPopup", ClosedPopup);
        // The whole 180 arrives even though the popup was closed before the last coins landed.
        Assert.Equal(gold + 180, wallet.Value);
        Assert.Empty(Player.Errors);
    }

    // Tables: fans set, gain shown, stars. Thresholds (above 200, above 130): grade and animation. Coin split:
    // the gold, total*2-100, in coins of at most 25.
    [Theory]
    [InlineData(1, 337, 337, 2, 1, 180)]
    [InlineData(4, 2144, 125, 1, 2, 160)]
    [InlineData(5, 3644, 1500, 3, 0, 320)]
    public void FirstFiveContestsFollowTheTablesTheThresholdsAndTheCoinSplit(int pContest, int pFans, int pGain, int pStars, int pGrade, int pGold)
    {
        var data = BootData();
        var coins = new List<int>();
        var anims = new List<string>();

        var popup = ShowResult(data, pContest, coins, anims);
        Player.Run(9f);
        Assert.Equal(pFans, data.curRoleInfos.fans);
        Assert.Equal(pGain.ToString(), popup.totalScoreText.text);
        Assert.Equal(pStars, Shown(popup.starUis));
        Assert.True(popup.gradeUis[pGrade].activeSelf && Shown(popup.gradeUis) == 1);
        // Grades 0 and 1 play the win animation, and grade 2 plays the lose animation; the first
        // recorded state is the one checked.
        Assert.Equal(pGrade < 2 ? "arena_win01" : "arena_lose01", anims[0]);
        Player.Run(8f);

        // 25 * (pGold / 25) coins plus one for the remainder; a remainder of 0 would still give a
        // coin, which the 0 to 25 range below allows.
        Assert.Equal(pGold / 25 + 1, coins.Count);
        Assert.Equal(pGold, coins.Sum());
        Assert.All(coins, c => Assert.InRange(c, 0, 25));
        Assert.Empty(Player.Errors);
    }
}
