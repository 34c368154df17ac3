/*
 * Tests for the Map scene, which BuildMap builds by hand: it wires the objects while the map is
 * inactive, then activates it and runs three frames. It keeps handles to the scene buttons, HUD
 * texts, door objects, fans bars and the building marker. Boot(true) marks the dressup and contest
 * guides finished, so the guided flows do not take over. The helpers Row, On, Line and Icon read
 * the state back through child names, so these names must match the ones the builders create.
 */
using System;
using System.Collections.Generic;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using Id = Game.TallenorSceneID;
using static TestWorld;

public class MapTests
{
    GameObject map;
    GameMapSceneManage manage;
    TallenorUINormalButton roleButton;
    Camera bgCamera;
    Transform building, marker, flyTarget;
    Text progress, coins;
    GameObject doorOpen, doorClose, ranks;
    GameMapGlobalResultsControl balletBar, hiphopBar;
    Dictionary<Id, GameSceneEnterBtnControl> buttons = new Dictionary<Id, GameSceneEnterBtnControl>();

    /// <summary>
    /// Data is a shortcut to the GameGlobalData instance.
    /// </summary>
    static GameGlobalData Data { get { return Instance<GameGlobalData>(); } }

    static void Boot(bool pGuidesDone)
    {
        TestWorld.Boot();
        if (pGuidesDone)
        {
            GuideData.SetGuideFinished("guide_dressup");
            GuideData.SetGuideFinished("guide_contest");
        }
    }

    /// <summary>
    /// Off creates the child already inactive, as the medal objects start.
    /// </summary>
    static GameObject Off(Transform pParent, string pName) { GameObject go = Child(pParent, pName); go.SetActive(false); return go; }

    // The three rows of a mini leaderboard; each row holds its item view, medals, rank number and name.
    static Transform[] MiniRank(Transform pParent)
    {
        Transform[] rows = new Transform[3];
        // The array is a list of field name and value pairs for GameMiniRankControl: six slots for
        // three item pairs, then m_legs; the loop fills them, so i = 2 writes Item_003 to f[4] and
        // its view to f[5].
        object[] f = { 0, 0, 0, 0, 0, 0, "m_legs", Child(pParent, "legs") };
        for (int i = 0; i < 3; i++)
        {
            Transform row = rows[i] = Child(pParent, "row").transform;
            f[i * 2] = "Item_00" + (i + 1);
            f[i * 2 + 1] = Add<GameMiniRankItemView>(row, "item", "m_MainRoleBg", Add<Image>(row, "bg"), "m_FirstNum", Off(row, "1"),
                "m_SecondNum", Off(row, "2"), "m_ThirdNum", Off(row, "3"), "m_RankText", Add<Text>(row, "rank"), "m_PlayerName", Add<Text>(row, "name"));
        }
        Add<GameMiniRankControl>(pParent, "MiniRank", f);
        return rows;
    }

    static string Row(Transform pRow)
    {
        // An active medal gives 1st, 2nd or 3rd; otherwise the rank text is used, and the name
        // follows, so rank 4 with name X reads "4 X".
        Func<string, bool> on = n => pRow.Find(n).gameObject.activeSelf;
        return (on("1") ? "1st " : on("2") ? "2nd " : on("3") ? "3rd " : pRow.Find("rank").GetComponent<Text>().text + " ") + pRow.Find("name").GetComponent<Text>().text;
    }

    static GameMapGlobalResultsControl Results(Transform pParent, GameRoleID pRole)
    {
        Transform t = Child(pParent, "Results" + pRole).transform;
        Image vs = Add<Image>(t, "vs");
        Add<ParticleSystem>(vs.transform, "fx");
        // Each bar gets scores, crowns, images and a VS image with a particle child, all under one
        // parent, which On later searches.
        return Add<GameMapGlobalResultsControl>(t, "view", "m_BalletScore", Add<Text>(t, "b"), "m_HipHopScore", Add<Text>(t, "h"),
            "m_BalletCrown", Child(t, "bc"), "m_HiphopCrown", Child(t, "hc"), "m_BalletImage", Add<Image>(t, "bi"),
            "m_HiphopImage", Add<Image>(t, "hi"), "m_VSImage", vs, "m_RoleID", pRole);
    }

    /// <summary>
    /// This reads a sibling of the view by name, since the crowns and images sit under the view's
    /// parent.
    /// </summary>
    static bool On(Component pView, string pPart) { return pView.transform.parent.Find(pPart).gameObject.activeSelf; }

