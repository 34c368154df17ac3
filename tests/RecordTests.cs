/*
 * Tests that the game record survives a restart. Each test calls TestWorld.Reset for a new data
 * folder. Each call to Start runs TallenorRoot.Init again and returns a new GameGlobalData, so a
 * second call reads back what the first one stored. The tests cover role fields, scene stars, the
 * player's rank among rival rows, rival videos, currency, timers, guide state and texts looked up
 * by key.
 */
using System;
using System.Linq;
using Game;
using LitJson;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class RecordTests
{
    /// <summary>
    /// Init runs on every call, so a second Start in the same test acts as a restart over the same
    /// data folder.
    /// </summary>
    static GameGlobalData Start()
    {
        TallenorRoot.Init();
        return Instance<GameGlobalData>();
    }

    [Fact]
    public void PlayerRecordSurvivesANewContainer()
    {
        TestWorld.Reset();
        GameGlobalData data = Start();
        data.curRole = GameRoleID.HipHop;
        GameRoleDB role = data.curRoleInfos;
        role.fans = 1049;
        role.stylelevel = 2.5f;
        role.hairColorIndex = 7;
        role.AddSceneStar(TallenorSceneID.Spa);
        role.AddSceneStar(TallenorSceneID.Spa);
        data.recordStateModel.EnterDanceTime = 2;
        // SaveRoleInfos runs before the restart. The SetData call below it comes after and is
        // still expected to be read back, so the record state model keeps its key without this
        // call.
        data.SaveRoleInfos();
        data.recordStateModel.SetData("introEnterKey", true);

        GameGlobalData again = Start();
        Assert.NotSame(data, again);
        Assert.Equal(GameRoleID.HipHop, again.curRole);
        GameRoleDB saved = again.curRoleInfos;
        Assert.Equal(1049, saved.fans);
        Assert.Equal(2.5f, saved.stylelevel);
        Assert.Equal(7, saved.hairColorIndex);
        Assert.Equal(2, saved.GetSceneStar(TallenorSceneID.Spa));
        // Two AddSceneStar calls on one scene give a single hadNewStarList entry with starcount 2,
        // as Single requires.
        Assert.Equal(2, saved.hadNewStarList.Single(s => s.sceneid == TallenorSceneID.Spa).starcount);
        // A fresh record holds 99 rival rows. With the player that makes the 100 places the rank
        // is counted over.
        Assert.Equal(99, saved.rankData.Count);
        Assert.Equal(2, again.recordStateModel.EnterDanceTime);
        Assert.True(again.recordStateModel.HasKey("introEnterKey"));
    }

    [Fact]
    public void ContestClearsStarsButKeepsFinishCounts()
    {
        TestWorld.Reset();
        GameGlobalData data = Start();
        GameRoleDB role = data.curRoleInfos;
        role.AddSceneStar(TallenorSceneID.GYM);
        role.curStarNum = 1;
        role.cacheStarNum = 1;

        role.ClearSceneStar();

        Assert.Equal(0, role.GetSceneStar(TallenorSceneID.GYM));
        Assert.Empty(role.hadNewStarList);
        Assert.Equal(0, role.curStarNum + role.cacheStarNum);
        // ClearSceneStar resets stars but not finish counts. The count for Boy stays 0, so finish
        // counts are looked up per role.
        Assert.Equal(1, data.GetSceneFinishedCount(TallenorSceneID.GYM));
        Assert.Equal(0, data.GetSceneFinishedCountWithRole(TallenorSceneID.GYM, GameRoleID.Boy));
    }

    [Fact]
    public void RankPlacesPlayerAmongRivalsByFans()
    {
        TestWorld.Reset();
        GameGlobalData data = Start();
        GameRoleDB role = data.curRoleInfos;
        // With 0 fans the player is behind every rival row, so the rank is 100.
        Assert.Equal(100, data.GetRoleRank());
        role.fans = 1000000;
        Assert.Equal(1, data.GetRoleRank());

        // 70 rivals have more than 2019 fans; at the third contest two of them drop below.
        role.fans = 2019;
        data.recordStateModel.EnterDanceTime = 2;
        // 71 means 70 rival rows are ahead of the player; passing true to GetRoleRank moves the
        // player up one place with the same fans and contest count.
        Assert.Equal(71, data.GetRoleRank(false));
        Assert.Equal(70, data.GetRoleRank(true));
        // A fresh container's row at index 69 holds 1970 fans, which is below the player's 2019.
        Assert.Equal(1970, Start().curRoleInfos.rankData[69].fans);
    }

    [Fact]
    public void RankIsClampedTo100()
    {
        TestWorld.Reset();
        GameGlobalData data = Start();
        data.curRoleInfos.rankData.Add(new GameRankItemData { name = "extra", fans = 1 });
        // An extra 1-fan row makes 100 rivals, but the 0-fan player is still reported as rank 100,
        // not 101.
        Assert.Equal(100, data.GetRoleRank());
    }

    [Fact]
    public void RivalVideosAreMadeOnceAndReadBack()
    {
        TestWorld.Reset();
        GameGlobalData data = Start();
        data.InitVideoData();

        GameVideoRecordModel videos = Instance<GameVideoRecordModel>();
        // A second container must read back the stored list rather than make new random videos, so
        // both lists are equal.
        Start().InitVideoData();
        GameVideoRecordModel reloaded = Instance<GameVideoRecordModel>();
        Assert.NotSame(videos, reloaded);
        Assert.Equal(videos.BalletRankVideoList, reloaded.BalletRankVideoList);
        // Each list entry is GameVideoData in JSON. Entry 5 is played by the rival named in
        // rankData[5].
        GameVideoData rival = JsonMapper.ToObject<GameVideoData>(reloaded.BalletRankVideoList[5]);
        Assert.Equal(data.curRoleInfos.rankData[5].name, rival.m_CurCharacterData.playerName);
        Assert.InRange(rival.m_CurSceneData.danceEffectList[0].m_Time, 0.05f, 0.15f);
        Assert.Equal(7, rival.m_CurCharacterData.m_CurPlayerHomeData.Count);
        // In a fresh record the latest player video is expected not to be showable.
        Assert.False(reloaded.CaneShowVideo(reloaded.GetLatestPlayerVideoData));
    }

    [Fact]
    public void CurrencyChangesAreKeptAndShownAsCoins()
    {
        TestWorld.Reset();
        Start();
        GameGLDRoleProfileUnit wallet = Instance<GameGLDControl>().RoleProfileUnit;
        // 500 added and 200 removed leave 300. After the restart that value is both the profile
        // currency and the role's coins.
        wallet.IncreaseMainRoleCurrency(500, true, "test");
        wallet.DecreaseMainRoleCurrency(200);

        GameGlobalData again = Start();
        Assert.Equal(300, Instance<GameGLDControl>().RoleProfileUnit.MainRoleProfile.Currency.Value);
        Assert.Equal(300, again.curRoleInfos.coins);
    }

    [Fact]
    public void DailyGiftTimerIsReadyUntilRestarted()
    {
        TestWorld.Reset();
        Start();
        ITallenorTimerData timer = Instance<GameGLDControl>().TimerUnit.GetTimerData(GameGLDTimerID.DailyGift);
        // A new DailyGift timer starts as already reached. After a one-day interval is set, the
        // restarted timer is not reached and shows one finish.
        Assert.True(timer.IsTargetReached);
        timer.ChangeInterval(TimeSpan.FromDays(1), true);

        Start();
        ITallenorTimerData again = Instance<GameGLDControl>().TimerUnit.GetTimerData(GameGLDTimerID.DailyGift);
        Assert.False(again.IsTargetReached);
        Assert.Equal(1, again.FinishCount);
        // No PersonalStylist timer exists in a fresh record, so the lookup gives null.
        Assert.Null(Instance<GameGLDControl>().TimerUnit.GetTimerData(GameGLDTimerID.PersonalStylist));
    }

    [Fact]
    public void GuideStepsStayFinishedAndGuideOverEndsTheMainSequence()
    {
        TestWorld.Reset();
        GameGlobalData data = Start();
        Assert.True(GuideData.GetGuideEnable("guide_contest"));
        // While the guide runs the star cap is 1. After SetGuideOver a restarted container gives
        // 3.
        Assert.Equal(1, data.getMaxStar);
        GuideData.SetGuideFinished("guide_contest");
        GuideData.SetGuideOver();

        Assert.Equal(3, Start().getMaxStar);
        // Ending the guide disables guide_skatestore but leaves guide_gym enabled.
        Assert.False(GuideData.GetGuideEnable("guide_skatestore"));
        Assert.True(GuideData.GetGuideEnable("guide_gym"));
    }

    [Fact]
    public void TextsComeFromTheStringsFile()
    {
        TestWorld.Reset();
        // Texts come from the strings file. The day text has a format slot, so 2 gives "Day 2". A
        // missing key returns the key itself.
        Assert.Equal("Flame Rider", new SkateboardItemData(3, 1).GetName());
        Assert.Equal("Day 2", string.Format(GameLocalization.Get("txt_dailybonus_day"), 2));
        Assert.Equal("no_such_key", GameLocalization.Get("no_such_key"));
        Assert.NotEqual("guide_first_levelup", GameLocalization.Get("guide_first_levelup"));
    }
}
