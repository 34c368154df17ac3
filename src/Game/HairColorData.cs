/*
 * Holds a lazily created, shared table of 21 hair-paint recipes and applies them to hair
 * materials. The private constructor fills the list once, in index order 1 to 21, so GetPaintData
 * can look up by position while SetHairMaterial searches by the index field. Each recipe says
 * whether to replace the hair's hue and which hue to use. It also holds two three-part vectors
 * whose components become the material's saturation and lightness shader properties. The
 * role-entity overload finds the role's first hair renderer and forwards its material to the
 * material overload.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
    public class HairColorData
    {
        /// <summary>
        /// Position n-1 holds the recipe whose index is n. GetPaintData depends on this order, so a
        /// new recipe has to be appended with the next index.
        /// </summary>
        private List<HairPaintingData> paintingDatas;
        public string[] ParticleColors = new string[]
        {
        "973D00", //棕色
        "CD2A06", //红色
        "8A5500", //橙色
        "816131", //浅棕
        "5B7F13", //墨绿
        "166E1B", //深绿
        "0CD606", //绿色
        "06D1B7", //土色绿
        "065F76", //浅绿
        "0250BC", //蓝色
        "081ACF", //浅蓝
        "4603CF", //青色1
        "501BF4", //青色2
        "C90DE7", //紫红
        "790759", //紫色
        "BF1038", //浅红
        "DD072E", //一半浅蓝一半浅绿
        "d9d636", //金
			"cac9de", //银  #CAC9DE
        "491800", //黑棕
        "000000"  //黑色
        };

        private HairColorData()
        {
            InitPaintData();
        }
        private static HairColorData _this = null;

        /// <summary>
        /// Built on first access; every caller then shares the one instance and its list.
        /// </summary>
        public static HairColorData Instance
        {
            get
            {
                if (_this == null)
                {
                    _this = new HairColorData();
                }
                return _this;
            }
        }

        private void InitPaintData()
        {
            paintingDatas = new List<HairPaintingData>();
            // Index 1 keeps replaceHue false, so SetHairMaterial leaves the material unchanged and
            // PaintPixel keeps the pattern's own colour for it.
            HairPaintingData data = new HairPaintingData();
            //棕
            data.replaceHue = false;
            data.hue = 0;
            // saturationFix feeds _SaturMin, _SaturRatio and _SaturAdd in component order; 16 of
            // the 21 recipes use (0, 1, 0.1).
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 1;
            paintingDatas.Add(data);

            //红色
            data = new HairPaintingData();
            // Every recipe from here on has replaceHue true; they differ in the hue, given in
            // degrees, and in the two vectors.
            data.replaceHue = true;
            data.hue = 11;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 2;
            paintingDatas.Add(data);
            //橙色
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 40; //#FFB70B
            data.saturationFix = new Vector3(1.1f, 1.0f, 0.15f);
            data.index = 3;
            paintingDatas.Add(data);

            //浅黄
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 36; //#FFBEA6
            data.saturationFix = new Vector3(1.1f, 1.0f, -0.44f);
            // lightFix feeds _LightMax, _LightRatio and _LightAdd; recipes that never set it keep
            // whatever default HairPaintingData gives.
            data.lightFix = new Vector3(1 - 0.6f, 1.0f, 0.01f);
            data.index = 4;
            paintingDatas.Add(data);

            //墨绿
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 80;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 5;
            paintingDatas.Add(data);

            //深绿
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 98;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 6;
            paintingDatas.Add(data);


            //绿色
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 118;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 7;
            paintingDatas.Add(data);

            //土绿 #06D1B7
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 172;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 8;
            paintingDatas.Add(data);

            //浅绿
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 192;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 9;
            paintingDatas.Add(data);

            //蓝色
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 214;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 10;
            paintingDatas.Add(data);

            //浅蓝
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 234;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 11;
            paintingDatas.Add(data);

            //青色1
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 259;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 12;
            paintingDatas.Add(data);

            //青色2
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 271;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 13;
            paintingDatas.Add(data);

            //紫红
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 291;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 14;
            paintingDatas.Add(data);

            //紫色
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 316;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 15;
            paintingDatas.Add(data);

            //浅红
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 333;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 16;
            paintingDatas.Add(data);

            //粉红
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 348;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 17;
            paintingDatas.Add(data);

            //金 #D9D636
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 58;
            data.saturationFix = new Vector3(0.0f, 1.0f, 0.1f);
            data.index = 18;
            paintingDatas.Add(data);

            //银 #C3D0DC #CAC9DE
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 241;
            // Written as 1 - n: the saturation vector is (1.1, 0.06, 0.01) and the light vector is
            // (0.9, 0.9, 0.1).
            data.saturationFix = new Vector3(1.1f, 1 - 0.94f, 0.01f);
            data.lightFix = new Vector3(1 - 0.1f, 1 - 0.1f, 0.1f);
            data.index = 19;
            paintingDatas.Add(data);

            //#915818 棕 #DF8C00 橙 #F7DABA 白
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 21;
            data.saturationFix = new Vector3(1.1f, 1.0f, 0.01f);
            // Evaluates to (0.1, 0.5, 0). Index 21 below shares hue 21, with saturation (1.1,
            // 0.01, 0.01) and light (0.01, 0.5, -0.26).
            data.lightFix = new Vector3(1 - 0.9f, 1 - 0.5f, 0);
            data.index = 20;
            paintingDatas.Add(data);

            //#4C3100 深棕
            data = new HairPaintingData();
            data.replaceHue = true;
            data.hue = 21;
            data.saturationFix = new Vector3(1.1f, 1 - 0.99f, 0.01f);
            data.lightFix = new Vector3(1 - 0.99f, 1 - 0.5f, -0.26f);
            data.index = 21;
            paintingDatas.Add(data);
        }

        public HairPaintingData GetPaintData(int texture_index)
        {
            // Turns the 1-based texture index into a list position. For example, 3 gives position
            // 2, the recipe with hue 40. Then 0, negatives or anything above 21 fall outside the
            // list and give null.
            int index = texture_index - 1;
            if (index < 0 || index >= paintingDatas.Count)
            {
                return null;
            }

            return paintingDatas[index];
        }

        public void SetHairMaterial(ZenmeNia.TallenorRoleEntity pRoleEntiry, int pIndex)
        {
            List<ZenmeNia.TallenorDressItemModelSet> hair = pRoleEntiry.Dress.GetDressItemsByCategory("hair");

            if (hair == null || hair.Count == 0) return;

            // Only the first hair item's first renderer is recoloured. Reading renderer.material
            // gives that renderer its own material instance, so the shared asset is not changed.
            ZenmeNia.TallenorDressItemModelSet item = hair[0];
            SkinnedMeshRenderer renderer = item.ItemRenderers[0];
            Material mat = renderer.material;

            SetHairMaterial(mat, pIndex);
        }

        public void SetHairMaterial(Material pMat, int pIndex)
        {
            // Searches by the index field rather than list position, so it does not depend on
            // order; an unknown index finds null and returns without changes.
            HairPaintingData data = paintingDatas.Find(d => { return d.index == pIndex; });
            // A colour that keeps the hair's own hue (brown) leaves the material as it is, as the
            // paint kit leaves such a stroke's pattern.
            if (data == null || !data.replaceHue) return;

            // The stored hue is divided by 359 for HSVToRGB, which takes hue in 0 to 1, at full
            // saturation and value; alpha is forced to 1 for the _Hue colour.
            Color color = Color.HSVToRGB(data.hue / 359, 1, 1);
            color.a = 1;
            pMat.SetColor("_Hue", color);
            // All six properties are written on every call, so the chosen recipe fully overwrites
            // the values left by the previous one.
            pMat.SetFloat("_SaturMin", data.saturationFix.x);
            pMat.SetFloat("_SaturRatio", data.saturationFix.y);
            pMat.SetFloat("_SaturAdd", data.saturationFix.z);
            pMat.SetFloat("_LightMax", data.lightFix.x);
            pMat.SetFloat("_LightRatio", data.lightFix.y);
            pMat.SetFloat("_LightAdd", data.lightFix.z);
        }
    }
}
