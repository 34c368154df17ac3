/*
 * Tests the boot and popups. The first test starts the main controller on a record set in advance
 * and checks that the record, rival videos, Intro scene and cover music are in place. The second
 * opens a popup from a registered prefab and closes it through its close button and then through
 * the back key. Both rely on ClosedPopup, which Boot fills from the popup-closed signal.
 */
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class StartTests
{
    [Fact]
    public void BootBuildsTheContextLoadsTheRecordAndEntersTheIntro()
    {
        TestWorld.Reset();
        TallenorRoot.Init();
        // The intro key is written before the controller exists, and it must still be there after
        // the boot.
        Instance<GameRecordStateModel>().SetData(GameGlobalData.introEnterKey, true);

        TallenorMainController main = new GameObject("Main").AddComponent<TallenorMainController>();
        // Three frames let the controller build the context, load the record and enter Intro.
        Player.RunFrames(3);

        GameGlobalData data = Instance<GameGlobalData>();
        Assert.Same(main, Instance<TallenorMainController>());
        Assert.True(data.recordStateModel.HasKey(GameGlobalData.introEnterKey));
        Assert.NotEmpty(data.recordVideoModel.BalletRankVideoList);
        Assert.Equal(TallenorSceneID.Intro, data.CurSceneID);
        Assert.Equal("Intro", SceneManager.LastLoadedScene);
        Assert.Equal("bgm/tallenor_skateboard_cover_music", data.bgAudioID);
    }

    [Fact]
    public void APopupOpensFromItsPrefabAndItsCloseButtonOrTheBackKeySendsItsKey()
    {
        Boot();
        GameObject prefab = new GameObject("DailyBonusPopup");
        Resources.Register("DailyBonusPopup", prefab);
        prefab.AddComponent<TallenorGenericPopupBase>().popupKey = "DailyBonus";
        Buttons(prefab.transform, "Popup_Close");

        // A popup with no registered prefab gives null.
        Assert.Null(TallenorMainController.ShowPopup("NoSuchPopup", IModalMaskType.Masked));
        TallenorGenericPopupBase popup = TallenorMainController.ShowPopup<TallenorGenericPopupBase>("DailyBonusPopup", IModalMaskType.NonMasked);
        Player.RunFrames(2);
        Assert.True(TallenorMainController.isPopupShowing);
        // The close button sends the popup's key through the closed signal and ends the showing
        // state.
        Press("Popup_Close", popup);
        Player.RunFrames(1);

        Assert.Equal("DailyBonus", ClosedPopup);
        Assert.False(TallenorMainController.isPopupShowing);

        ClosedPopup = null;
        TallenorMainController.ShowPopup("DailyBonusPopup", IModalMaskType.Masked);
        Player.RunFrames(2);
        // With a popup showing, PressBack returns true and closes it with the same key.
        Assert.True(((BackButtonService)Instance<IBackButtonService>()).PressBack());
        Assert.Equal("DailyBonus", ClosedPopup);
    }
}
