using System;
using System.Reflection;
using Game;
using UnityEngine;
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
    static T Fill<T>(T pView, bool pActive = true) where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            Type t = f.FieldType;
            if (f.GetValue(pView) != null || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
            GameObject go = new GameObject(f.Name);
            go.transform.SetParent(pView.transform, false);
            go.SetActive(pActive || t != typeof(GameObject));
            f.SetValue(pView, t == typeof(GameObject) ? (object)go : t == typeof(Transform) ? go.transform : go.AddComponent(t));
        }
        return pView;
    }

    static T Prefab<T>(string pPath, bool pActive = true) where T : Component
    {
        GameObject go = new GameObject(pPath);
        Resources.Register(pPath, go);
        return Fill(go.AddComponent<T>(), pActive);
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
}
