using UnityEngine;

namespace ZenmeNia
{
    /// <summary>
    /// One loading screen, made on first use and kept for later shows.
    /// </summary>
    public static class TallenorLoadingControl
    {
        static GameObject m_LoadingUI;

        public static void ShowLoadingUI()
        {
            if (m_LoadingUI == null)
            {
                m_LoadingUI = TallenorLoad.InstantiateOrCreate("LoadingUI", null);
                Object.DontDestroyOnLoad(m_LoadingUI);
            }
            m_LoadingUI.SetActive(true);
        }

        public static void HideLoadingUI()
        {
            if (m_LoadingUI != null)
            {
                m_LoadingUI.SetActive(false);
            }
        }
    }
}
