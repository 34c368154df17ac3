/*
 * Checks small shared UI components on their own: the click-sound button, the title font chosen by
 * language, the hidden gift badge, the platform check of the terms-of-use button, the talk guide's
 * two ways of ending, and the scroll list's sizing. Most tests boot the test world, build the
 * component on bare GameObjects with children named as the component looks them up, and drive it
 * with Tap pointer events and Player frames. The scroll test only resets the world, and the terms
 * test reads the console to see whether a web view was opened.
 */
using System;
using System.IO;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class CommonUiTests
{
    [Fact]
    public void ClickSoundPlaysOnAPointerClick()
    {
        Boot();
        CommonPlaySoundButton button = new GameObject("Button").AddComponent<CommonPlaySoundButton>();

        button.OnPointerClick(Tap());

        AudioSource source = button.GetComponent<AudioSource>();
        string path = Instance<TallenorAudioBaseData>().GetAudioName(TallenorAudioID.Button_Click_01);
        Assert.True(source.isPlaying);
        // The clip is named after the file part of the path configured for the button click sound.
        Assert.Equal(Path.GetFileName(path), source.clip.name);
    }

    [Fact]
    public void TitleFontFollowsTheLanguageAndTheGiftBadgeStartsHidden()
    {
        Boot();
        Text english = new GameObject("Title").AddComponent<Text>();
        english.gameObject.AddComponent<TallenorTitleView>();
        Player.RunFrames(1);
        // Switched after the first title has run a frame, so that title keeps the default font and
        // only the second picks up the Chinese one.
        TallenorMainController.PluginManager.Language = TallenorLanguage.ChineseSimplified;
        Text chinese = new GameObject("Title").AddComponent<Text>();
        chinese.gameObject.AddComponent<TallenorTitleView>();
        GameObject gift = new GameObject("GiftButton");
        // The badge child exists before GiftSymbolControl is added, so the control finds it and
        // hides it.
        GameObject badge = Child(gift, "gift_symbol");
        gift.AddComponent<GiftSymbolControl>();
        Player.RunFrames(1);

        Assert.Equal("cactusdbnormal", english.font.name);
        Assert.NotEqual("cactusdbnormal", chinese.font.name);
        Assert.False(badge.activeSelf);
    }

    [Fact]
    public void TermsOfUseOpensOnlyOnAndroid()
    {
        Boot();
        TermsOfUseButton button = new GameObject("TermsOfUse").AddComponent<TermsOfUseButton>();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured to see whether a web view was logged; the finally block puts
        // the console back even when an assertion fails.
        Console.SetOut(log);
        try
        {
            button.OnPointerClick(Tap());
            Assert.DoesNotContain("web view", log.ToString());

            // Only after the platform is Android does a click log the terms web view.
            Application.platform = RuntimePlatform.Android;
            button.OnPointerClick(Tap());
            Assert.Contains("EtceteraAndroid web view: https://terms.example/terms_of_use_none_multiview.html", log.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void TalkEndsOnATapButATalkWithGoWaitsForGo()
    {
        Boot();
        GameObject prefab = new GameObject("TalkGuideControl");
        Add<Text>(prefab, "Line");
        Buttons(prefab.transform, "TalkGuide_Go");
        // Registered under this name so that TalkGuideControl.Create can load it.
        Resources.Register("TalkGuideControl", prefab);

        TalkGuideControl talk = TalkGuideControl.Create();
        int finished = 0;
        talk.onFinished = () => finished++;
        talk.PlayTalk("guide_map_dressup");
        Assert.Equal(GameLocalization.Get("guide_map_dressup"), talk.GetComponentInChildren<Text>().text);
        talk.OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.Equal(1, finished);
        // The tap ends a plain talk: onFinished fires once and the control is destroyed within a
        // frame.
        Assert.True(talk == null);

        TalkGuideControl gym = TalkGuideControl.Create();
        bool went = false;
        gym.PlayTalk("guide_map_gym");
        gym.onGoClick = () => went = true;
        // A talk that has a Go button ignores taps on the body; only the Go button ends it.
        gym.OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.False(went);
        gym.GetComponentInChildren<TallenorUINormalButton>().OnPointerClick(Tap());
        Player.RunFrames(1);
        Assert.True(went);
        Assert.True(gym == null);
    }

    [Fact]
    public void ScrollListIsSizedToItsItemsAndComesBackWhenItsGridIsEnabled()
    {
        TestWorld.Reset();
        ScrollRect scroll = new GameObject("List").AddComponent<ScrollRect>();
        GridLayoutGroup grid = Add<GridLayoutGroup>(scroll, "Grid");
        grid.transform.localPosition = new Vector3(0f, 40f, 0f);
        scroll.content = grid.GetComponent<RectTransform>();
        TallenorScrollControl list = scroll.gameObject.AddComponent<TallenorScrollControl>();
        list.GridGroup.SetInfo(new GridInfo { padding = new RectOffset(0, 0, 10, 10), cellSize = new Vector2(200f, 140f), spacing = new Vector2(0f, 20f) });
        for (int i = 0; i < 3; i++)
        {
            Child(grid, "Item");
        }

        list.InitSize();
        // Three 140-unit cells, two 20-unit gaps and 10 + 10 padding: 420 + 40 + 20 = 480.
        Assert.Equal(480f, grid.GetComponent<RectTransform>().GetHeight());

        // The grid is moved away by a 0.3 s tween that has finished within the 0.4 s run, so
        // enabling the cleared grid must put it back at y 40.
        CCAction.MoveLocalY(grid.gameObject, -1675f, 0.3f, LeanTweenType.linear);
        Player.Run(0.4f);
        list.Clear();
        Player.RunFrames(1);
        list.SetGridEnable(isEnable: true);
        Assert.Equal(0, grid.transform.childCount);
        Assert.Equal(40f, grid.transform.localPosition.y);
    }
}