    // The map scene as it loads: the manager with its guide, the character button, the scene buttons, the HUD and a marker.
    void BuildMap()
    {
        map = new GameObject("Map");
        map.SetActive(false);
        Transform t = map.transform;
        bgCamera = Add<Camera>(t, "BGCamera");
        bgCamera.transform.position = new Vector3(0, 0, -10);
        manage = Set(map.AddComponent<GameMapSceneManage>(), "m_BGCamera", bgCamera);
        roleButton = Add<TallenorUINormalButton>(t, "Map_Role");
        Add<MapGuideControl>(t, "Guide", "m_GuideCanvas", t, "m_Mask", Child(t, "mask"), "m_RolePosition", roleButton.transform,
            "m_ContestPosition", t, "m_DanceTransform", Child(t, "dance").transform, "m_DailyBonusButton", Child(t, "daily").transform,
            "m_DanceRoot", t, "m_MapUIs", new List<Transform>(), "m_StartBtns", new List<GameObject>());
        flyTarget = Child(t, "barStar").transform;
        GameObject flyStar = new GameObject("FlyStar");
        // Each scene button has a line image whose fill Line reads, and an icon button with star,
        // multistar and lock children.
        foreach (Id id in new[] { Id.Dressup, Id.Spa, Id.Makeup, Id.Hairsalon, Id.SkateShop })
        {
            Transform b = Child(t, id.ToString()).transform;
            Add<Image>(b, "line");
            Image icon = Add<Image>(b, "icon");
            icon.gameObject.AddComponent<TallenorUINormalButton>();
            Child(icon.transform, "star"); Child(icon.transform, "multistar"); Child(icon.transform, "lock");
            Add<Image>(b, "name_img");
            buttons[id] = Set(b.gameObject.AddComponent<GameSceneEnterBtnControl>(), "targetSceneId", id,
                "m_SpriteMaping", new List<SceneEnterSpriteMaping>(), "m_FlyStarPrefabs", flyStar, "m_FlyStarTargetTrans", flyTarget);
        }
        progress = Add<Text>(t, "progress");
        Add<GameMapProgressBarControl>(t, "Bar", "progressNum", progress, "fullEffect", Child(t, "full"), "m_StarObject", flyTarget.gameObject, "ProgressMainImage", Add<Image>(t, "fill"));
        doorOpen = Add<TallenorUINormalButton>(t, "Map_Contest").gameObject;
        doorClose = Child(t, "close");
        Add<GameMapDoorControl>(t, "Door", "m_DoorOpenButton", doorOpen, "m_DoorCloseButton", doorClose, "m_Door", Child(t, "door"));
        coins = Add<Text>(t, "coins");
        Add<GameMapCoinsCtrl>(t, "Coins", "m_CoinsText", coins);
        balletBar = Results(t, GameRoleID.Ballet);
        hiphopBar = Results(t, GameRoleID.HipHop);
        ranks = Child(t, "ranks");
        building = Child(t, "building").transform;
        building.position = new Vector3(2, 1, 0);
        // The marker follows the building through the background camera; the drag test compares
        // its position with the building's.
        marker = Add<GameMapEnterBtnPointCtrl>(t, "marker", "m_BGCamera", bgCamera, "m_BuildTrans", building).transform;
        map.SetActive(true);
        Player.RunFrames(3);
    }

    float Line(Id pId) { return buttons[pId].transform.Find("line").GetComponent<Image>().fillAmount; }

    GameObject Icon(Id pId) { return buttons[pId].transform.Find("icon").gameObject; }

