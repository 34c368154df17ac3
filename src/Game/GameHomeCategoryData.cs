using ZenmeNia;

namespace Game
{
    /// <summary>
    /// How one look category shows on a role: the renderer and material property it sets, and for
    /// a texture look the texture path with the index in place of {0}.
    /// </summary>
    public class GameHomeCategoryData
    {
        public GameHomeCategory m_Category;
        public TallenorRoleRendererID m_RendererID;
        public string m_Property;
        public string m_TexturePath;

        public GameHomeCategoryData(GameHomeCategory pCategory, TallenorRoleRendererID pRendererID, string pProperty, string pTexturePath)
        {
            m_Category = pCategory;
            m_RendererID = pRendererID;
            m_Property = pProperty;
            m_TexturePath = pTexturePath;
        }
    }
}
