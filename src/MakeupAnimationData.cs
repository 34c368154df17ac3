/*
 * Picks the face scene's next animation. While disabled it always returns standby. Otherwise it
 * returns three standby clips, then one of three poses chosen at random, and repeats.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenmeNia;
using Game;

public class MakeupAnimationData : ISceneAnimationData
{
    CCAnimationData m_StandbyData;
    List<CCAnimationData> m_PoseData;
    bool back;
    int PlaysNum = 3;
    public MakeupAnimationData()
    {
        m_StandbyData = GameAnimatorData.Face_standby;
        m_PoseData = new List<CCAnimationData>()
        {
            GameAnimatorData.Face_happylook,
            GameAnimatorData.Face_nod,
            GameAnimatorData.Face_sing
        };
    }

    #region public property
    public CCAnimationData GetNextAnimData()
    {
        // back is set by SetEnableSwitch(false). PlaysNum is left as it was, so the countdown
        // resumes where it stopped once re-enabled.
        if(back)
        {
            return m_StandbyData ;
        }else if(PlaysNum>0)
        {   
            PlaysNum--;
            return m_StandbyData;
        }else if (PlaysNum<=0)
        {
            PlaysNum = 3;
            // The int overload of Random.Range excludes the maximum, giving 0 to 2, one index for
            // each of the three poses.
            int item=UnityEngine.Random.Range(0, 3);
            return m_PoseData[item];
        }
        return m_StandbyData;
    }
    public void SetEnableSwitch(bool OnOff)
    {
        back= !OnOff;
    }
    #endregion

}
