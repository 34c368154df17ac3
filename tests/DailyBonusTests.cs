/*
 * Drives the daily bonus from a hand-built popup prefab through claims, streaks, dress rewards and
 * the video-funded extra pick. RegisterPrefabs builds the popup and coin group as named resources,
 * and Open or PickFirst create the popup and let a second of play pass. The tests share state kept
 * outside the popup: DailyBonusData.Instance with its progress and reward tables, the claim time
 * in PlayerPrefs, RewardedAds.Ready and recorded purchases. Results are then read from the boxes,
 * the day markers, the wallet and the guide flags.
 */
using System;
using System.Collections.Generic;
using Game;
using TabTale;
using TabTale.Plugins.Ads;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class DailyBonusTests
{
    [Fact]
    public void ANewPlayerPicksTheFirstGiftFromTheMapButtonAndTheGiftIsNotDueAgainToday()
    {
        BootWithPrefabs();
        GuideData.SetGuideFinished("guide_skatestore");
        GameObject map = new GameObject("DailyBonusButton");
        GameObject body = Child(map, "Body");
        // The button's private body field is wired by name, since the test checks it is shown
        // while a gift is due and hidden once claimed.
        Set(map.AddComponent<GameMapUIDailyBonusButton>(), "m_BodyGo", body);
        Player.Run(1.5f);
        Assert.True(body.activeSelf);

        map.GetComponent<GameMapUIDailyBonusButton>().OnPointerClick(Tap());
        Player.Run(1f);
        DailyBonusPopupView popup = UnityEngine.Object.FindObjectOfType<DailyBonusPopupView>();
        // A first claim opens on day 1 with the close button hidden, so the player has to pick a
        // box.
        Assert.True(Find(popup, "BackGround/Day1/ActivePanel").activeSelf);
        Assert.False(Find(popup, "BackGround/Popup_Close").activeSelf);
        Box(popup, 0).OnPointerClick(Tap());
        Player.Run(5f);

        Assert.Equal("DailyBonus", ClosedPopup);
        Assert.False(TallenorMainController.isPopupShowing);
        // The first gift brings the wallet to 500.
        Assert.Equal(500, new GameGLDRoleProfileUnit().MainRoleCurrencyAmount);
        Assert.Equal(2, DailyBonusData.Instance.CurDailyProgress);
        Assert.False(DailyBonusData.Instance.DailyGiftAvailable);
        Assert.False(GuideData.GetGuideEnable("guide_dailybonus"));
        Assert.False(body.activeSelf);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void AMissedDayRestartsTheStreakAndDayFiveOpensEveryBoxFromTheEndTable()
    {
        BootWithPrefabs();
        GuideData.SetGuideFinished("guide_dailybonus");
        DailyBonusData data = DailyBonusData.Instance;
        data.CurDailyProgress = 5;
        // A claim 49 hours ago skips a day, so the streak drops from 5 back to 1 and the normal
        // coin table is used.
        ClaimedHoursAgo(49);
        DailyBonusPopupView popup = Open();
        Assert.Equal(1, data.CurDailyProgress);
        Assert.True(Find(popup, "BackGround/Day1/ActivePanel").activeSelf);
        Assert.Equal(data.AllRewardItemDatas_Coin, data.CoinDatasTemp);
        UnityEngine.Object.Destroy(popup.gameObject);
        // The old popup is destroyed and given a frame to go before the second one opens.
        Player.RunFrames(1);

        data.CurDailyProgress = 5;
        // A claim 25 hours ago is the next day, so day 5 keeps its streak and day 4 is shown
        // complete.
        ClaimedHoursAgo(25);
        // A fixed seed makes the rewards drawn from the end table repeat from run to run.
        UnityEngine.Random.InitState(5);
        popup = Open();
        Assert.True(Find(popup, "BackGround/Day4/haveCompletePanel").activeSelf);
        DailyRewardItemView[] boxes = popup.GetComponentsInChildren<DailyRewardItemView>();
        Press("OpenAllItem", popup);
        Player.Run(6f);

        int gold = 0;
        // Only gold boxes are checked against the end table, and their coins added up must equal
        // the whole wallet.
        foreach (DailyRewardItemView box in boxes)
        {
            DailyRewardItemData reward = box.mItemData;
            if (reward.type == DailyRewardType.Gold)
            {
                Assert.Contains(reward, data.AllRewardItemDatas_Coin_End);
                gold += reward.CoinNum;
            }
        }
        Assert.True(gold > 0);
        Assert.Equal(gold, new GameGLDRoleProfileUnit().MainRoleCurrencyAmount);
        Assert.False(TallenorMainController.isPopupShowing);
        Assert.Equal(6, data.CurDailyProgress);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void AWonDressIsUnlockedAndNotDrawnAgain()
    {
        BootWithPrefabs();
        GuideData.SetGuideFinished("guide_dailybonus");
        DailyBonusData data = DailyBonusData.Instance;
        DailyBonusPopupView popup = Open();
        // The reward rate list holds only Dress, so the box opened next draws a dress.
        data.dailyRewardRate = new List<DailyRewardType> { DailyRewardType.Dress };
        Box(popup, 0).OnPointerClick(Tap());
        Player.Run(2f);

        string id = Box(popup, 0).mItemData.itemData.id;
        Assert.True(Instance<TallenorDressStateModel>().IsItemPurchased(id));
        // A hundred more draws never return the dress already won.
        for (int i = 0; i < 100; i++)
            Assert.NotEqual(id, data.GetRandomReward().itemData.id);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void TheExtraPickIsOfferedOnlyWithAReadyVideoAndNotToBuyers()
    {
        BootWithPrefabs();
        GuideData.SetGuideFinished("guide_dailybonus");
        // With no rewarded video ready, the extra pick stays hidden and only HaveDone is offered.
        DailyBonusPopupView popup = PickFirst();
        Assert.False(Find(popup, "BackGround/MoreAward").activeSelf);
        Assert.True(Find(popup, "BackGround/HaveDone").activeSelf);

        // Once a video is ready, the extra pick shows and, after it is pressed, a second box can
        // be opened.
        RewardedAds.Ready = true;
        popup = PickFirst();
        Assert.True(Find(popup, "BackGround/MoreAward").activeSelf);
        Press("MoreAward", popup);
        Player.Run(1f);
        Box(popup, 1).OnPointerClick(Tap());
        Assert.True(Box(popup, 1).HaveOpenGift);

        // After the no-ads purchase is recorded, the RV status signal hides the extra pick again.
        Inventory.RecordPurchase("com.zenmenia.skategirl.noads");
        popup = PickFirst();
        Instance<UpdateRvStatusSignal>().Dispatch();
        Assert.False(Find(popup, "BackGround/MoreAward").activeSelf);
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void ABoxRevealedWhenDoneIsNotOpenedAgain()
    {
        BootWithPrefabs();
        GuideData.SetGuideFinished("guide_dailybonus");
        DailyBonusPopupView popup = PickFirst();
        Press("HaveDone", popup);

        // Once HaveDone is pressed, revealing a box returns a delay of 0 and leaves it unopened.
        Assert.Equal(0f, Box(popup, 1).OpenAuto());
        Assert.False(Box(popup, 1).HaveOpenGift);
        Assert.Empty(Player.Errors);
    }

    static void BootWithPrefabs()
    {
        Boot();
        RegisterPrefabs();
    }

    static DailyBonusPopupView Open()
    {
        DailyBonusPopupView popup = DailyBonusPopupView.Create();
        Player.Run(1f);
        return popup;
    }

    /// A new day's popup (the last one gone) with its first box picked.
    static DailyBonusPopupView PickFirst()
    {
        // Any earlier popup is destroyed and a frame is run so it is gone before the new day's
        // popup opens.
        foreach (DailyBonusPopupView old in UnityEngine.Object.FindObjectsOfType<DailyBonusPopupView>())
            UnityEngine.Object.Destroy(old.gameObject);
        Player.RunFrames(1);
        DailyBonusData.Instance.ResetTime();
        DailyBonusPopupView popup = Open();
        Box(popup, 0).OnPointerClick(Tap());
        Player.Run(2f);
        return popup;
    }

    static void ClaimedHoursAgo(int pHours)
    {
        // The claim time is stored as the tick count of local time minus pHours, written as a
        // string.
        PlayerPrefs.SetString("DailyBonus_ClaimTime", DateTime.Now.AddHours(-pHours).Ticks.ToString());
    }

    static GameObject Find(Component pRoot, string pPath)
    {
        // Transform.Find takes a slash-separated path below the root and returns null when nothing
        // matches, so a wrong path fails here with a null reference.
        return pRoot.transform.Find(pPath).gameObject;
    }

    static DailyRewardItemView Box(DailyBonusPopupView pPopup, int pIndex)
    {
        // Boxes are named Box0 to Box3 under BackGround.
        return Find(pPopup, "BackGround/Box" + pIndex).GetComponent<DailyRewardItemView>();
    }

    /// The popup prefab with its boxes and day markers, and the coin group, as the game's prefabs hold them.
    static void RegisterPrefabs()
    {
        GameObject root = new GameObject("DailyBonusPopup");
        Resources.Register("DailyBonusPopup", root);
        DailyBonusPopupView view = root.AddComponent<DailyBonusPopupView>();
        view.popupKey = "DailyBonus";
        GameObject bg = Child(root, "BackGround");
        // Set takes name and value pairs, wiring the popup's buttons, help text, close button,
        // coin target and anchor.
        Set(view, "mHelpTextPanel", Add<RectTransform>(bg, "HelpPanel").gameObject, "mHelpText", Add<Text>(bg, "HelpText"), "mShowRvButton", Add<TallenorUITweenScaleButton>(bg, "MoreAward"),
            "mHaveDoneButton", Add<TallenorUITweenScaleButton>(bg, "HaveDone"), "mOpenAllBoxButton", Add<TallenorUITweenScaleButton>(bg, "OpenAllItem").gameObject,
            "closeBtn", Add<TallenorUINormalButton>(bg, "Popup_Close").gameObject, "CoinMoveTarget", Child(bg, "CoinIcon").transform, "AnchorObj", Child(root, "Anchor").transform);
        view.guideHandObj = Child(bg, "Hand");
        List<DailyRewardItemView> boxes = new List<DailyRewardItemView>();
        // Four boxes, each with an Image, a gifticon Animation holding an empty clip, an
        // Awardeffect child and an AwardIcon with its coinNum text.
        for (int i = 0; i < 4; i++)
        {
            DailyRewardItemView box = Add<DailyRewardItemView>(bg, "Box" + i);
            box.gameObject.AddComponent<Image>();
            Add<Animation>(box, "gifticon").clip = new AnimationClip();
            Child(box, "Awardeffect");
            Add<Text>(Add<Image>(box, "AwardIcon"), "coinNum");
            boxes.Add(box);
        }
        Set(view, "giftItems", boxes);
        // Five day markers, Day1 to Day5, with DayIndex 1 to 5 and the completed, active and
        // upcoming panels.
        for (int day = 1; day <= 5; day++)
        {
            DailyBonusProgressView marker = Add<DailyBonusProgressView>(bg, "Day" + day, "DayIndex", day);
            foreach (string panel in new[] { "haveCompletePanel", "ActivePanel", "willshowPanel" })
                Set(marker, panel, Add<Image>(marker, panel));
            Set(marker, "textTitle", Add<Text>(marker, "Title"), "completeSymbol", Add<Image>(marker, "Tick").gameObject);
        }

        // The coin group prefab carries five flying coins.
        GameObject coins = new GameObject("CoinGround");
        Resources.Register("CoinGround", coins);
        GameObject[] flying = new GameObject[5];
        for (int i = 0; i < flying.Length; i++)
            flying[i] = Child(coins, "coin" + i);
        Set(coins.AddComponent<DailyRewardCoinView>(), "Allcoins", flying);
    }
}
