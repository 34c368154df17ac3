/*
 * Picks the font for the Text on this object when it starts. Simplified Chinese uses a dynamic OS
 * font; any other language uses a font loaded from Resources. Both fonts are cached in fields
 * after their first load.
 */
using ZenmeNia;
using System;
using System.Collections.Generic;
using System.Linq;
using TabTale;
using UnityEngine;
using UnityEngine.UI;

namespace Game 
{
    public class TallenorTitleView : GameView
    {
        Font m_OriginFont;
        Font m_TitleFont;

        private void Start()
        {
            Text title = gameObject.GetComponent<Text>();

            if(title != null)
            {
                if(m_OriginFont == null)
                {
                    string fontName = "Arial";
                    List<string> fonts = new List<string>(Font.GetOSInstalledFontNames());
                    if (!fonts.Contains(fontName))
                    {
                        // If Arial is not installed, falls back to the first installed font name
                        // in the system list.
                        fontName = fonts[0];
                    }
                    // Dynamic OS fonts render glyphs on demand, so the size of 1 here doesn't fix
                    // the displayed size.
                    m_OriginFont = Font.CreateDynamicFontFromOSFont(fontName, 1);
                }

                // The OS font is built even when it won't be used, because the check comes after
                // it.
                if(TallenorMainController.PluginManager.Language != TallenorLanguage.ChineseSimplified)
                {
                    if(m_TitleFont == null)
                    {
                        m_TitleFont = Resources.Load<Font>("font/cactusdbnormal");
                    }

                    title.font = m_TitleFont;

                }
                else
                {
                    title.font = m_OriginFont;
                }
                
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
