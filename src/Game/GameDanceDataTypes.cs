/*
 * Data holders for the dance screens, with no behaviour of their own. Stage and effect categories
 * carry their tab art paths and list their items. A skill's moveGroup decides which route slots
 * list it. A RouteEventNote marks one stretch of a route, and a preview plays from its first
 * note's startPercent to its last note's endPercent.
 */
using System.Collections.Generic;
using ZenmeNia;
using UnityEngine;

namespace Game
{
    public class GameDanceStageCategoryData
    {
        public DanceStageCategory CategoryID;
        public string m_IconNormalPath;
        public string m_IconSelectedPath;
        public string m_BGNormalPath;
        public string m_BGSelectPath;
        public string m_ItemPrefabsPath;
        public GridInfo m_ItemGridInfo;
        public List<GameDanceStageItemData> m_DanceItems;
        public Vector3 m_CameraPos = Vector3.zero;
        public Vector3 m_CameraEulerAngles = Vector3.zero;
    }

    public class GameDanceStageItemData
    {
        public int m_Index;
        public bool m_Select = false;
        public DanceStageCategory CategoryID;
        public string m_IconPath;
        public TallenorLockType m_LockType;
        public string m_TargetObjPath;
        public string m_TargetObjPath_Hiphop;
    }

    public class GameSkillsData
    {
        public string m_IconPath = string.Empty;
        public int m_Index;
        public List<string> relatedSkateboards = new List<string>();
        public bool lockSkateboard;
        public List<string> m_TargetAnis = new List<string>();
        public float m_AniTime = 1;
        public TallenorLockType m_LockType;
        /// <summary>
        /// Matched against a route slot's moveGroup to choose which skills that slot's list offers.
        /// </summary>
        public DanceMoveGroup moveGroup;
    }
    public class GameDanceEffectCategoryData
    {
        public DanceEffectCategory CategoryID;
        public string m_IconNormalPath;
        public string m_IconSelectedPath;
        public string m_BGNormalPath;
        public string m_BGSelectPath;
        public string m_ItemPrefabsPath;
        public List<GameDanceEffectItemData> m_DanceItems;
    }
    public class GameDanceEffectItemData
    {
        public int m_Index;
        public bool m_Select = false;
        public DanceEffectCategory CategoryID;
        public string m_IconPath;
        public string m_TargetObjPath;
    }



    public class RouteEventNote{
        public RouteEventType eventType = RouteEventType.PlayAnim;
        public int danceMoveIndex = -1;
        public DanceMoveGroup moveGroup;
        public float timeStay;
        /// <summary>
        /// startPercent and endPercent are normalized route times. The preview waits for the route
        /// animator to reach startPercent before it plays animState on the player and board.
        /// </summary>
        public float startPercent = 0.1f;
        public float endPercent = 0.1f;
        /// <summary>
        /// Played as the state name on both the player and skateboard animators, from the clip's
        /// start.
        /// </summary>
        public string animState = string.Empty;
        public int[] sceneEffects = new int[]{};

        public float totalTime = 1f;
        public float timeScale = 0.5f;
    }
}
