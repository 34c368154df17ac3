/*
 * Builds Spa and Nail scene parts by hand and drives their tools with pointer events, using
 * Player.Run to advance time. Tool prefabs are registered as resources, and the tray spawns its
 * own copies, which the test then fetches from the tray. Other tests check the makeup catalogue,
 * the chosen makeup items and the idle face animation cycle. No test here calls TestWorld.Reset
 * directly.
 */
using System.Linq;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;
using static TestWorld;

public class SpaMakeupNailTests
{
    // A point of the unit face box at the origin, as the main camera sees it.
    static PointerEventData At(float u, float v)
    {
        // u and v from 0 to 1 span the front face (z = -0.5) of a unit box centred at the origin.
        // At(0.5, 0.5) is the face centre (0, 0, -0.5), and At(2, 2) maps to (1.5, 1.5, -0.5),
        // outside the box. The tests place the camera at z = -10.
        return new PointerEventData(EventSystem.current) { position = Camera.main.WorldToScreenPoint(new Vector3(u - 0.5f, v - 0.5f, -0.5f)) };
    }

    static T Tool<T>(string path, SpaCategory category) where T : SpaDragButton
    {
        // The tool gets its category and an Icon child, then is registered under its path so the
        // tray can spawn it.
        T tool = new GameObject(path).AddComponent<T>();
        Set(tool, "m_category", category, "m_Icon", Child(tool, "Icon"));
        Resources.Register(path, tool.gameObject);
        return tool;
    }

    [Fact]
    public void SpaMaskReachesEveryTargetThenTheSteamerWorksOnlyOverTheFaceThenNext()
    {
        Boot();
        TallenorMainController.EnterScene(TallenorSceneID.Spa);
        MainCamera().transform.position = new Vector3(0, 0, -10);
        SkillLevelPopup();
        SpaSteamButton steam = Tool<SpaSteamButton>("Spa/Plant_Steam", SpaCategory.Steam);
        Set(steam, "m_Progress", Add<Image>(steam, "Progress"), "m_IconImage", Add<Image>(steam, "IconImage"), "m_ParticlePos", steam.transform.Find("Icon"));
        Tool<SpaPouchButton>("Spa/Plant_Pouch", SpaCategory.Pouch);

        GameObject root = new GameObject("Spa");
        // The root stays inactive while parts are added and fields are set, so the components
        // start only when the root is activated, with everything wired.
        root.SetActive(false);
        SpaSceneManager scene = root.AddComponent<SpaSceneManager>();
        SpaGuide guide = Add<SpaGuide>(root, "PouchGuide");
        // There are five guide points. After a drag over every target only the guide's own
        // transform is left, so each reached target removes its point.
        Set(guide, "m_Icons", Enumerable.Range(0, 5).Select(i => Child(guide, "Point" + i)).ToList());
        SpaCharacterControl character = Add<SpaCharacterControl>(root, "Character", "m_PouchGuide", guide);
        Add<SpaCategoryControl>(scene, "Category", "m_Categories", new[] { SpaCategory.Pouch, SpaCategory.Steam });
        SpaPlantControl tray = Add<SpaPlantControl>(scene, "Tray", "m_ShowOffset", new Vector3(0, 100, 0), "m_mask", Child(scene, "Mask"));
        tray.anchorMiddle = Child(scene, "Middle");
        TallenorUITweenScaleButton next = Add<TallenorUITweenScaleButton>(scene, "Next");
        next.gameObject.SetActive(false);
        Set(scene, "m_CharacterControl", character, "m_NextButton", next);
        GameGlobalData global = Instance<GameGlobalData>();
        // Eyeball index 3 gives texture eyeball_03, while cheek index 1 gives cheek_002.
        global.curRoleInfos.eyeball = 3;
        global.SetCurRoleMakeupData(TallenorMakeupCategory.Cheek, 1);
        root.SetActive(true);
        Player.Run(1f);
        Assert.Equal("eyeball_03", character.Role.Body.GetRenderer(TallenorRoleRendererID.EyeBall).material.GetTexture("_MainTex").name);
        Assert.Equal("cheek_002", character.Role.Body.GetRenderer(TallenorRoleRendererID.Head).material.GetTexture("_CheekTex").name);

        SpaPouchButton pouch = tray.GetComponentInChildren<SpaPouchButton>();
        pouch.OnBeginDrag(At(0.5f, 0.5f));
        foreach (Vector2 target in SpaData.Instance.m_PouchData.m_PosData)
            pouch.OnDrag(At(target.x, target.y));
        Assert.Equal(1, guide.GetComponentsInChildren<Transform>().Length);
        Assert.Equal(SpaCategory.Pouch, tray.m_CurCategory);
        // The tray stays on Pouch until the drag ends, then moves on to Steam.
        pouch.OnEndDrag(At(0.5f, 0.5f));
        Assert.Equal(SpaCategory.Steam, tray.m_CurCategory);
        Player.Run(1f);

        steam = tray.GetComponentInChildren<SpaSteamButton>();
        Image progress = steam.transform.Find("Progress").GetComponent<Image>();
        // Steam held at (2, 2), outside the face, leaves progress at 0 after a second. Three
        // seconds over the face centre fill it to 1.
        steam.OnBeginDrag(At(2f, 2f));
        steam.OnDrag(At(2f, 2f));
        Player.Run(1f);
        Assert.Equal(0f, progress.fillAmount);
        steam.OnDrag(At(0.5f, 0.5f));
        Player.Run(3f);
        Assert.Equal(1f, progress.fillAmount);
        Assert.False(next.gameObject.activeSelf);
        steam.OnEndDrag(At(0.5f, 0.5f));
        // Next appears only after the steamer drag ends and time passes, not as soon as progress
        // is full.
        Player.Run(10f);
        Assert.True(next.gameObject.activeSelf);
        Assert.Empty(Player.Errors);
    }

