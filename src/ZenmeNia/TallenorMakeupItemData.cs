namespace ZenmeNia
{
    /// <summary>
    /// One makeup item of a category: its icons (menu, brush) and the texture it paints.
    /// </summary>
    public class TallenorMakeupItemData
    {
        public int m_Index;
        public TallenorMakeupCategory Category;
        public string[] m_IconPaths;
        public string m_TexturePath;
    }
}
