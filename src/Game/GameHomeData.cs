/*
 * Each look setter goes through SetLook, which finds the category's row in a fixed table. That row
 * picks the head, eyeball or eyebrow renderer and either a texture or a float property. Each
 * makeup setter goes through SetMakeup, which builds both a texture path and a property name from
 * the makeup category. Textures come through LoadTexture, which caches them by path, so a role
 * rebuilt with the same looks reuses the assets already loaded. SetCurRoleLooks replays the
 * current role's stored choices through the same two paths.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

namespace Game
{
    /// <summary>
    /// Applies a role's looks (eyes, brows, skin, face proportions) and makeup to its face
    /// materials; the textures loaded for them are kept in the paint kit until ClearPaintKit.
    /// </summary>
    public class GameHomeData
    {
        /// <summary>
        /// Rows with a null texture path are proportion looks, whose index goes straight into a
        /// shader float. The other rows format the index into a two-digit path, so EyeBall with
        /// index 3 loads role/eyeball/eyeball_03.
        /// </summary>
        List<GameHomeCategoryData> m_CategoryList = new List<GameHomeCategoryData> {
            new GameHomeCategoryData (GameHomeCategory.EyeBall, TallenorRoleRendererID.EyeBall, "_MainTex", "role/eyeball/eyeball_{0:D2}"),
            new GameHomeCategoryData (GameHomeCategory.EyeBrow, TallenorRoleRendererID.EyeBrow, "_MainTex", "role/eyebrow/eyebrow_{0:D2}"),
            new GameHomeCategoryData (GameHomeCategory.SkinColor, TallenorRoleRendererID.Head, "_SkinTex", "role/skin/skin_{0:D2}"),
            new GameHomeCategoryData (GameHomeCategory.FaceSize, TallenorRoleRendererID.Head, "_FaceSize", null),
            new GameHomeCategoryData (GameHomeCategory.EyeSize, TallenorRoleRendererID.Head, "_EyeSize", null),
            new GameHomeCategoryData (GameHomeCategory.NoseSize, TallenorRoleRendererID.Head, "_NoseSize", null),
            new GameHomeCategoryData (GameHomeCategory.MouthSize, TallenorRoleRendererID.Head, "_MouthSize", null),
        };
        /// <summary>
        /// Keyed by the full resource path; it grows with each new path until ClearPaintKit empties
        /// it.
        /// </summary>
        Dictionary<string, Texture2D> m_PaintKit = new Dictionary<string, Texture2D> ();

        public void SetEyeBall(TallenorRoleEntity pRole, int pIndex){ SetLook (pRole, GameHomeCategory.EyeBall, pIndex); }
        public void SetEyeBrow(TallenorRoleEntity pRole, int pIndex){ SetLook (pRole, GameHomeCategory.EyeBrow, pIndex); }
        public void SetSkinColor(TallenorRoleEntity pRole, int pIndex){ SetLook (pRole, GameHomeCategory.SkinColor, pIndex); }
        public void SetFaceSize(TallenorRoleEntity pRole, int pIndex){ SetLook (pRole, GameHomeCategory.FaceSize, pIndex); }
        public void SetEyeSize(TallenorRoleEntity pRole, int pIndex){ SetLook (pRole, GameHomeCategory.EyeSize, pIndex); }
        public void SetNoseSize(TallenorRoleEntity pRole, int pIndex){ SetLook (pRole, GameHomeCategory.NoseSize, pIndex); }
        public void SetMouthSize(TallenorRoleEntity pRole, int pIndex){ SetLook (pRole, GameHomeCategory.MouthSize, pIndex); }

        public void SetMakeupCheek(TallenorRoleEntity pRole, GameCharacterMakeupData pData){ SetMakeup (pRole, TallenorMakeupCategory.Cheek, pData); }
        public void SetMakeupEyelish(TallenorRoleEntity pRole, GameCharacterMakeupData pData){ SetMakeup (pRole, TallenorMakeupCategory.Eyelash, pData); }
        public void SetMakeupEyeline(TallenorRoleEntity pRole, GameCharacterMakeupData pData){ SetMakeup (pRole, TallenorMakeupCategory.Eyeline, pData); }
        public void SetMakeupEyeshadow(TallenorRoleEntity pRole, GameCharacterMakeupData pData){ SetMakeup (pRole, TallenorMakeupCategory.Eyeshadow, pData); }
        public void SetMakeupLipgloss(TallenorRoleEntity pRole, GameCharacterMakeupData pData){ SetMakeup (pRole, TallenorMakeupCategory.Lipgloss, pData); }
        public void SetMakeupLipstick(TallenorRoleEntity pRole, GameCharacterMakeupData pData){ SetMakeup (pRole, TallenorMakeupCategory.Lipstick, pData); }
        public void SetMakeupPainting(TallenorRoleEntity pRole, GameCharacterMakeupData pData){ SetMakeup (pRole, TallenorMakeupCategory.Painting, pData); }

        /// <summary>
        /// Puts the current role's saved looks and its chosen makeup on a role built for the player.
        /// </summary>
        public void SetCurRoleLooks(TallenorRoleEntity pRole, GameGlobalData pGlobalData){
            // If a category repeats in the saved data, the later entry wins, since each call
            // overwrites the same property.
            foreach (GameCharacterRoleData _look in pGlobalData.GetCurRoleHomeData ()) {
                SetLook (pRole, _look.m_CurHomeCategory, _look.m_Index);
            }
            // Each saved makeup entry names its own category, so entries go straight to SetMakeup
            // rather than through the per-category setters.
            foreach (GameCharacterMakeupData _makeup in pGlobalData.GetCurRoleMakeupData) {
                SetMakeup (pRole, _makeup.m_CurMakeupCategory, _makeup);
            }
        }

        /// <summary>
        /// Only drops the cache's references; materials that already hold a texture keep it.
        /// </summary>
        public void ClearPaintKit(){
            m_PaintKit.Clear ();
        }

        /// <summary>
        /// A texture look loads its indexed texture; a proportion look sets the index as a float.
        /// </summary>
        void SetLook(TallenorRoleEntity pRole, GameHomeCategory pCategory, int pIndex){
            // pCategory must have a row in m_CategoryList; Find gives the first match, and each
            // category appears once.
            GameHomeCategoryData _data = m_CategoryList.Find (match => match.m_Category == pCategory);
            Material _mat = pRole.Body.GetRenderer (_data.m_RendererID).material;
            // For example, FaceSize with index 2 sets _FaceSize to 2.0 on the head material.
            if (_data.m_TexturePath == null) {
                _mat.SetFloat (_data.m_Property, pIndex);
            } else {
                _mat.SetTexture (_data.m_Property, LoadTexture (string.Format (_data.m_TexturePath, pIndex)));
            }
        }

        /// <summary>
        /// The texture follows the makeup catalogue's paths; no makeup data takes that makeup off the face.
        /// </summary>
        void SetMakeup(TallenorRoleEntity pRole, TallenorMakeupCategory pCategory, GameCharacterMakeupData pData){
            // The lowercased enum name gives the folder, so Lipstick with m_Index 0 loads
            // texture/lipstick/lipstick_001; the index is shifted up by one and padded to three
            // digits.
            string _name = pCategory.ToString ().ToLower ();
            Texture2D _texture = pData == null ? null : LoadTexture (string.Format ("texture/{0}/{0}_{1:D3}", _name, pData.m_Index + 1));
            // The property name keeps the enum's casing, here _LipstickTex.
            pRole.Body.GetRenderer (TallenorRoleRendererID.Head).material.SetTexture ("_" + pCategory + "Tex", _texture);
        }

        Texture2D LoadTexture(string pPath){
            Texture2D _texture;
            // A path that fails to load is cached as null, so it is not tried again until
            // ClearPaintKit.
            if (!m_PaintKit.TryGetValue (pPath, out _texture)) {
                _texture = Resources.Load<Texture2D> (pPath);
                m_PaintKit.Add (pPath, _texture);
            }
            return _texture;
        }
    }
}
