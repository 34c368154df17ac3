/*
 * Tests the Dance scene's stage design and move selection on the scene TestWorld.DanceScene
 * builds. Stage enters it after one contest. Category and Item find buttons by the data they hold,
 * so they return whatever copies the UI currently shows. Taps go through OnPointerClick, and
 * Player.Run or RunFrames lets spawning and tweens finish before each check.
 */
using System.Linq;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class StageTests
{
    // A later contest opens the Dance scene on its stage design.
    static GameDanceStageUIControl Stage()
    {
        DanceScene(1);
        return Object.FindObjectOfType<GameDanceStageUIControl>();
    }

    static GameDanceStageCategoryButton Category(DanceStageCategory pCategory)
    {
        return Object.FindObjectsOfType<GameDanceStageCategoryButton>().First(b => b.DanceStageCategoryData.CategoryID == pCategory);
    }

    static GameDanceStageItemButton Item(int pIndex)
    {
        return Object.FindObjectsOfType<GameDanceStageItemButton>().First(b => b.DanceStageItemData.m_Index == pIndex);
    }

    [Fact]
    public void StageDesignSwapsTheChosenFloorKeepsALockedOneAndRecordsTheMusicTrack()
    {
        Transform floor = Get<Transform>(Stage(), "m_FloorParent");
        GameDanceData data = Instance<GameDanceData>();

        // Before any category is tapped, item 4 is stored at slot 4 of m_CurDanceStageData and
        // sets the music track ending in _4.
        Item(4).OnPointerClick(Tap());
        Assert.Equal(4, data.m_CurDanceStageData[4]);
        Assert.Equal("bgm/tallenor_skateboard_skating_arena_music_4", data.bgMusicId);

        Category(DanceStageCategory.DanceStage_Floor).OnPointerClick(Tap());
        Player.Run(1f);
        // The floor category starts with track_001. Item 3 swaps in track_004, so item index n
        // shows model n + 1, and the old model is removed, leaving one child.
        Assert.Equal("skatepark_track_001(Clone)", floor.GetChild(0).name);
        Item(3).OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.Equal("skatepark_track_004(Clone)", floor.GetChild(0).name);
        Assert.Equal(1, floor.childCount);
        Assert.Equal(3, data.m_CurDanceStageData[1]);

        // Tapping item 2 changes nothing: the floor, the stored index and the selection stay on
        // item 3.
        Item(2).OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.Equal("skatepark_track_004(Clone)", floor.GetChild(0).name);
        Assert.Equal(3, data.m_CurDanceStageData[1]);
        Assert.False(Item(2).DanceStageItemData.m_Select);
        Assert.True(Item(3).DanceStageItemData.m_Select);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void SavingTheFilledOpenSlotsWritesTheMovesInSlotOrderAndSetsTheRouteNotes()
    {
        DanceRouteManager route = DanceScene().curRouteManager;
        // With no contests played, four slots are open. Moves are chosen last slot first, with
        // list index 1 in each.
        ChooseMoves(1, true);

        GameDanceData data = Instance<GameDanceData>();
        // Moves are saved in slot order, not in the order they were chosen.
        Assert.Equal(new[] { DanceMoveGroup.Jump, DanceMoveGroup.Banister, DanceMoveGroup.Barrier, DanceMoveGroup.Banister }, data.SelectSkills.Select(s => s.moveGroup));
        Assert.All(data.SelectSkills, s => Assert.Equal(1, s.m_Index));
        // Each banister move gives two route notes (020 and 022), the other moves one each. Notes
        // for moves 4 and later have an empty animState.
        Assert.Equal(new[] { "arena_jump02", "arena_banister020", "arena_banister022", "arena_barrier02", "arena_banister020", "arena_banister022" },
            route.animEventNote.Where(n => n.danceMoveIndex < 4).Select(n => n.animState));
        Assert.All(route.animEventNote.Where(n => n.danceMoveIndex >= 4), n => Assert.Equal("", n.animState));
    }

    [Fact]
    public void RouteSpotsAreLockedUnlessDancetimeIsBoughtAndEachSlotListsOnlyItsMoveGroup()
    {
        GameDanceStageUIControl stage = Stage();
        // A route prefab with empty bullet parents, tagged as a stage item. Eight Dance children
        // and eight spots are registered as SpecialPathParent_0.
        DanceRouteManager route = Prefab<DanceRouteManager>("skatepark_route_001", "bulletPointParents", new GameObject[0]);
        route.gameObject.AddComponent<GameDanceStageItemTag>();
        GameObject spots = new GameObject("SpecialPathParent_0");
        Resources.Register(spots.name, spots);
        for (int i = 0; i < 8; i++)
        {
            Child(route.pathParentTrans, "Dance" + i);
            Add<Image>(spots, "Spot" + i);
        }

        Press("StageDone");
        Player.Run(3f);
        // Without Dancetime, four of the eight slots are locked.
        Assert.Equal(4, Object.FindObjectsOfType<GameDanceSelectSkillItemButton>().Count(s => s.isLock));
        Press("BackStage");
        Player.Run(3f);
        Category(DanceStageCategory.DanceStage_Route).OnPointerClick(Tap());
        Player.Run(1.5f);
        Image[] points = stage.specialPointsParent.GetComponentsInChildren<Image>();
        // The first four route spots are open and the last four show the lock sprite.
        Assert.Equal(new[] { false, false, false, false, true, true, true, true }, points.Select(p => p.sprite == stage.lockPointUI));

        Inventory.RecordPurchase("com.zenmenia.skategirl.extratime");
        // Recording the extratime purchase swaps every spot to the unlock sprite at once, and all
        // eight slots open.
        Assert.All(points, p => Assert.Same(stage.unLockPointUI, p.sprite));
        Press("StageDone");
        Player.Run(3f);
        GameDanceSelectSkillItemButton[] slots = Object.FindObjectsOfType<GameDanceSelectSkillItemButton>();
        Assert.Equal(8, slots.Count(s => !s.isLock));
        foreach (GameDanceSelectSkillItemButton slot in slots)
        {
            slot.OnPointerClick(Tap());
            Player.RunFrames(1);
            GameDanceSkillListItemButton[] list = Object.FindObjectsOfType<GameDanceSkillListItemButton>();
            Assert.Equal(8, list.Length);
            // Each slot's list shows eight moves, all from that slot's move group.
            Assert.All(list, b => Assert.Equal(slot.moveGroup, b.DanceSkillData.moveGroup));
        }
    }
}
