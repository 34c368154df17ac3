using System.Linq;
using System.Reflection;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenmeNia;

public class SpaMakeupNailTests
{
    static void Boot()
    {
        TestWorld.Reset();
        new GameObject("Main").AddComponent<TallenorMainController>();
        Player.RunFrames(2);
    }

    static T Set<T>(T target, string field, object value)
    {
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return target; }
        }
        throw new System.ArgumentException(field);
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return typeof(T) == typeof(Transform) ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    // The prefab's own parts: a child for every empty Image, Text or Transform field.
    static void Fill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(Image)) f.SetValue(c, Add<Image>(f.Name, c.transform));
            else if (f.FieldType == typeof(Text)) f.SetValue(c, Add<Text>(f.Name, c.transform));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Add<Transform>(f.Name, c.transform));
        }
    }

    // A point of the unit face box at the origin, as the main camera sees it.
    static PointerEventData At(float u, float v)
    {
        return new PointerEventData(EventSystem.current) { position = Camera.main.WorldToScreenPoint(new Vector3(u - 0.5f, v - 0.5f, -0.5f)) };
    }

    static void MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    static T Tool<T>(string path, SpaCategory category) where T : SpaDragButton
    {
        T tool = Add<T>(path);
        Set(tool, "m_category", category);
        Set(tool, "m_Icon", Add<Transform>("Icon", tool.transform).gameObject);
        Resources.Register(path, tool.gameObject);
        return tool;
    }

    [Fact]
    public void SpaMaskReachesEveryTargetThenTheSteamerWorksOnlyOverTheFaceThenNext()
    {
        Boot();
        MainCamera();
        TallenorMainController.EnterScene(TallenorSceneID.Spa);
        FinishStarManeger stars = Add<FinishStarManeger>("SkillLevelPopup");
        Fill(stars);
        Resources.Register("SkillLevelPopup", stars.gameObject);
        SpaSteamButton steam = Tool<SpaSteamButton>("Spa/Plant_Steam", SpaCategory.Steam);
        Set(steam, "m_Progress", Add<Image>("Progress", steam.transform));
        Set(steam, "m_IconImage", Add<Image>("IconImage", steam.transform));
        Set(steam, "m_ParticlePos", steam.transform.Find("Icon"));
        Tool<SpaPouchButton>("Spa/Plant_Pouch", SpaCategory.Pouch);

        GameObject root = new GameObject("Spa");
        root.SetActive(false);
        SpaSceneManager scene = root.AddComponent<SpaSceneManager>();
        SpaCharacterControl character = Add<SpaCharacterControl>("Character", root.transform);
        SpaGuide guide = Add<SpaGuide>("PouchGuide", root.transform);
        Set(guide, "m_Icons", Enumerable.Range(0, 5).Select(i => Add<Transform>("Point" + i, guide.transform).gameObject).ToList());
        Set(character, "m_PouchGuide", guide);
        Set(scene, "m_CharacterControl", character);
        Set(Add<SpaCategoryControl>("Category", scene.transform), "m_Categories", new[] { SpaCategory.Pouch, SpaCategory.Steam });
        SpaPlantControl tray = Add<SpaPlantControl>("Tray", scene.transform);
        Set(tray, "m_ShowOffset", new Vector3(0, 100, 0));
        Set(tray, "m_mask", Add<Transform>("Mask", scene.transform).gameObject);
        tray.anchorMiddle = Add<Transform>("Middle", scene.transform).gameObject;
        TallenorUITweenScaleButton next = Add<TallenorUITweenScaleButton>("Next", scene.transform);
        next.gameObject.SetActive(false);
        Set(scene, "m_NextButton", next);
        GameGlobalData global = TallenorRoot.GetInstance<GameGlobalData>();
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
        pouch.OnEndDrag(At(0.5f, 0.5f));
        Assert.Equal(SpaCategory.Steam, tray.m_CurCategory);
        Player.Run(1f);

        steam = tray.GetComponentInChildren<SpaSteamButton>();
        Image progress = steam.transform.Find("Progress").GetComponent<Image>();
        steam.OnBeginDrag(At(2f, 2f));
        steam.OnDrag(At(2f, 2f));
        Player.Run(1f);
        Assert.Equal(0f, progress.fillAmount);
        steam.OnDrag(At(0.5f, 0.5f));
        Player.Run(3f);
        Assert.Equal(1f, progress.fillAmount);
        Assert.False(next.gameObject.activeSelf);
        steam.OnEndDrag(At(0.5f, 0.5f));
        Player.Run(10f);
        Assert.True(next.gameObject.activeSelf);
        Assert.Equal(1.5f, TallenorRoot.GetInstance<GameGlobalData>().curRoleInfos.stylelevel);
        Assert.Empty(Player.Errors);
    }

    static NailPolishButton Polish(int index, TallenorLockType lockType)
    {
        NailPolishButton button = Add<NailPolishButton>("Polish" + index);
        Image tool = Add<Image>("Tool", Add<Transform>("ToolHolder", button.transform));
        Set(button, "m_Icon", Add<Image>("Icon", button.transform));
        Set(button, "m_Tool", tool);
        Set(button, "m_PaintTrans", tool.transform);
        Set(button, "m_DragPos", Add<Transform>("DragPos", button.transform));
        Set(button, "m_DefaultPos", Add<Transform>("DefaultPos", button.transform));
        tool.transform.parent.gameObject.SetActive(false);
        button.m_Data = new NailItemData { category = NailCategory.Polish, texture_index = index, lockType = lockType };
        return button;
    }

    [Fact]
    public void OwnedPolishPaintsTheNailUnderItAndALockedOneStartsItsUnlockInstead()
    {
        Boot();
        MainCamera();
        Renderer nail = Add<SkinnedMeshRenderer>("Nail", Add<NailControl>("Hand").transform);
        nail.sharedMaterial = new Material(Shader.Find("Standard"));
        nail.gameObject.AddComponent<MeshCollider>();
        GameObject hint = Add<Transform>("nailcolor", Add<NailGuideControl>("Guide").transform).gameObject;
        NailPolishButton owned = Polish(3, TallenorLockType.Non), locked = Polish(4, TallenorLockType.RV);
        string requested = null;
        TallenorRoot.GetInstance<RequestRewardedAdsSignal>().AddListener(d => requested = d.key);
        Player.RunFrames(1);

        owned.OnBeginDrag(At(0.5f, 0.5f));
        owned.OnDrag(At(0.5f, 0.5f));
        Assert.Equal("nailcolor_003", nail.material.mainTexture.name);
        Assert.True(owned.m_IsUsed);
        Assert.False(hint.activeSelf);
        owned.OnEndDrag(At(0.5f, 0.5f));
        Player.Run(0.5f);
        Assert.True(owned.transform.Find("Icon").gameObject.activeSelf);
        Assert.False(owned.transform.Find("ToolHolder").gameObject.activeSelf);

        locked.OnBeginDrag(At(0.4f, 0.4f));
        locked.OnDrag(At(0.4f, 0.4f));
        Assert.Equal("nailcolor_004", requested);
        Assert.Equal("nailcolor_003", nail.material.mainTexture.name);
        Assert.False(locked.m_IsUsed);
        Assert.False(TallenorRoot.GetInstance<NailStateModel>().IsTempUnlocked("nailcolor_004"));
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void MakeupCatalogueListsItemsWithPaintDataAndRemembersChoices()
    {
        Boot();
        ITallenorMakeupData data = TallenorRoot.GetInstance<ITallenorMakeupData>();

        Assert.Equal(new[] { TallenorMakeupCategory.Eyeshadow, TallenorMakeupCategory.Eyeline, TallenorMakeupCategory.Eyelash, TallenorMakeupCategory.Lipstick, TallenorMakeupCategory.Lipgloss, TallenorMakeupCategory.Cheek, TallenorMakeupCategory.Painting },
            data.GetCategoryList().Select(c => c.Category));
        foreach (TallenorMakeupCategoryData category in data.GetCategoryList())
        {
            Assert.Equal(Enumerable.Range(0, 12), data.GetItemList(category.Category).Select(i => i.m_Index));
            Assert.Equal(TallenorMakeupPaintType.PaintTexture, category.PaintData.PaintType);
        }
        var cheek = (TallenorMakeupCategoryPaintData_PaintTexture)data.GetCategoryData(TallenorMakeupCategory.Cheek).PaintData;
        Assert.Equal("mask/cheek_mask", cheek.paintMaskPath);
        Assert.Equal(new Vector2(64, 64), cheek.BrushSize);
        var painting = (TallenorMakeupCategoryPaintData_PaintTexture)data.GetCategoryData(TallenorMakeupCategory.Painting).PaintData;
        Assert.Equal("", painting.paintMaskPath);
        Assert.Equal(1, painting.paintLayerId);
        Assert.Null(data.GetCategoryData(TallenorMakeupCategory.Eyebrow));
        Assert.Equal("texture/eyebrow/eyebrow_012", data.GetItemList(TallenorMakeupCategory.Eyebrow)[11].m_TexturePath);
        Assert.Equal("Sprite/cheek/makeup_cheek_shua_001", data.GetItemList(TallenorMakeupCategory.Cheek)[0].m_IconPaths[1]);

        MakeupRoleData.Instance.SetData(data.GetItemList(TallenorMakeupCategory.Eyecolor)[4]);
        MakeupRoleData.Instance.SetData(TallenorMakeupCategory.Cheek, 2);
        TallenorRoot.Init();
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
            for (int i = 0; i < 3; i++) Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
            Assert.Contains(cycle.GetNextAnimData(), poses);
        }
        cycle.GetNextAnimData();
        cycle.SetEnableSwitch(false);
        for (int i = 0; i < 5; i++) Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
        cycle.SetEnableSwitch(true);
        Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
        Assert.Same(GameAnimatorData.Face_standby, cycle.GetNextAnimData());
        Assert.Contains(cycle.GetNextAnimData(), poses);
    }
}
