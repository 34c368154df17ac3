using System;
using System.Collections.Generic;
using System.Reflection;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using Id = Game.TallenorSceneID;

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

    static GameGlobalData Data { get { return TallenorRoot.GetInstance<GameGlobalData>(); } }

    static void Boot(bool pGuidesDone)
    {
        TestWorld.Reset();
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);
        if (pGuidesDone)
        {
            GuideData.SetGuideFinished("guide_dressup");
            GuideData.SetGuideFinished("guide_contest");
        }
    }

    static void Set(object pTarget, string pField, object pValue)
    {
        for (Type t = pTarget.GetType(); ; t = t.BaseType)
        {
            FieldInfo f = t.GetField(pField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) { f.SetValue(pTarget, pValue); return; }
        }
    }

    static T Fill<T>(T pView, params object[] pFields)
    {
        for (int i = 0; i < pFields.Length; i += 2) Set(pView, (string)pFields[i], pFields[i + 1]);
        return pView;
    }

    static T Part<T>(Transform pParent, string pName, params object[] pFields) where T : Component
    {
        GameObject go = new GameObject(pName);
        go.transform.SetParent(pParent, false);
        return Fill(go.GetComponent<T>() ?? go.AddComponent<T>(), pFields);
    }

    static GameObject Obj(Transform pParent, string pName) { return Part<Transform>(pParent, pName).gameObject; }

    static GameObject Off(Transform pParent, string pName) { GameObject go = Obj(pParent, pName); go.SetActive(false); return go; }

    static PointerEventData Tap() { return new PointerEventData(EventSystem.current); }

    // The three rows of a mini leaderboard; each row holds its item view, medals, rank number and name.
    static Transform[] MiniRank(Transform pParent)
    {
        Transform[] rows = new Transform[3];
        object[] f = { 0, 0, 0, 0, 0, 0, "m_legs", Obj(pParent, "legs") };
        for (int i = 0; i < 3; i++)
        {
            Transform row = rows[i] = Obj(pParent, "row").transform;
            f[i * 2] = "Item_00" + (i + 1);
            f[i * 2 + 1] = Part<GameMiniRankItemView>(row, "item", "m_MainRoleBg", Part<Image>(row, "bg"), "m_FirstNum", Off(row, "1"),
                "m_SecondNum", Off(row, "2"), "m_ThirdNum", Off(row, "3"), "m_RankText", Part<Text>(row, "rank"), "m_PlayerName", Part<Text>(row, "name"));
        }
        Part<GameMiniRankControl>(pParent, "MiniRank", f);
        return rows;
    }

    static string Row(Transform pRow)
    {
        Func<string, bool> on = n => pRow.Find(n).gameObject.activeSelf;
        return (on("1") ? "1st " : on("2") ? "2nd " : on("3") ? "3rd " : pRow.Find("rank").GetComponent<Text>().text + " ") + pRow.Find("name").GetComponent<Text>().text;
    }

    static GameMapGlobalResultsControl Results(Transform pParent, GameRoleID pRole)
    {
        Transform t = Obj(pParent, "Results" + pRole).transform;
        Image vs = Part<Image>(t, "vs");
        Obj(vs.transform, "fx").AddComponent<ParticleSystem>();
        return Part<GameMapGlobalResultsControl>(t, "view", "m_BalletScore", Part<Text>(t, "b"), "m_HipHopScore", Part<Text>(t, "h"),
            "m_BalletCrown", Obj(t, "bc"), "m_HiphopCrown", Obj(t, "hc"), "m_BalletImage", Part<Image>(t, "bi"),
            "m_HiphopImage", Part<Image>(t, "hi"), "m_VSImage", vs, "m_RoleID", pRole);
    }

    static bool On(Component pView, string pPart) { return pView.transform.parent.Find(pPart).gameObject.activeSelf; }

    // The map scene as it loads: the manager with its guide, the character button, the scene buttons, the HUD and a marker.
    void BuildMap()
    {
        map = new GameObject("Map");
        map.SetActive(false);
        Transform t = map.transform;
        bgCamera = Obj(t, "BGCamera").AddComponent<Camera>();
        bgCamera.transform.position = new Vector3(0, 0, -10);
        manage = Fill(map.AddComponent<GameMapSceneManage>(), "m_BGCamera", bgCamera);
        roleButton = Part<TallenorUINormalButton>(t, "Map_Role");
        Part<MapGuideControl>(t, "Guide", "m_GuideCanvas", t, "m_Mask", Obj(t, "mask"), "m_RolePosition", roleButton.transform,
            "m_ContestPosition", t, "m_DanceTransform", Obj(t, "dance").transform, "m_DailyBonusButton", Obj(t, "daily").transform,
            "m_DanceRoot", t, "m_MapUIs", new List<Transform>(), "m_StartBtns", new List<GameObject>());
        flyTarget = Obj(t, "barStar").transform;
        GameObject flyStar = new GameObject("FlyStar");
        foreach (Id id in new[] { Id.Dressup, Id.Spa, Id.Makeup })
        {
            Transform b = Obj(t, id.ToString()).transform;
            Part<Image>(b, "line");
            Image icon = Part<Image>(b, "icon");
            icon.gameObject.AddComponent<TallenorUINormalButton>();
            Obj(icon.transform, "star"); Obj(icon.transform, "multistar"); Obj(icon.transform, "lock");
            Part<Image>(b, "name_img");
            buttons[id] = Fill(b.gameObject.AddComponent<GameSceneEnterBtnControl>(), "targetSceneId", id,
                "m_SpriteMaping", new List<SceneEnterSpriteMaping>(), "m_FlyStarPrefabs", flyStar, "m_FlyStarTargetTrans", flyTarget);
        }
        progress = Part<Text>(t, "progress");
        Part<GameMapProgressBarControl>(t, "Bar", "progressNum", progress, "fullEffect", Obj(t, "full"), "m_StarObject", flyTarget.gameObject, "ProgressMainImage", Part<Image>(t, "fill"));
        doorOpen = Part<TallenorUINormalButton>(t, "Map_Contest").gameObject;
        doorClose = Obj(t, "close");
        Part<GameMapDoorControl>(t, "Door", "m_DoorOpenButton", doorOpen, "m_DoorCloseButton", doorClose, "m_Door", Obj(t, "door"));
        coins = Part<Text>(t, "coins");
        Part<GameMapCoinsCtrl>(t, "Coins", "m_CoinsText", coins);
        balletBar = Results(t, GameRoleID.Ballet);
        hiphopBar = Results(t, GameRoleID.HipHop);
        ranks = Obj(t, "ranks");
        building = Obj(t, "building").transform;
        building.position = new Vector3(2, 1, 0);
        marker = Part<GameMapEnterBtnPointCtrl>(t, "marker", "m_BGCamera", bgCamera, "m_BuildTrans", building).transform;
        map.SetActive(true);
        Player.RunFrames(3);
    }

    float Line(Id pId) { return buttons[pId].transform.Find("line").GetComponent<Image>().fillAmount; }

    GameObject Icon(Id pId) { return buttons[pId].transform.Find("icon").gameObject; }

    [Fact]
    public void CharacterTapShowsTheSceneButtonsInTurnWithLocksAndAButtonEntersItsScene()
    {
        Boot(true);
        BuildMap();
        roleButton.OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.True(manage.mSceneEnterAniming);
        Assert.True(Line(Id.Dressup) > 0);
        Assert.Equal(0, Line(Id.Makeup));
        Player.Run(1f);
        Assert.True(manage.mSceneEnterShowed);
        Assert.Equal(Vector3.one, Icon(Id.Makeup).transform.localScale);
        Assert.True(Icon(Id.Spa).transform.Find("lock").gameObject.activeSelf);
        Assert.False(Icon(Id.Makeup).transform.Find("lock").gameObject.activeSelf);

        manage.OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.False(Icon(Id.Dressup).activeSelf);

        roleButton.OnPointerClick(Tap());
        Player.Run(1f);
        Icon(Id.Spa).GetComponent<TallenorUINormalButton>().OnPointerClick(Tap());
        Assert.Equal("Spa", SceneManager.LastLoadedScene);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void StarsFlyToTheBarAndTheDoorOpensAtTheMaximumOrWithTheDancepack()
    {
        Boot(true);
        for (int i = 0; i < 3; i++) Data.curRoleInfos.AddSceneStar(Id.Spa);
        BuildMap();
        Assert.Equal("0/3", progress.text);
        Assert.True(doorClose.activeSelf);
        roleButton.OnPointerClick(Tap());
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
        Boot(true);
        BuildMap();
        Assert.True(doorClose.activeSelf);
        Inventory.RecordPurchase(TallenorRoot.GetInstance<ITallenorStoreConfigData>().GetStoreKey(TallenorStoreID.Dancepack));
        Assert.True(doorOpen.activeSelf);
        Assert.Equal("3/3", progress.text);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void StatusShowsCoinsTheFansBarAndTheMiniLeaderboard()
    {
        Boot(true);
        Data.roleInfos(GameRoleID.Ballet).fans = 30;
        Data.roleInfos(GameRoleID.HipHop).fans = 10;
        Data.curRoleInfos.level = 1;
        BuildMap();
        Transform[] top = MiniRank(ranks.transform);
        Player.RunFrames(1);
        Data.curRoleInfos.level = 5;
        Data.curRoleInfos.rankData[3].fans = 1;
        Transform[] middle = MiniRank(ranks.transform);
        Player.RunFrames(1);
        int before = int.Parse(coins.text);
        TallenorRoot.GetInstance<GameGLDControl>().RoleProfileUnit.IncreaseMainRoleCurrency(50);
        TallenorRoot.GetInstance<GoldUpdateSignal>().Dispatch(50, false);
        Assert.Equal((before + 50).ToString(), coins.text);

        Assert.Equal(0.75f, balletBar.transform.parent.Find("bi").GetComponent<Image>().fillAmount);
        Assert.Equal(117.5f, balletBar.transform.parent.Find("vs").localPosition.x, 3);
        Assert.True(On(balletBar, "bc"));
        Assert.False(On(balletBar, "hc"));
        Assert.Equal(Vector3.zero, hiphopBar.transform.localScale);
        Data.curRole = GameRoleID.HipHop;
        Assert.Equal(Vector3.zero, balletBar.transform.localScale);
        Assert.Equal(Vector3.one, hiphopBar.transform.localScale);
        Data.roleInfos(GameRoleID.Ballet).fans = 10;
        hiphopBar.UpdateUI();
        Assert.False(On(hiphopBar, "bc") || On(hiphopBar, "hc"));

        List<GameRankItemData> rivals = Data.roleInfos(GameRoleID.Ballet).rankData;
        string me = Data.roleInfos(GameRoleID.Ballet).name;
        Assert.Equal(new[] { "1st " + me, "2nd " + rivals[0].name, "3rd " + rivals[1].name }, Array.ConvertAll(top, Row));
        Assert.Equal(new[] { "4 " + rivals[4].name, "5 " + me, "6 " + rivals[5].name }, Array.ConvertAll(middle, Row));
        Resources.Register("GameRankPopup", new GameObject("GameRankPopup"));
        Part<TallenorUINormalButton>(map.transform, "Map_Rank").OnPointerClick(Tap());
        Assert.True(TallenorMainController.isPopupShowing);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void ANewPlayerGetsTheDressupTalkAndOnceItsStepsAreDoneTheNextGuidePlays()
    {
        Boot(false);
        BuildMap();
        TalkGuideControl talk = UnityEngine.Object.FindObjectOfType<TalkGuideControl>();
        Assert.Equal(GameLocalization.Get("guide_map_dressup"), talk.GetComponentInChildren<Text>(true).text);
        Assert.False(manage.TapEnable);
        talk.OnPointerClick(Tap());
        roleButton.OnPointerClick(Tap());
        Player.Run(1f);
        Assert.NotNull(buttons[Id.Dressup].GetComponentInChildren<CCGuideManager>());
        Assert.False(Icon(Id.Spa).GetComponent<TallenorUINormalButton>().enabled);
        Icon(Id.Dressup).GetComponent<TallenorUINormalButton>().OnPointerClick(Tap());
        Assert.Equal("Dressup", SceneManager.LastLoadedScene);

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
        manage.OnDrag(new PointerEventData(EventSystem.current) { position = new Vector2(300, 200), delta = new Vector2(120, 0) });
        float now = bgCamera.WorldToViewportPoint(building.position).x;
        Assert.True(now > was);
        Assert.Equal(now, TallenorMainController.UICamera.WorldToViewportPoint(marker.position).x, 3);
        Assert.Empty(Player.Errors);
    }
}
