using System.Linq;
using System.Reflection;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

public class StageTests
{
    [Fact]
    public void StageDesignSwapsTheChosenFloorKeepsALockedOneAndRecordsTheMusicTrack()
    {
        GameDanceStageUIControl stage = BootStage();
        GameDanceData data = TallenorRoot.GetInstance<GameDanceData>();
        Transform floor = (Transform)Get(stage, "m_FloorParent");

        Item(stage, 4).OnPointerClick(Tap());
        Assert.Equal(4, data.m_CurDanceStageData[4]);
        Assert.Equal("bgm/tallenor_skateboard_skating_arena_music_4", data.bgMusicId);

        Category(stage, DanceStageCategory.DanceStage_Floor).OnPointerClick(Tap());
        Player.Run(1f);
        Assert.Equal("skatepark_track_001(Clone)", floor.GetChild(0).name);
        Item(stage, 3).OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.Equal("skatepark_track_004(Clone)", floor.GetChild(0).name);
        Assert.Equal(1, floor.childCount);
        Assert.Equal(3, data.m_CurDanceStageData[1]);

        Item(stage, 2).OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.Equal("skatepark_track_004(Clone)", floor.GetChild(0).name);
        Assert.Equal(3, data.m_CurDanceStageData[1]);
        Assert.False(Item(stage, 2).DanceStageItemData.m_Select);
        Assert.True(Item(stage, 3).DanceStageItemData.m_Select);
    }

    [Fact]
    public void SavingTheFilledOpenSlotsWritesTheMovesInSlotOrderAndSetsTheRouteNotes()
    {
        Boot();
        GameObject stageParent = new GameObject("Stage");
        DanceRouteManager route = Child(stageParent.transform, "Route").gameObject.AddComponent<DanceRouteManager>();
        route.bulletPointParents = new GameObject[0];
        GameDanceSelectDanceUIControl select = BuildSelect(stageParent);
        Player.RunFrames(1);
        select.Init();
        Player.RunFrames(1);

        foreach (GameDanceSelectSkillItemButton slot in select.GetComponentsInChildren<GameDanceSelectSkillItemButton>().Where(s => !s.isLock).Reverse())
        {
            slot.OnPointerClick(Tap());
            Player.RunFrames(1);
            select.GetComponentsInChildren<GameDanceSkillListItemButton>().First(b => b.DanceSkillData.m_Index == 1).OnPointerClick(Tap());
        }
        select.SaveSelectSkill();

        GameDanceData data = TallenorRoot.GetInstance<GameDanceData>();
        Assert.Equal(new[] { DanceMoveGroup.Jump, DanceMoveGroup.Banister, DanceMoveGroup.Barrier, DanceMoveGroup.Banister }, data.SelectSkills.Select(s => s.moveGroup));
        Assert.All(data.SelectSkills, s => Assert.Equal(1, s.m_Index));
        Assert.Equal(new[] { "arena_jump02", "arena_banister020", "arena_banister022", "arena_barrier02", "arena_banister020", "arena_banister022" },
            route.animEventNote.Where(n => n.danceMoveIndex < 4).Select(n => n.animState));
        Assert.All(route.animEventNote.Where(n => n.danceMoveIndex >= 4), n => Assert.Equal("", n.animState));
    }

    [Fact]
    public void RouteSpotsAreLockedUnlessDancetimeIsBoughtAndEachSlotListsOnlyItsMoveGroup()
    {
        GameDanceStageUIControl stage = BootStage();
        GameObject routePrefab = new GameObject("skatepark_route_001");
        Resources.Register(routePrefab.name, routePrefab);
        routePrefab.AddComponent<GameDanceStageItemTag>();
        DanceRouteManager route = routePrefab.AddComponent<DanceRouteManager>();
        route.bulletPointParents = new GameObject[0];
        route.pathParentTrans = Child(routePrefab.transform, "Path");
        GameObject spots = new GameObject("SpecialPathParent_0");
        Resources.Register(spots.name, spots);
        for (int i = 0; i < 8; i++)
        {
            Child(route.pathParentTrans, "Dance" + i);
            Child(spots.transform, "Spot" + i).gameObject.AddComponent<Image>();
        }

        Category(stage, DanceStageCategory.DanceStage_Route).OnPointerClick(Tap());
        Player.Run(1.5f);
        Image[] points = stage.specialPointsParent.GetComponentsInChildren<Image>();
        Assert.Equal(new[] { false, false, false, false, true, true, true, true }, points.Select(p => p.sprite == stage.lockPointUI));
        GameDanceSelectDanceUIControl select = BuildSelect(stage.stageParent);
        select.Init();
        Assert.Equal(4, select.GetComponentsInChildren<GameDanceSelectSkillItemButton>().Count(s => s.isLock));

        Inventory.RecordPurchase("com.zenmenia.skategirl.extratime");
        Assert.All(points, p => Assert.Same(stage.unLockPointUI, p.sprite));
        select.Init();
        Player.RunFrames(1);
        GameDanceSelectSkillItemButton[] slots = select.GetComponentsInChildren<GameDanceSelectSkillItemButton>();
        Assert.Equal(8, slots.Count(s => !s.isLock));
        foreach (GameDanceSelectSkillItemButton slot in slots)
        {
            slot.OnPointerClick(Tap());
            Player.RunFrames(1);
            GameDanceSkillListItemButton[] list = select.GetComponentsInChildren<GameDanceSkillListItemButton>();
            Assert.Equal(8, list.Length);
            Assert.All(list, b => Assert.Equal(slot.moveGroup, b.DanceSkillData.moveGroup));
        }
    }

