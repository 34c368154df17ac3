/*
 * Paints recoloured hair patterns onto a hair mesh's material through a TallenorMakeupPaintKit.
 * Init must run first: it gives the renderer a MeshCollider on its shared mesh, builds the kit on
 * the renderer's material and loads the numbered pattern. SetPaintData must also come before
 * painting, because PaintPixel reads the chosen recipe. Paint turns a touch into a texture
 * coordinate on that collider and sizes the brush by speed. The kit then calls PaintPixel for each
 * pixel, which sharpens brush alpha, recolours the pattern and overlay-blends it onto the layer.
 */
using UnityEngine;
using TabTale;
using ZenmeNia;
using Game;

public class HairPaintColorControl : GameView
{

    protected TallenorMakeupPaintKit m_PaintKit;
    private Texture2D m_PatternTexture;
    private HairPaintingData m_PaintingData;
    private MeshCollider m_PaintCollider;

    private HairSalonRoleControl m_RoleControl;

    public string brushAssetPath = "test/hair_brush_01";

    public float BrushSharpness { get; set; }

    /// <summary>
    /// Point spacing is a quarter of the size: size 40 gives spacing 10 on each axis.
    /// </summary>
    public float BrushSize
    {
        get
        {
            return m_PaintKit.CurrentBrush.Size.x;
        }
        set
        {
            m_PaintKit.CurrentBrush.Size = Vector3.one * value;
            m_PaintKit.CurrentBrush.PointMaxSpacing = m_PaintKit.CurrentBrush.Size / 4;
        }
    }


    public TallenorMakeupPaintKit PaintKit
    {
        get
        {
            return m_PaintKit;
        }
    }

    protected override void Start()
    {
        base.Start();
        m_RoleControl = gameObject.GetComponent<HairSalonRoleControl>();
    }

    void OnSizeChanged(float value)
    {
        // Squares the slider value into 10 to 256: 0 gives 10, 0.5 gives 71.5, 1 gives 256.
        BrushSize = Mathf.Pow(value, 2) * 246 + 10;
        Debug.LogError("BrushSize  "+BrushSize);
    }

    void OnSharpnessChanged(float value)
    {
        // Fourth power times 10: 0.5 gives 0.625, 1 gives 10.
        BrushSharpness = Mathf.Pow(value, 4) * 10;
        Debug.LogError("BrushSharpness  "+BrushSharpness);
    }

    public void SetPaintData(HairPaintingData data)
    {
        if (m_PaintingData != null && m_PaintingData == data) return;

        m_PaintingData = data;

        m_PaintKit.ApplyToTarget();
    }

    public void Init(SkinnedMeshRenderer meshRenderer, int hair_index)
    {
        m_PaintCollider = TallenorLoad.GetOrAddComponent<MeshCollider>(meshRenderer);
        m_PaintCollider.sharedMesh = meshRenderer.sharedMesh;

        InitPaintKit(meshRenderer.material);

        Texture2D newPattern = Resources.Load<Texture2D>(string.Format("role/hair/common/textures/girl_hair_{0:D3}", hair_index));
        // Resources.Load returns the already loaded object for the same path, so the same hair
        // index keeps the current pattern. A different one drops the old reference first, so
        // UnloadUnusedAssets can free it.
        if (newPattern != m_PatternTexture)
        {
            m_PatternTexture = null;
            Resources.UnloadUnusedAssets();

            m_PatternTexture = newPattern;
            m_PaintKit.CurrentPattern = new TallenorMakeupPattern(m_PatternTexture, TallenorMakeupPattern.FillMode.CanvasArea);
        }
    }

    void InitPaintKit(Material TargetMaterial)
    {
        m_PaintKit = new TallenorMakeupPaintKit(TargetMaterial, null);

        Texture2D brushTexture = Resources.Load<Texture2D>(brushAssetPath);
        m_PaintKit.CurrentBrush = new TallenorMakeupBrush(brushTexture);

        m_PaintKit.CurrentPaintMask = new TallenorMakeupMask(Texture2D.whiteTexture);

        m_PaintKit.PaintPixelFunc = new TallenorMakeupPaintKit.PaintPixelDelegate(PaintPixel);

        m_PaintKit.SetCurrentCanvasLayer(0);

        // The size is replaced on every hit in Paint; sharpness 2 doubles the brush alpha in
        // PaintPixel.
        BrushSize = 2048;
        BrushSharpness = 2;
    }

    public bool Paint(Vector3 screenPos, float pSpeed)
    {
        if (pSpeed < 1) return false;

        Collider collider = CCCollider.GetTouchHit().collider;
        if (collider == m_RoleControl.HeadCollider || collider == m_RoleControl.BodyCollider)
        {
            m_PaintKit.PaintEnd();
            return false;
        }

        RaycastHit colliderHit = CCCollider.GetColliderHit(m_PaintCollider, screenPos);
        if (colliderHit.collider != null)
        {
            // Size follows speed but stays within 40 to 50: speeds up to 30 give 40, 45 gives 45,
            // and 60 or more give 50.
            BrushSize = Mathf.Clamp(30.0f + pSpeed / 3, 40, 50);
            m_PaintKit.Paint(colliderHit.textureCoord);
            return true;
        }
        else
        {
            m_PaintKit.PaintEnd();
            return false;
        }
    }

    public void PaintEnd()
    {
        m_PaintKit.PaintEnd();
    }

    Color32 PaintPixel(Color32 pLayerColor, byte pMaskAlpha, byte pBrushAlpha, Color32 pBrushMixColor, Color32 pPatternColor)
    {
        if (pMaskAlpha == 0) return pLayerColor;

        // Example: brush alpha 100 with sharpness 2 becomes 0.78, stored back as 200; with
        // sharpness 2, any alpha of 128 or more saturates to 255.
        float alpha = (float)pBrushAlpha / 255;
        alpha *= BrushSharpness;
        alpha = Mathf.Clamp01(alpha);

        pBrushAlpha = (byte)(alpha * 255);

        if (pBrushAlpha == 0) return pLayerColor;

        if (m_PaintingData.replaceHue)
        {
            byte a = pPatternColor.a;
            pPatternColor = TallenorColorBlend.ReplaceHue(pPatternColor, m_PaintingData.hue / 359, m_PaintingData.saturationFix, m_PaintingData.lightFix);
            pPatternColor.a = a;
        }

        // The new alpha adds the brush alpha to the layer's but never goes above the pattern's:
        // 150 + 200 with pattern alpha 255 gives 255.
        int baseA = pLayerColor.a + pBrushAlpha;

        if (baseA > pPatternColor.a) baseA = pPatternColor.a;

        // Overlay blend with the pattern as base: pattern 100 and brush 200 give 156, while
        // pattern 200 and brush 100 give 255 - 66 = 189.
        pLayerColor.r = (byte)(pPatternColor.r < 128 ? (2 * pPatternColor.r * pBrushMixColor.r / 255) : (255 - 2 * (255 - pPatternColor.r) * (255 - pBrushMixColor.r) / 255));
        pLayerColor.g = (byte)(pPatternColor.g < 128 ? (2 * pPatternColor.g * pBrushMixColor.g / 255) : (255 - 2 * (255 - pPatternColor.g) * (255 - pBrushMixColor.g) / 255));
        pLayerColor.b = (byte)(pPatternColor.b < 128 ? (2 * pPatternColor.b * pBrushMixColor.b / 255) : (255 - 2 * (255 - pPatternColor.b) * (255 - pBrushMixColor.b) / 255));
        pLayerColor.a = (byte)baseA;

        return pLayerColor;
    }
}