    [Fact]
    public void CharacterTapShowsTheSceneButtonsInTurnWithLocksAndAButtonEntersItsSceneOnceBought()
    {
        Boot(true);
        BuildMap();
        roleButton.OnPointerClick(Tap());
        Player.RunFrames(1);
        // One frame after the tap the reveal is running: the Dressup line has started, while the
        // Makeup line is still at zero.
        Assert.True(manage.mSceneEnterAniming);
        Assert.True(Line(Id.Dressup) > 0);
        Assert.Equal(0, Line(Id.Makeup));
        Player.Run(1f);
        Assert.True(manage.mSceneEnterShowed);
        Assert.Equal(Vector3.one, Icon(Id.Makeup).transform.localScale);
        // Spa starts locked and Makeup does not; tapping a locked Spa does not load it until the
        // SPA purchase is recorded.
        Assert.True(Icon(Id.Spa).transform.Find("lock").gameObject.activeSelf);
        Assert.False(Icon(Id.Makeup).transform.Find("lock").gameObject.activeSelf);

        // A tap on the map itself hides the scene buttons again.
        manage.OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.False(Icon(Id.Dressup).activeSelf);

        roleButton.OnPointerClick(Tap());
        Player.Run(1f);
        Icon(Id.Spa).GetComponent<TallenorUINormalButton>().OnPointerClick(Tap());
        Assert.NotEqual("Spa", SceneManager.LastLoadedScene);
        Inventory.RecordPurchase(Instance<ITallenorStoreConfigData>().GetStoreKey(TallenorStoreID.SPA));
        Icon(Id.Spa).GetComponent<TallenorUINormalButton>().OnPointerClick(Tap());
        Assert.Equal("Spa", SceneManager.LastLoadedScene);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void PendingStarsFlyToTheBarWithNoTapAndTheDoorOpensAtTheMaximumOrWithTheDancepack()
    {
        Boot(true);
        // Three stars for Spa are pending before the map is built, so the bar starts at 0/3 and
        // fills while the stars fly, with no tap.
        for (int i = 0; i < 3; i++) Data.curRoleInfos.AddSceneStar(Id.Spa);
        BuildMap();
        Assert.Equal("0/3", progress.text);
        Assert.True(doorClose.activeSelf);
        Player.Run(4f);
        Assert.True(Icon(Id.Spa).transform.Find("multistar").gameObject.activeSelf);
        Assert.Equal("3/3", progress.text);
        Assert.True(doorOpen.activeSelf);
        Assert.False(doorClose.activeSelf);
        Assert.Empty(Data.curRoleInfos.hadNewStarList);
        doorOpen.GetComponent<TallenorUINormalButton>().OnPointerClick(Tap());
        Assert.Equal("Dance", SceneManager.LastLoadedScene);

        UnityEngine.Object.Destroy(map);
        Player.RunFrames(1);
        // After a new boot the door is closed again; recording the Dancepack purchase opens it
        // with no frame step, and the bar reads 3/3.
        Boot(true);
        BuildMap();
        Assert.True(doorClose.activeSelf);
        Inventory.RecordPurchase(Instance<ITallenorStoreConfigData>().GetStoreKey(TallenorStoreID.Dancepack));
        Assert.True(doorOpen.activeSelf);
        Assert.Equal("3/3", progress.text);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void AStarPendingDuringTheSkateStoreGuideWaitsForItsCharacterTap()
    {
        Boot(true);
        // One contest done plus a pending Hairsalon star; the scene buttons must not show by
        // themselves within two seconds.
        Instance<GameRecordStateModel>().EnterDanceTime = 1;
        Data.curRoleInfos.AddSceneStar(Id.Hairsalon);
        BuildMap();
        Player.Run(2f);
        Assert.False(manage.mSceneEnterShowed);
        UnityEngine.Object.FindObjectOfType<TalkGuideControl>().OnPointerClick(Tap());
        roleButton.OnPointerClick(Tap());
        Player.Run(3f);
        // After the talk and the character tap only SkateShop holds a guide manager, the Hairsalon
        // icon is disabled, and the star has been counted as 1/3.
        Assert.False(map.transform.Find("mask").gameObject.activeSelf);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CCGuideManager>());
        Assert.NotNull(buttons[Id.SkateShop].GetComponentInChildren<CCGuideManager>());
        Assert.False(Icon(Id.Hairsalon).GetComponent<TallenorUINormalButton>().enabled);
        Assert.Empty(Data.curRoleInfos.hadNewStarList);
        Assert.Equal("1/3", progress.text);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void StatusShowsCoinsTheFansBarAndTheMiniLeaderboard()
    {
        Boot(true);
        // Ballet has 30 fans and hip-hop 10, with the player at level 1 for the first leaderboard.
        Data.roleInfos(GameRoleID.Ballet).fans = 30;
        Data.roleInfos(GameRoleID.HipHop).fans = 10;
        Data.curRoleInfos.level = 1;
        BuildMap();
        Transform[] top = MiniRank(ranks.transform);
        Player.RunFrames(1);
        // At level 5, with rival 3 set to 1 fan, a second leaderboard is built.
        Data.curRoleInfos.level = 5;
        Data.curRoleInfos.rankData[3].fans = 1;
        Transform[] middle = MiniRank(ranks.transform);
        Player.RunFrames(1);
        int before = int.Parse(coins.text);
        Instance<GameGLDControl>().RoleProfileUnit.IncreaseMainRoleCurrency(50);
        // The coin text changes only through this signal, here by exactly the 50 added.
        Instance<GoldUpdateSignal>().Dispatch(50, false);
        Assert.Equal((before + 50).ToString(), coins.text);

        // The fill is 30 / (30 + 10) = 0.75, and the crown goes to the side with more fans.
        Assert.Equal(0.75f, balletBar.transform.parent.Find("bi").GetComponent<Image>().fillAmount);
        Assert.Equal(117.5f, balletBar.transform.parent.Find("vs").localPosition.x, 3);
        Assert.True(On(balletBar, "bc"));
        Assert.False(On(balletBar, "hc"));
        // Only the current role's bar is shown, and changing curRole switches the scales with no
        // frame step.
        Assert.Equal(Vector3.zero, hiphopBar.transform.localScale);
        Data.curRole = GameRoleID.HipHop;
        Assert.Equal(Vector3.zero, balletBar.transform.localScale);
        Assert.Equal(Vector3.one, hiphopBar.transform.localScale);
        // With 10 fans each, neither side gets a crown.
        Data.roleInfos(GameRoleID.Ballet).fans = 10;
        hiphopBar.UpdateUI();
        Assert.False(On(hiphopBar, "bc") || On(hiphopBar, "hc"));

        List<GameRankItemData> rivals = Data.roleInfos(GameRoleID.Ballet).rankData;
        string me = Data.roleInfos(GameRoleID.Ballet).name;
        // At level 1 the player is first, ahead of rivals 0 and 1; at level 5 the player is fifth,
        // between rivals 4 and 5.
        Assert.Equal(new[] { "1st " + me, "2nd " + rivals[0].name, "3rd " + rivals[1].name }, Array.ConvertAll(top, Row));
        Assert.Equal(new[] { "4 " + rivals[4].name, "5 " + me, "6 " + rivals[5].name }, Array.ConvertAll(middle, Row));
        Resources.Register("GameRankPopup", new GameObject("GameRankPopup"));
        Add<TallenorUINormalButton>(map.transform, "Map_Rank").OnPointerClick(Tap());
        Assert.True(TallenorMainController.isPopupShowing);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void ANewPlayerGetsTheDressupTalkAndOnceItsStepsAreDoneTheNextGuidePlays()
    {
        Boot(false);
        BuildMap();
        TalkGuideControl talk = UnityEngine.Object.FindObjectOfType<TalkGuideControl>();
        // A new player gets the dressup talk, and map taps stay off while it shows.
        Assert.Equal(GameLocalization.Get("guide_map_dressup"), talk.GetComponentInChildren<Text>(true).text);
        Assert.False(manage.TapEnable);
        talk.OnPointerClick(Tap());
        roleButton.OnPointerClick(Tap());
        Player.Run(1f);
        // The guide sits on Dressup and Spa is disabled, so only Dressup can be entered.
        Assert.NotNull(buttons[Id.Dressup].GetComponentInChildren<CCGuideManager>());
        Assert.False(Icon(Id.Spa).GetComponent<TallenorUINormalButton>().enabled);
        Icon(Id.Dressup).GetComponent<TallenorUINormalButton>().OnPointerClick(Tap());
        Assert.Equal("Dressup", SceneManager.LastLoadedScene);

        // With dressup finished, a rebuilt map plays the contest talk.
        GuideData.SetGuideFinished("guide_dressup");
        UnityEngine.Object.Destroy(map);
        BuildMap();
        talk = UnityEngine.Object.FindObjectOfType<TalkGuideControl>();
        Assert.Equal(GameLocalization.Get("guide_map_contest"), talk.GetComponentInChildren<Text>(true).text);
        Assert.False(manage.TapEnable);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void DraggingTheMapMovesTheBuildingMarker()
    {
        Boot(true);
        BuildMap();
        float was = bgCamera.WorldToViewportPoint(building.position).x;
        // A drag of 120 pixels to the right must move the building right in the background view,
        // with the marker at the same x in the UI camera, to three decimals.
        manage.OnDrag(new PointerEventData(EventSystem.current) { position = new Vector2(300, 200), delta = new Vector2(120, 0) });
        float now = bgCamera.WorldToViewportPoint(building.position).x;
        Assert.True(now > was);
        Assert.Equal(now, TallenorMainController.UICamera.WorldToViewportPoint(marker.position).x, 3);
        Assert.Empty(Player.Errors);
    }
}
