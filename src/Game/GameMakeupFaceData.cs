/*
 * Supplies the fixed catalogue for the face makeup screen: the category records with their icons,
 * item prefab and painting settings, the items for each category with their icon and texture
 * paths, and the grid layout for each category's item menu. Both collections are built lazily. The
 * first call to GetCategoryList or GetCategoryData fills the category list, and the first call to
 * GetItemList fills the item dictionary. After that, the cached objects are handed back directly.
 * The brush sizes come from GetPaintSize, which is virtual, so a subclass can change them without
 * rebuilding the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
    /// <summary>
    /// Implements ITallenorMakeupData from hard-coded paths. Nothing is read from disk here; only
    /// resource path strings are built.
    /// </summary>
    public class GameMakeupFaceData : ITallenorMakeupData
    {
        /// <summary>
        /// Filled once by InitCategoryData with seven categories, in the order the menu lists them.
        /// </summary>
        List<TallenorMakeupCategoryData> m_CategoryList;
        /// <summary>
        /// Filled once by InitItemData with nine categories of twelve items each, keyed by
        /// category.
        /// </summary>
        Dictionary<TallenorMakeupCategory, List<TallenorMakeupItemData>> m_ItemDatas;

        #region 【ITallenorMakeupData Property】
        /// <summary>
        /// Returns the cached list itself, not a copy, so a caller that adds or removes entries
        /// changes what every later call sees.
        /// </summary>
        public virtual List<TallenorMakeupCategoryData> GetCategoryList()
        {
            if (null == m_CategoryList)
            {
                InitCategoryData();
            }
            return m_CategoryList;
        }

        /// <summary>
        /// A linear search over the seven entries. Eyebrow and Eyecolor records are built but never
        /// added to the list, so asking for them returns null, as does any other category not in
        /// the list.
        /// </summary>
        public virtual TallenorMakeupCategoryData GetCategoryData(TallenorMakeupCategory pCategory)
        {
            if (null == m_CategoryList)
            {
                InitCategoryData();
            }
            foreach (TallenorMakeupCategoryData data in m_CategoryList)
            {
                if (data.Category == pCategory)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the stored list reference, or null for a category with no entry. Eyebrow and
        /// Eyecolor do have item lists here even though they have no category record.
        /// </summary>
        public List<TallenorMakeupItemData> GetItemList(TallenorMakeupCategory pCategory)
        {
            if (null == m_ItemDatas)
            {
                InitItemData();
            }
            if (m_ItemDatas.ContainsKey(pCategory))
            {
                return m_ItemDatas[pCategory];
            }
            return null;
        }

        /// <summary>
        /// Maps a paint layer to the material texture property it draws into. Only Head_Layer1 and
        /// Head_Layer2 have one; Head, EyeLash, EyeBrow, Eye and any other layer get an empty
        /// string.
        /// </summary>
        public string GetMaterialProperty(TallenorMakeupPaintLayer layer)
        {
            switch (layer)
            {
                case TallenorMakeupPaintLayer.Head_Layer1:
                    return "_LayerTex1";
                case TallenorMakeupPaintLayer.Head_Layer2:
                    return "_LayerTex2";
            }
            return string.Empty;
        }
        #endregion

        #region 【初始化种类数据】
        /// <summary>
        /// Must run only while the list is empty because it appends. GetCategoryList and
        /// GetCategoryData only call it when the field is null. The order of the Add calls at the
        /// end, not the order of construction, sets the menu order.
        /// </summary>
        void InitCategoryData()
        {
            if (null == m_CategoryList)
            {
                m_CategoryList = new List<TallenorMakeupCategoryData>();
            }
            // One instance is shared by the eyebrow and eyecolor records, so a change made through
            // either record is seen by both.
            TallenorMakeupCategoryPaintData_ChangeTexture changeTextureData = new TallenorMakeupCategoryPaintData_ChangeTexture();
            //脸颊
            TallenorMakeupCategoryData cheekData = new TallenorMakeupCategoryData();
            cheekData.Category = TallenorMakeupCategory.Cheek;
            cheekData.m_IconNormalPath = "Sprite/category/makeup_icon_cheek_01";
            cheekData.m_IconSelectedPath = "Sprite/category/makeup_icon_cheek_02";
            cheekData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Cheek";
            // The tag "cheek" gives the mask path "mask/cheek_mask", and GetPaintSize gives a
            // 64x64 brush. The layer id defaults to 0.
            cheekData.PaintData = CreatePaintData_PaintTexture("cheek", GetPaintSize(TallenorMakeupCategory.Cheek));
            cheekData.PaintLayer = TallenorMakeupPaintLayer.Head;
            //唇彩
            TallenorMakeupCategoryData lipglossData = new TallenorMakeupCategoryData();
            lipglossData.Category = TallenorMakeupCategory.Lipgloss;
            lipglossData.m_IconNormalPath = "Sprite/category/makeup_icon_lipgloss_01";
            lipglossData.m_IconSelectedPath = "Sprite/category/makeup_icon_lipgloss_02";
            lipglossData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Lipgloss";
            lipglossData.PaintData = CreatePaintData_PaintTexture("lipgloss", GetPaintSize(TallenorMakeupCategory.Lipgloss));
            lipglossData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;
            //唇膏
            TallenorMakeupCategoryData lipstickData = new TallenorMakeupCategoryData();
            lipstickData.Category = TallenorMakeupCategory.Lipstick;
            lipstickData.m_IconNormalPath = "Sprite/category/makeup_icon_lipstick_01";
            lipstickData.m_IconSelectedPath = "Sprite/category/makeup_icon_lipstick_02";
            lipstickData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Lipstick";
            // Lipstick passes the "lipgloss" tag, so it paints through "mask/lipgloss_mask", the
            // same mask as lipgloss, with the same 50x50 size.
            lipstickData.PaintData = CreatePaintData_PaintTexture("lipgloss", GetPaintSize(TallenorMakeupCategory.Lipstick));
            lipstickData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;
            //彩绘
            TallenorMakeupCategoryData paintingData = new TallenorMakeupCategoryData();
            paintingData.Category = TallenorMakeupCategory.Painting;
            paintingData.m_IconNormalPath = "Sprite/category/makeup_icon_painting_01";
            paintingData.m_IconSelectedPath = "Sprite/category/makeup_icon_painting_02";
            paintingData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Painting";
            // The empty tag leaves paintMaskPath empty, so painting gets no mask. Painting falls
            // to the 32x32 default size and uses paint layer id 1.
            paintingData.PaintData = CreatePaintData_PaintTexture(string.Empty, GetPaintSize(TallenorMakeupCategory.Painting), 1);
            paintingData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer1;
            //眼影
            TallenorMakeupCategoryData eyeshadowData = new TallenorMakeupCategoryData();
            eyeshadowData.Category = TallenorMakeupCategory.Eyeshadow;
            eyeshadowData.m_IconNormalPath = "Sprite/category/makeup_icon_eyeshadow_01";
            eyeshadowData.m_IconSelectedPath = "Sprite/category/makeup_icon_eyeshadow_02";
            eyeshadowData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeShadow";
            // The tag keeps its capital letter, giving "mask/Eyeshadow_mask", with an 80x80 brush.
            eyeshadowData.PaintData = CreatePaintData_PaintTexture("Eyeshadow", GetPaintSize(eyeshadowData.Category));
            eyeshadowData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer2;
            //眼线
            TallenorMakeupCategoryData eyelineData = new TallenorMakeupCategoryData();
            eyelineData.Category = TallenorMakeupCategory.Eyeline;
            eyelineData.m_IconNormalPath = "Sprite/category/makeup_icon_eyeline_01";
            eyelineData.m_IconSelectedPath = "Sprite/category/makeup_icon_eyeline_02";
            eyelineData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeLine";
            // Eyeline uses layer id 1 and, having no case of its own in GetPaintSize, the 32x32
            // default.
            eyelineData.PaintData = CreatePaintData_PaintTexture("Eyeline", GetPaintSize(eyelineData.Category), 1);
            eyelineData.PaintLayer = TallenorMakeupPaintLayer.Head_Layer2;
            //睫毛
            TallenorMakeupCategoryData eyelashData = new TallenorMakeupCategoryData();
            eyelashData.Category = TallenorMakeupCategory.Eyelash;
            eyelashData.m_IconNormalPath = "Sprite/category/makeup_icon_eyelash_01";
            eyelashData.m_IconSelectedPath = "Sprite/category/makeup_icon_eyelash_02";
            eyelashData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeLash";
            eyelashData.PaintData = CreatePaintData_PaintTexture("Eyelash", GetPaintSize(eyelashData.Category));
            eyelashData.PaintLayer = TallenorMakeupPaintLayer.EyeLash;
            //眉毛
            TallenorMakeupCategoryData eyebrowData = new TallenorMakeupCategoryData();
            eyebrowData.Category = TallenorMakeupCategory.Eyebrow;
            eyebrowData.m_IconNormalPath = "Sprite/category/makeup_icon_eyebrow_01";
            eyebrowData.m_IconSelectedPath = "Sprite/category/makeup_icon_eyebrow_02";
            eyebrowData.m_ItemPrefabsPath = "prefabs/Makeup_Item_Eyebrow";
            // Eyebrow gets change-texture data instead of brush paint data, so its items swap a
            // texture rather than being painted on.
            eyebrowData.PaintData = changeTextureData;
            eyebrowData.PaintLayer = TallenorMakeupPaintLayer.EyeBrow;
            //瞳色
            TallenorMakeupCategoryData eyecolorData = new TallenorMakeupCategoryData();
            eyecolorData.Category = TallenorMakeupCategory.Eyecolor;
            eyecolorData.m_IconNormalPath = "Sprite/category/makeup_icon_eyecolor_01";
            eyecolorData.m_IconSelectedPath = "Sprite/category/makeup_icon_eyecolor_02";
            eyecolorData.m_ItemPrefabsPath = "prefabs/Makeup_Item_EyeColor";
            eyecolorData.PaintData = changeTextureData;
            eyecolorData.PaintLayer = TallenorMakeupPaintLayer.Eye;

            // Eyebrow and Eyecolor are not added, so the list holds seven entries in this order:
            // Eyeshadow, Eyeline, Eyelash, Lipstick, Lipgloss, Cheek, Painting.
            m_CategoryList.Add(eyeshadowData);
            m_CategoryList.Add(eyelineData);
            m_CategoryList.Add(eyelashData);
            m_CategoryList.Add(lipstickData);
            m_CategoryList.Add(lipglossData);
            m_CategoryList.Add(cheekData);
            m_CategoryList.Add(paintingData);
        }
        /// <summary>
        /// Builds twelve items each for Cheek, Lipgloss, Lipstick, Painting, Eyebrow, Eyecolor,
        /// Eyelash, Eyeline and Eyeshadow. Dictionary.Add throws on a repeated key, so this must
        /// run only once; GetItemList guards that with its null check.
        /// </summary>
        void InitItemData()
        {
            if (null == m_ItemDatas)
            {
                m_ItemDatas = new Dictionary<TallenorMakeupCategory, List<TallenorMakeupItemData>>();
            }
            List<TallenorMakeupItemData> cheekList = new List<TallenorMakeupItemData>();
            // This first object is replaced on the loop's first pass before it is used.
            TallenorMakeupItemData itemData = new TallenorMakeupItemData();
            //脸颊
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                // m_Index is zero-based, while the file numbers use i + 1 padded to three digits.
                // For example, i = 0 gives "makeup_cheek_001" and "cheek_001", and i = 11 gives
                // "_012".
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Cheek;
                string iconPath = string.Format("Sprite/cheek/makeup_cheek_{0:D3}", (i + 1));
                string brushIconPath = string.Format("Sprite/cheek/makeup_cheek_shua_{0:D3}", (i + 1));
                // Two icon paths: the palette icon first, then the brush icon. Lipstick, Eyebrow,
                // Eyecolor and Eyeline items get only the first.
                itemData.m_IconPaths = new string[] { iconPath, brushIconPath };
                itemData.m_TexturePath = string.Format("texture/cheek/cheek_{0:D3}", i + 1);
                cheekList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Cheek, cheekList);
            //唇彩
            List<TallenorMakeupItemData> lipglossList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Lipgloss;
                string iconPath = string.Format("Sprite/lipgloss/makeup_lipgloss_{0:D3}", (i + 1));
                string brushIconPath = string.Format("Sprite/lipgloss/makeup_lipgloss_shua_{0:D3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath, brushIconPath };
                itemData.m_TexturePath = string.Format("texture/lipgloss/lipgloss_{0:D3}", i + 1);
                lipglossList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Lipgloss, lipglossList);
            //唇膏
            List<TallenorMakeupItemData> lipstickList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Lipstick;
                string iconPath = string.Format("Sprite/lipstick/makeup_lipstick_{0:D3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath };
                itemData.m_TexturePath = string.Format("texture/lipstick/lipstick_{0:D3}", i + 1);
                lipstickList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Lipstick, lipstickList);
            //彩绘
            List<TallenorMakeupItemData> paintingList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Painting;
                string iconPath = string.Format("Sprite/painting/makeup_painting_{0:D3}", (i + 1));
                string brushIconPath = string.Format("Sprite/painting/makeup_painting_brush_{0:D3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath, brushIconPath };
                itemData.m_TexturePath = string.Format("texture/painting/painting_{0:D3}", i + 1);
                paintingList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Painting, paintingList);

            //眉毛
            List<TallenorMakeupItemData> eyebrowList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Eyebrow;
                string iconPath = string.Format("Sprite/eyebrow/facemorph_eyebrow_{0:D3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath };
                // Lower-case d3 formats an integer the same way as D3, so i = 2 gives
                // "texture/eyebrow/eyebrow_003".
                itemData.m_TexturePath = string.Format("texture/eyebrow/eyebrow_{0:d3}", (i + 1));
                eyebrowList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyebrow, eyebrowList);
            //眼珠
            List<TallenorMakeupItemData> eyecolorList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Eyecolor;
                string iconPath = string.Format("Sprite/eyecolor/facemorph_eyecolor_{0:d3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath };
                // Eye color textures live under "texture/eye/", not an eyecolor folder. For
                // example, i = 0 gives "texture/eye/eye_001".
                itemData.m_TexturePath = string.Format("texture/eye/eye_{0:d3}", (i + 1));
                eyecolorList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyecolor, eyecolorList);
            //睫毛
            List<TallenorMakeupItemData> eyelashList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Eyelash;
                string iconPath = string.Format("Sprite/eyelash/eyelash_{0:d3}", (i + 1));
                string brushIconPath = string.Format("Sprite/eyelash/eyelash_brush_{0:d3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath, brushIconPath };
                itemData.m_TexturePath = string.Format("texture/eyelash/eyelash_{0:d3}", (i + 1));
                eyelashList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyelash, eyelashList);
            //眼线
            List<TallenorMakeupItemData> eyelineList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Eyeline;
                string iconPath = string.Format("Sprite/eyeline/makeup_eyeline_{0:d3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath };
                itemData.m_TexturePath = string.Format("texture/eyeline/eyeline_{0:d3}", (i + 1));
                eyelineList.Add(itemData);
            }
            m_ItemDatas.Add(TallenorMakeupCategory.Eyeline, eyelineList);
            //眼影
            List<TallenorMakeupItemData> eyeshadowList = new List<TallenorMakeupItemData>();
            for (int i = 0; i < 12; i++)
            {
                itemData = new TallenorMakeupItemData();
                itemData.m_Index = i;
                itemData.Category = TallenorMakeupCategory.Eyeshadow;
                string iconPath = string.Format("Sprite/eyeshadow/makeup_eyeshadow_{0:d3}", (i + 1));
                string brushIconPath = string.Format("Sprite/eyeshadow/makeup_eyeshadow_shua_{0:d3}", (i + 1));
                itemData.m_IconPaths = new string[] { iconPath, brushIconPath };
                itemData.m_TexturePath = string.Format("texture/eyeshadow/eyeshadow_{0:d3}", (i + 1));
                eyeshadowList.Add(itemData);
            }
            // Orders by m_Index. The loop already added the items with ascending unique indices,
            // so the order stays 0 through 11.
            eyeshadowList.Sort((x, y) =>
            {
                return x.m_Index.CompareTo(y.m_Index);
            });
            m_ItemDatas.Add(TallenorMakeupCategory.Eyeshadow, eyeshadowList);
        }
        #endregion

        #region protected property
        /// <summary>
        /// Builds brush paint settings. The brush path is always "brush/brush". The mask path is
        /// derived from maskTag, and the remaining arguments are copied straight in. By default an
        /// item is painted on layer 0, without color blending, and facing the camera.
        /// </summary>
        protected TallenorMakeupCategoryPaintData_PaintTexture CreatePaintData_PaintTexture(string maskTag, Vector2 brushSize, int paintLayerId = 0, bool blendColor = false, bool faceToCamera = true)
        {
            TallenorMakeupCategoryPaintData_PaintTexture paintData = new TallenorMakeupCategoryPaintData_PaintTexture();
            paintData.paintBrushPath = "brush/brush";
            // A null or empty tag means no mask, which leaves the path empty instead of producing
            // "mask/_mask".
            if (string.IsNullOrEmpty(maskTag))
            {
                paintData.paintMaskPath = string.Empty;
            }
            else
            {
                paintData.paintMaskPath = "mask/" + maskTag + "_mask";
            }
            paintData.paintLayerId = paintLayerId;
            paintData.BrushSize = brushSize;
            paintData.paintBlendColor = blendColor;
            paintData.faceToCameraWhenPaint = faceToCamera;
            return paintData;
        }

        /// <summary>
        /// Brush size in pixels per category. Lipgloss and Lipstick share 50x50. Painting, Eyeline
        /// and any category without a case get 32x32.
        /// </summary>
        protected virtual Vector2 GetPaintSize(TallenorMakeupCategory category)
        {
            Vector2 size;
            switch (category)
            {
                case TallenorMakeupCategory.Eyelash:
                    size = new Vector2(60, 60);
                    break;
                case TallenorMakeupCategory.Eyeshadow:
                    size = new Vector2(80, 80);
                    break;
                case TallenorMakeupCategory.Lipgloss:
                case TallenorMakeupCategory.Lipstick:
                    size = new Vector2(50, 50);
                    break;
                case TallenorMakeupCategory.Cheek:
                    size = new Vector2(64, 64);
                    break;
                default: size = new Vector2(32, 32); break;
            }
            return size;
        }
        #endregion

        #region topmenu GridInfo
        /// <summary>
        /// Static, so a menu can ask for layout without an instance. RectOffset takes left, right,
        /// top and bottom, so every case pads 25 at top and bottom. Only cell height and vertical
        /// spacing differ: Eyeline 115 and 0, Lipstick 135 and 0, Lipgloss 118 and 20, and all
        /// others 160 and 10, with width always 168.
        /// </summary>
        public static GridInfo GetGridInfo(TallenorMakeupCategory category)
        {
            GridInfo info = new GridInfo();
            switch (category)
            {
                case TallenorMakeupCategory.Eyeline:
                    info.padding = new RectOffset(0, 0, 25, 25);
                    info.cellSize = new Vector2(168, 115);
                    info.spacing = new Vector2(0, 0);
                    break;
                case TallenorMakeupCategory.Lipstick:
                    info.padding = new RectOffset(0, 0, 25, 25);
                    info.cellSize = new Vector2(168, 135);
                    info.spacing = new Vector2(0, 0);
                    break;
                case TallenorMakeupCategory.Lipgloss:
                    info.padding = new RectOffset(0, 0, 25, 25);
                    info.cellSize = new Vector2(168, 118);
                    info.spacing = new Vector2(0, 20);
                    break;
                // Cheek and Painting get the same values as the default case.
                case TallenorMakeupCategory.Cheek:
                case TallenorMakeupCategory.Painting:
                    info.padding = new RectOffset(0, 0, 25, 25);
                    info.cellSize = new Vector2(168, 160);
                    info.spacing = new Vector2(0, 10);
                    break;
                default:
                    info.padding = new RectOffset(0, 0, 25, 25);
                    info.cellSize = new Vector2(168, 160);
                    info.spacing = new Vector2(0, 10);
                    break;
            }
            return info;
        }
        #endregion
    }
}
