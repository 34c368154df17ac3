using System.Linq;
using Game;
using UnityEngine;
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
