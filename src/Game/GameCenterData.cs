/*
 * Sends player progress to Game Center through GameCenterBinding. The fan count goes up as a
 * leaderboard score, and achievements go up as percentages. One counter, the hair salon completion
 * count, is saved in PlayerPrefs so its progress builds up across sessions.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The fans leaderboard and the achievements, reported to Game Center.
    /// </summary>
    public class GameCenterData
    {
        const string FansLeaderboard = "leaderboard_fans";
        const string RankAchievement = "achievement_rank";
        const string HairSalonAchievement = "achievement_hairsalon";
        const string HairSalonTimesKey = "GameCenter_HairSalonCompleteTimes";
        const int HairSalonGoalTimes = 10;

        static GameCenterData m_Instance;

        public static GameCenterData Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    // Created on first use of Instance, so no setup call is needed before
                    // reporting.
                    m_Instance = new GameCenterData();
                }
                return m_Instance;
            }
        }

        public void SendLeaderBoard(int fans)
        {
            GameCenterBinding.reportScore(fans, FansLeaderboard);
        }

        /// <summary>
        /// Rank 100 is the start and rank 1 the top, so the rank achievement runs from 1% to 100%.
        /// </summary>
        public void SetRankLevelAchievements(int level)
        {
            // Example: level 100 reports 1 percent and level 40 reports 61 percent.
            GameCenterBinding.reportAchievement(RankAchievement, 101 - level);
        }

        public void SetDanceMovesAchievements(string achievementId)
        {
            // A dance move achievement is reported complete at once, at 100 percent.
            GameCenterBinding.reportAchievement(achievementId, 100f);
        }

        public void AddHairSalonCompleteTimes()
        {
            // Each completion adds one to the saved count. With a goal of 10, the third completion
            // reports 30 percent, and from the tenth on Mathf.Min holds it at 100.
            int times = PlayerPrefs.GetInt(HairSalonTimesKey, 0) + 1;
            PlayerPrefs.SetInt(HairSalonTimesKey, times);
            GameCenterBinding.reportAchievement(HairSalonAchievement, Mathf.Min(100f, times * 100f / HairSalonGoalTimes));
        }
    }
}
