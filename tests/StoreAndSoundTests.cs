/*
 * Tests store state, unlocks and audio on a freshly initialised root. Purchases are recorded
 * through Inventory and read back through GameGlobalData and TallenorStoreControl. Item models
 * keep purchases across Init but drop rewarded unlocks on ClearRvRelease. The last tests check the
 * audio names and that a rival dancer is built from a video that has been round-tripped through
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using LitJson;
using TabTale;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class StoreAndSoundTests
{
    [Fact]
    public void StoreAnswersUnpaidUntilATestRecordsAPurchase()
    {
        TestWorld.Reset();
        TallenorRoot.Init();
        GameGlobalData data = Instance<GameGlobalData>();
        int updates = 0;
        // The update signal is counted to check it fires once per recorded purchase.
        Instance<TallenorStoreUpdateStateSignal>().AddListener(() => updates++);

        Assert.False(data.IsPurchased(TallenorStoreID.Allmoves));
        Assert.True(data.IsSceneLock(TallenorSceneID.Spa));
        Assert.Equal(0, TallenorStoreControl.Instance.m_Inventory.ItemsCount());

        // The ultimate pack grants Allmoves and Dancetime but not SPA, so Spa stays locked until
        // its own product is bought. Clinic is still locked afterwards, and Map is not locked.
        Inventory.RecordPurchase("com.zenmenia.skategirl.ultimatepack");
        Assert.Equal(1, updates);
        Assert.True(data.IsPurchased(TallenorStoreID.Allmoves));
        Assert.True(TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.Dancetime));
        Assert.False(data.IsPurchased(TallenorStoreID.SPA));
        Assert.True(data.IsSceneLock(TallenorSceneID.Spa));

        Inventory.RecordPurchase("com.zenmenia.skategirl.spa");
        Assert.False(data.IsSceneLock(TallenorSceneID.Spa));
        Assert.True(data.IsSceneLock(TallenorSceneID.Clinic));
        Assert.False(data.IsSceneLock(TallenorSceneID.Map));
    }

    [Fact]
    public void ItemPurchasesPersistWhileRewardedUnlocksAreCleared()
    {
        TestWorld.Reset();
        TallenorRoot.Init();
        GameItemStateModel items = Instance<GameItemStateModel>();
        TallenorDressStateModel dress = Instance<TallenorDressStateModel>();
        items.PurchaseItem("skatepark_track_003");
        items.TempUnlockItem("skatepark_track_002");
        dress.TempUnlockItem("girl_top_003");
        Assert.True(items.IsTempUnlocked("skatepark_track_002"));

        // ClearRvRelease removes temporary unlocks from both the item and dress models.
        Instance<GameGlobalData>().ClearRvRelease();
        Assert.False(items.IsTempUnlocked("skatepark_track_002"));
        Assert.False(dress.IsTempUnlocked("girl_top_003"));

        TallenorRoot.Init();
        // A purchase is still there after Init, but only in the model it was made in.
        // NailStateModel does not see it.
        Assert.True(Instance<GameItemStateModel>().IsItemPurchased("skatepark_track_003"));
        Assert.False(Instance<NailStateModel>().IsItemPurchased("skatepark_track_003"));
    }

    [Fact]
    public void AudioRegistryGivesAClipForEverySoundId()
    {
        TestWorld.Reset();
        TallenorRoot.Init();
        TallenorAudioBaseData audio = Instance<TallenorAudioBaseData>();

        // Every sound id except None must give a non-empty clip name. None gives null.
        foreach (TallenorAudioID id in Enum.GetValues(typeof(TallenorAudioID)).Cast<TallenorAudioID>().Where(id => id != TallenorAudioID.None))
        {
            Assert.False(string.IsNullOrEmpty(audio.GetAudioName(id)), id.ToString());
        }
        Assert.Equal("bgm/tallenor_skateboard_cover_music", audio.GetAudioName(TallenorAudioID.ballet_map_music));
        Assert.Null(audio.GetAudioName(TallenorAudioID.None));
    }

    [Fact]
    public void RivalVideoRoleWearsTheRandomSuitOfItsVideo()
    {
        TestWorld.Reset();
        TallenorRoot.Init();
        GameGlobalData data = Instance<GameGlobalData>();

        // The JSON round trip gives the video in the same form the stored rival videos take.
        GameVideoData video = JsonMapper.ToObject<GameVideoData>(JsonMapper.ToJson(data.CreateRandomVideoData("Amy")));
        TallenorRoleEntity role = data.GetRoleByVideoData(video);

        Assert.Equal("player", role.Dress.DressHolder.id);
        // The role wears exactly one item per category, in hair, top, skirt, shoes order, matching
        // the video's dress list.
        string[] worn = new[] { "hair", "top", "skirt", "shoes" }.Select(c => role.Dress.GetDressItemsByCategory(c).Single().ItemHolder.id).ToArray();
        Assert.Equal(video.m_CurCharacterData.m_CurPlayerDressData, worn);
        // The scenes move a dancer through its animator's parent and orbit the camera round its pelvis.
        Assert.Same(role.transform, role.Animation.animator.transform.parent);
        Assert.NotNull(role.Animation.animator.transform.FindNode("Bip001 Pelvis", true));
    }
}
