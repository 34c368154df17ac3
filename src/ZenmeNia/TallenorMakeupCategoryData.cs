namespace ZenmeNia
{
    /// <summary>
    /// One makeup category of the catalogue: its icons, item prefab, how it paints and the face layer it paints on.
    /// </summary>
    public class TallenorMakeupCategoryData
    {
        public TallenorMakeupCategory Category;
        public string m_IconNormalPath;
        public string m_IconSelectedPath;
        public string m_ItemPrefabsPath;
        public TallenorMakeupCategoryPaintData PaintData;
        public TallenorMakeupPaintLayer PaintLayer;
    }
}