    static void Boot()
    {
        TestWorld.Reset();
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(1);
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
    }

    // The contest scene's stage design UI under the UI camera, with its serialized fields, and the floor models.
    static GameDanceStageUIControl BootStage()
    {
        Boot();
        GameMusicControl music = new GameObject("DanceScene").AddComponent<GameMusicControl>();
        Transform uiCamera = new GameObject("UICamera").AddComponent<Camera>().transform;
        GameDanceStageUIControl stage = Child(uiCamera, "StageUI").gameObject.AddComponent<GameDanceStageUIControl>();
        Set(stage, "musicControl", music);
        Set(stage, "m_CategoryScroll", Scroll(stage.transform));
        Set(stage, "m_ItemScroll", Scroll(stage.transform));
        stage.stageParent = new GameObject("Stage");
        foreach (string parent in new[] { "m_BGParent", "m_FloorParent", "m_RouteParent", "m_AudioParent" })
        {
            Set(stage, parent, Child(stage.stageParent.transform, parent));
        }
        stage.modelParticels = Enumerable.Range(0, 3).Select(i => Child(stage.transform, "Particle").gameObject.AddComponent<ParticleSystem>()).ToArray();
        GameDanceNextButton next = Child(stage.transform, "StageDone").gameObject.AddComponent<GameDanceNextButton>();
        next.gameObject.SetActive(false);
        Set(stage, "m_NextBtn", next);
        Set(stage, "m_CategoryObj", Child(stage.transform, "Categories").gameObject);
        Set(stage, "m_BackToMap", Child(stage.transform, "BackToMap").gameObject);
        stage.lineRenderParent = Child(stage.transform, "Line").gameObject;
        Child(stage.lineRenderParent.transform, "RouteImage").gameObject.AddComponent<Image>();
        stage.specialPointsParent = Child(stage.transform, "Spots");
        stage.lockPointUI = Resources.Load<Sprite>("lock");
        stage.unLockPointUI = Resources.Load<Sprite>("unlock");
        for (int i = 1; i <= 5; i++)
        {
            GameObject model = new GameObject("skatepark_track_00" + i);
            Resources.Register(model.name, model);
            model.AddComponent<GameDanceStageItemTag>();
        }
        Player.RunFrames(1);
        stage.Init();
        Player.Run(1f);
        return stage;
    }

    static GameDanceSelectDanceUIControl BuildSelect(GameObject stageParent)
    {
        GameDanceSelectDanceUIControl select = new GameObject("SkillUI").AddComponent<GameDanceSelectDanceUIControl>();
        Set(select, "m_StageParent", stageParent);
        Set(select, "m_SlotParent", Child(select.transform, "Slots"));
        Set(select, "m_SkillScroll", Scroll(select.transform));
        Set(select, "m_SkillListObj", Child(select.transform, "List").gameObject);
        return select;
    }

    static GameDanceStageCategoryButton Category(GameDanceStageUIControl stage, DanceStageCategory id)
    {
        return stage.GetComponentsInChildren<GameDanceStageCategoryButton>().First(b => b.DanceStageCategoryData.CategoryID == id);
    }

    static GameDanceStageItemButton Item(GameDanceStageUIControl stage, int index)
    {
        return stage.GetComponentsInChildren<GameDanceStageItemButton>().First(b => b.DanceStageItemData.m_Index == index);
    }

    static TallenorScrollControl Scroll(Transform parent)
    {
        ScrollRect scroll = Child(parent, "Scroll").gameObject.AddComponent<ScrollRect>();
        scroll.content = Child(scroll.transform, "Grid").gameObject.AddComponent<GridLayoutGroup>().GetComponent<RectTransform>();
        return scroll.gameObject.AddComponent<TallenorScrollControl>();
    }

    static Transform Child(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent, false);
        return child;
    }

    static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static PointerEventData Tap()
    {
        return new PointerEventData(EventSystem.current);
    }
}
