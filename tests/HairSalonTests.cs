/*
 * Tests for the Hairsalon scene, which OpenSalon builds by hand. OpenSalon creates the camera, the
 * head and body colliders, the hair role, the UI with three category tabs, five tool tags, the
 * manager and the Next button, and keeps handles to them in fields for the tests and helpers, so
 * it must run first. Touch sets both the mouse position and one touch, and Release clears the
 * touches and steps a frame. The hair textures are 4×4 two-tone strands, so a dye result can be
 * checked by comparing a dark and a bright strand.
 */
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class HairSalonTests
{
    GameObject root, next;
    Image bar;
    HairSalonRoleControl role;
    Transform grid;
    Camera cam;
    HairSalonCategoryButton[] tabs;

    // Brown hair of strands alternately bright and dark, column by column.
    static Texture2D Strands()
    {
        // SetPixels fills the pixels row by row, so in a 4-wide texture the parity of the index is
        // the parity of the column: columns 0 and 2 get value 0.8 and columns 1 and 3 get 0.35,
        // all with hue 0.08 and saturation 0.7.
        Texture2D t = new Texture2D(4, 4);
        t.SetPixels(Enumerable.Range(0, 16).Select(i => Color.HSVToRGB(0.08f, 0.7f, i % 2 == 0 ? 0.8f : 0.35f)).ToArray());
        return t;
    }

    static void Touch(Vector3 screen)
    {
        // Both inputs are set to the same point, so code that reads either the mouse or the
        // touches sees the press.
        Input.mousePosition = screen;
        Input.SetTouches(new UnityEngine.Touch { position = screen });
    }

    static void Release()
    {
        // The release is seen only after a frame has run with no touches.
        Input.SetTouches();
        Player.RunFrames(1);
    }

    Vector3 OnHair(float u, float v)
    {
        // u and v in 0..1 are shifted by −0.5 into the hair renderer's local space and placed at z
        // −0.5, then projected by the main camera; (0.5, 0.5) maps to the renderer's own position.
        return cam.WorldToScreenPoint(role.HairRenderer.transform.TransformPoint(new Vector3(u - 0.5f, v - 0.5f, -0.5f)));
    }

    // The Hairsalon scene and the star popup prefab, as the scene would hold them.
    void OpenSalon()
    {
        Boot();
        // The brush is a white texture; the four hair textures get names padded to three digits by
        // {0:D3}, so 2 becomes girl_hair_002.
        Resources.Register("test/hair_brush_01", Texture2D.whiteTexture);
        for (int i = 1; i <= 4; i++)
            Resources.Register(string.Format("role/hair/common/textures/girl_hair_{0:D3}", i), Strands());
        SkillLevelPopup();
        TallenorMainController.EnterScene(TallenorSceneID.Hairsalon);

        root = new GameObject("Hairsalon");
        // The root stays inactive while the references are wired, so the components' Awake and
        // OnEnable run only when it is activated, with their fields already set.
        root.SetActive(false);
        Transform r = root.transform;
        Add<EventSystem>(r, "EventSystem");
        cam = MainCamera();
        cam.transform.SetParent(r, false);
        cam.orthographic = true;
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Collider head = Add<CapsuleCollider>(r, "Head"), body = Add<CapsuleCollider>(r, "Body");
        head.transform.position = new Vector3(0f, 2.5f, 0f);
        body.transform.position = new Vector3(0f, -2.5f, 0f);
        role = Add<HairSalonRoleControl>(r, "HairRole", "m_HeadCollider", head, "m_BodyCollider", body);
        HairPaintColorControl paint = role.gameObject.AddComponent<HairPaintColorControl>();
        Camera mirror = Add<Camera>(r, "MirrorCamera");
        Collider rotate = Add<CapsuleCollider>(r, "RotateArea");
        rotate.gameObject.AddComponent<Image>();
        rotate.transform.position = new Vector3(-2f, 0f, 5f);
        GameObject mid = Child(r, "MidRight");
        mid.SetActive(false);
        TallenorScrollControl scroll = Scroll(mid.transform);
        grid = scroll.GetComponent<ScrollRect>().content;
        HairSalonUIControl ui = Add<HairSalonUIControl>(mid, "UI", "m_ItemScroll", scroll, "m_RoleControl", role, "m_PaintColorControl", paint, "m_MainCam", cam, "m_MirrorCam", mirror,
            "m_PaintGuide", Add<HairPaintGuide>(r, "Guide", "m_From", r, "m_To", r));
        // tabs[0] is HairDress, tabs[1] HairColor and tabs[2] HairColorAuto; the tests pick tabs
        // by these positions.
        tabs = new[] { HairsalonCategory.HairDress, HairsalonCategory.HairColor, HairsalonCategory.HairColorAuto }
            .Select(c => Add<HairSalonCategoryButton>(ui.transform, c.ToString(), "m_stepType", c)).ToArray();
        HairSalonRotateControl rot = Add<HairSalonRotateControl>(r, "Rotate", "m_RoleControl", role, "m_UIControl", ui, "m_PaintControl", paint, "m_RotateCollider", rotate,
            "m_ColorPlate", new GameObject("Plate"), "m_Guide_Left", new GameObject("L"), "m_Guide_Right", new GameObject("R"));
        // The UI and rotate controls refer to each other, so the UI's m_RotateControl can only be
        // set after the rotate control exists.
        Set(ui, "m_RotateControl", rot);
        bar = Add<Image>(r, "Process");
        HairSalonAllItemView tools = Add<HairSalonAllItemView>(r, "Tools", "midRightRect", mid.AddComponent<RectTransform>(), "process", bar.gameObject,
            "m_Mask", new GameObject("Mask"), "m_RoleControl", role, "m_UIControl", ui);
        // The tool tags are created in the order that the first test expects for the completed
        // steps, each one starting inactive.
        foreach (HairsalonCategory c in new[] { HairsalonCategory.Scissors, HairsalonCategory.Shampoo, HairsalonCategory.Shower, HairsalonCategory.Direr, HairsalonCategory.Curler })
            Add<HairsalonCategoryTag>(tools.transform, c.ToString(), "category", c, "m_RoleControl", role).gameObject.SetActive(false);
        next = Child(r, "Next");
        next.SetActive(false);
        Add<GameHairSalonScenceManager>(r, "Manager", "hairRoleControl", role, "m_RoleID", GameRoleID.Ballet, "m_NextButton", next.AddComponent<TallenorUITweenScaleButton>(),
            "m_MirCam", mirror, "m_MirImage", Add<RawImage>(r, "Mirror"), "m_ProcessBar", bar);
        root.SetActive(true);
        Player.Run(1f);
    }

    T Item<T>(System.Func<T, bool> match) where T : Component
    {
        // First throws when no item in the list matches, so a missing button fails the test at
        // this point.
        return grid.GetComponentsInChildren<T>().First(match);
    }

    void ShowStyling(HairSalonCategoryButton tab)
    {
        // The first tab is never clicked, only waited on; any other tab is clicked first, then one
        // second passes for its list to fill.
        if (tab != tabs[0]) tab.OnPointerClick(Tap());
        Player.Run(1f);
    }

    [Fact]
    public void ToolStepsThenHairstyleAndDyeFillTheProgressAndNextLeavesWithTheNewHair()
    {
        OpenSalon();
        var done = new System.Collections.Generic.List<HairsalonCategory>();
        Instance<HairSalonPlayCompletePSSignal>().AddListener(done.Add);
        // Five rounds of pressing the head for 1.6 seconds, releasing and waiting 0.6 seconds;
        // each round must complete the next tool step.
        for (int i = 0; i < 5; i++)
        {
            Touch(cam.WorldToScreenPoint(role.HeadCollider.transform.position));
            Player.Run(1.6f);
            Release();
            Player.Run(0.6f);
        }
        Assert.Equal(new[] { HairsalonCategory.Scissors, HairsalonCategory.Shampoo, HairsalonCategory.Shower, HairsalonCategory.Direr, HairsalonCategory.Curler }, done);
        // The bar reads 0.75 after the tool steps alone, checked to three decimals.
        Assert.Equal(0.75f, bar.fillAmount, 3);
        ShowStyling(tabs[0]);

        // Hairstyle 2 is later checked as CharacterHairData index 2 and as the dress item
        // girl_hair_002.
        Item<HairSalonItemButton>(b => b.texture_index == 2).OnPointerClick(Tap());
        ShowStyling(tabs[2]);
        Item<HairSalonColorAutoButton>(b => b.texture_index == 10).OnPointerClick(Tap());
        Player.Run(1f);
        GameGlobalData data = Instance<GameGlobalData>();
        Assert.Equal(10, data.curRoleInfos.hairColorIndex);
        Assert.Equal(2, data.CharacterHairData.m_Index);
        Assert.True(role.HairRenderer.material.GetTexture("_LayerTex0") is Texture2D);
        // Next stays hidden just after the dye and must appear within the ten seconds that follow.
        Assert.False(next.activeSelf);

        Player.Run(10f);
        Assert.True(next.activeSelf);
        next.GetComponent<TallenorUITweenScaleButton>().OnPointerClick(Tap());
        TallenorDressItemModelSet hair = role.Role.Dress.GetDressItemsByCategory("hair")[0];
        Assert.Equal("girl_hair_002", hair.ItemHolder.id);
        Assert.True(hair.IsActive);
        Assert.Equal("Map", SceneManager.LastLoadedScene);
        Assert.Equal(10, Instance<GameRecordStateModel>().roleDB.First(d => d.roleID == GameRoleID.Ballet).hairColorIndex);

        // A Map scene base object makes the role rebuild; the stored colour 10 shows on the hair
        // as a _Hue of HSV hue 214/359 at full saturation and value.
        new GameObject("Map").AddComponent<GameGenericSceneBase>();
        Player.RunFrames(2);
        Material rebuilt = Instance<TallenorRoleControl>().CurRole.Dress.GetDressItemsByCategory("hair")[0].ItemRenderers[0].material;
        Assert.Equal(Color.HSVToRGB(214f / 359, 1, 1), rebuilt.GetColor("_Hue"));
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void SalonRules()
    {
        OpenSalon();
        // Dispatching the step signal with Curler moves the salon past the tool steps, so the
        // hairstyle list fills without any touch.
        Instance<HairSalonToNextStepSignal>().Dispatch(HairsalonCategory.Curler);
        Player.Run(1.5f);

        // A locked hairstyle is not put on while unpaid.
        SkinnedMeshRenderer before = role.HairRenderer;
        Item<HairSalonItemButton>(b => b.texture_index == 3).OnPointerClick(Tap());
        Player.RunFrames(2);
        Assert.Same(before, role.HairRenderer);
        Assert.Equal(1, Instance<GameGlobalData>().CharacterHairData.m_Index);

        // After a one-tap dye, the colours are listed in their sort order.
        ShowStyling(tabs[2]);
        Item<HairSalonColorAutoButton>(b => b.texture_index == 10).OnPointerClick(Tap());
        Player.Run(1f);
        ShowStyling(tabs[1]);
        int[] order = grid.GetComponentsInChildren<HairSalonColorButton>().Select(b => b.PaintData.index).ToArray();
        // The colour buttons must appear in this order, which starts with 21, 20 and 1 rather than
        // in index order.
        Assert.Equal(new[] { 21, 20, 1, 4, 18, 19, 2, 3, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 }, order);

        // A brush stroke colours the hair's texture under the stroke only, in colour 12's hue
        // (default fixes) with the darker strand kept darker.
        Item<HairSalonColorButton>(b => b.PaintData.index == 12).OnPointerClick(Tap());
        // The layer texture is taken before the stroke, and the dyed array is a snapshot to
        // compare against afterwards.
        Texture2D layer = (Texture2D)role.HairRenderer.material.GetTexture("_LayerTex0");
        Color32[] dyed = layer.GetPixels32();
        // The stroke runs along v = 0.3 from u = 0.3 to 0.6 in steps of 0.02, one frame per point.
        for (float u = 0.3f; u <= 0.6f; u += 0.02f)
        {
            Touch(OnHair(u, 0.3f));
            Player.RunFrames(1);
        }
        Release();
        Color32[] pixels = layer.GetPixels32();
        float hue, sat, dark, bright;
        // Both pixels lie on row 154 of a 512-wide layer, under the stroke; the second call
        // overwrites hue, so the hue checked is that of column 280.
        Color.RGBToHSV(pixels[154 * 512 + 230], out hue, out sat, out dark);
        Color.RGBToHSV(pixels[154 * 512 + 280], out hue, out sat, out bright);
        Assert.True(dark < bright);
        Assert.Equal(259f / 359, hue, 2);
        // Row 200, column 200 and row 154, column 450 lie outside the stroke and must match the
        // snapshot.
        Assert.Equal(dyed[200 * 512 + 200], pixels[200 * 512 + 200]);
        Assert.Equal(dyed[154 * 512 + 450], pixels[154 * 512 + 450]);
        Assert.Empty(Player.Errors);
    }
}