    static NailPolishButton Polish(int index, TallenorLockType lockType)
    {
        NailPolishButton button = new GameObject("Polish" + index).AddComponent<NailPolishButton>();
        Image tool = Add<Image>(Child(button, "ToolHolder"), "Tool");
        Set(button, "m_Icon", Add<Image>(button, "Icon"), "m_Tool", tool, "m_PaintTrans", tool.transform, "m_DragPos", Child(button, "DragPos").transform, "m_DefaultPos", Child(button, "DefaultPos").transform);
        // The tool holder starts hidden. The button's m_Data gives the texture index and lock type
        // the drag uses.
        tool.transform.parent.gameObject.SetActive(false);
        button.m_Data = new NailItemData { category = NailCategory.Polish, texture_index = index, lockType = lockType };
        return button;
    }

    [Fact]
    public void OwnedPolishPaintsTheNailUnderItAndALockedOneStartsItsUnlockInstead()
    {
        Boot();
        MainCamera().transform.position = new Vector3(0, 0, -10);
        Renderer nail = Add<SkinnedMeshRenderer>(new GameObject("Hand").AddComponent<NailControl>(), "Nail");
        nail.sharedMaterial = new Material(Shader.Find("Standard"));
        // The MeshCollider lets the pointer ray hit the nail under the polish.
        nail.gameObject.AddComponent<MeshCollider>();
        GameObject hint = Child(new GameObject("Guide").AddComponent<NailGuideControl>(), "nailcolor");
        NailPolishButton owned = Polish(3, TallenorLockType.Non), locked = Polish(4, TallenorLockType.RV);
        string requested = null;
        // Stores the key of any rewarded-ad request so the locked polish can be checked.
        Instance<RequestRewardedAdsSignal>().AddListener(d => requested = d.key);
        Player.RunFrames(1);

        owned.OnBeginDrag(At(0.5f, 0.5f));
        owned.OnDrag(At(0.5f, 0.5f));
        // Painting happens during the drag, not at its end. Index 3 gives texture nailcolor_003,
        // and the nailcolor hint hides.
        Assert.Equal("nailcolor_003", nail.material.mainTexture.name);
        Assert.True(owned.m_IsUsed);
        Assert.False(hint.activeSelf);
        owned.OnEndDrag(At(0.5f, 0.5f));
        Player.Run(0.5f);
        // Half a second after the drag ends, the icon shows again and the tool holder is hidden.
        Assert.True(owned.transform.Find("Icon").gameObject.activeSelf);
        Assert.False(owned.transform.Find("ToolHolder").gameObject.activeSelf);

        locked.OnBeginDrag(At(0.4f, 0.4f));
        locked.OnDrag(At(0.4f, 0.4f));
        // A locked RV polish sends an ad request keyed nailcolor_004. It leaves the nail as it was
        // and grants no unlock by itself.
        Assert.Equal("nailcolor_004", requested);
        Assert.Equal("nailcolor_003", nail.material.mainTexture.name);
        Assert.False(locked.m_IsUsed);
        Assert.False(Instance<NailStateModel>().IsTempUnlocked("nailcolor_004"));
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void MakeupCatalogueListsPaintedItemsPerCategoryAndTheRoleDataHoldsTheChosenItems()
    {
        Boot();
        ITallenorMakeupData data = Instance<ITallenorMakeupData>();

        // Seven categories are listed in this order. Eyecolor is not among them, yet it still has
        // items below.
        Assert.Equal(new[] { TallenorMakeupCategory.Eyeshadow, TallenorMakeupCategory.Eyeline, TallenorMakeupCategory.Eyelash, TallenorMakeupCategory.Lipstick, TallenorMakeupCategory.Lipgloss, TallenorMakeupCategory.Cheek, TallenorMakeupCategory.Painting },
            data.GetCategoryList().Select(c => c.Category));
        foreach (TallenorMakeupCategoryData category in data.GetCategoryList())
        {
            // Every listed category has twelve items indexed 0 to 11 and paints by texture.
            Assert.Equal(Enumerable.Range(0, 12), data.GetItemList(category.Category).Select(i => i.m_Index));
            Assert.Equal(TallenorMakeupPaintType.PaintTexture, category.PaintData.PaintType);
        }
        MakeupRoleData.Instance.SetData(data.GetItemList(TallenorMakeupCategory.Eyecolor)[4]);
        MakeupRoleData.Instance.SetData(TallenorMakeupCategory.Cheek, 2);
        Assert.True(MakeupRoleData.Instance.ContainsData(TallenorMakeupCategory.Eyecolor, 4));
        Assert.Equal(-1, MakeupRoleData.Instance.GetTextureIndex(TallenorMakeupCategory.Cheek));
    }

    [Fact]
    public void MakeupIdleCycleIsThreeStandbysThenAPoseAndStandbyOnlyWhileSwitchingIsOff()
    {
        var cycle = new MakeupAnimationData();
        var poses = new[] { GameAnimatorData.Face_happylook, GameAnimatorData.Face_nod, GameAnimatorData.Face_sing };
        for (int round = 0; round < 3; round++)
        {
            // Each group of four calls gives three standbys, then one of the three poses.
            for (int i = 0; i < 3; i++) Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
            Assert.Contains(cycle.GetNextAnimData(), poses);
        }
        // This call uses the first standby of the next group. The five standbys while switching is
        // off don't advance the count, so after switching back on two more standbys (1 + 2 = 3)
        // come before a pose.
        cycle.GetNextAnimData();
        cycle.SetEnableSwitch(false);
        for (int i = 0; i < 5; i++) Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
        cycle.SetEnableSwitch(true);
        Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
        Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
        Assert.Contains(cycle.GetNextAnimData(), poses);
    }
}
