using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
    /// <summary>
    /// Scene analytics: a timed event per scene or scene part, and where the player came from.
    /// </summary>
    public class GameFlurry
    {
        /// <summary>
        /// Set just before a scene is entered; sent with that scene's entry, then cleared.
        /// </summary>
        public static SceneEntryFrom m_SpecialSceneEntryFrom;
        public static string curPartScene;

        static GameFlurry m_Instance;

        public string flurryEventName;

        public static GameFlurry Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new GameFlurry();
                }
                return m_Instance;
            }
        }

        public void StartEventDuration(string eventName)
        {
            FlurryAnalytics.logEvent(eventName, true);
        }

        public void EndEventDuration(string eventName)
        {
            FlurryAnalytics.endTimedEvent(eventName);
        }

        public void SceneEntryEvent(string sceneName)
        {
            TallenorFlurry.LogEvent(sceneName + "_Entry");
        }

        public void SendSceneEntry(string sceneName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters["Scene"] = sceneName;
            parameters["From"] = m_SpecialSceneEntryFrom;
            TallenorFlurry.LogEvent("Scene_Entry", parameters);
            m_SpecialSceneEntryFrom = SceneEntryFrom.None;
        }
    }
}
