using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Simple convenience class for Game Center (backwards compatibility only)
/// </summary>
namespace Dravetia
{
    /// <summary>
    /// Every member is a stub: authentication always succeeds, reports always succeed and lookups
    /// return false or null.
    /// </summary>
    public class GameCenter
    {
        /// <summary>
        /// Array of achievements
        /// </summary>
        private static IAchievement[] achievements;
        /// <summary>
        /// Delegate type for onAchievementCompleted event
        /// </summary>
        /// <param name="achievementID">Achievement ID which has been completed</param>
        public delegate void AchievementEventDelegate(string achievementID);

        /// <summary>
        /// Event called whenever achievement is completed
        /// </summary>
        public static event AchievementEventDelegate onAchievementCompleted;

        /// <summary>
        /// Initialize Game Center; call this once at startup
        /// </summary>
        public static void Initialize()
        {

        }

        /// <summary>
        /// Checks if user is authenticated
        /// </summary>
        /// <returns>Always true</returns>
        public static bool IsUserAuthenticated()
        {
            // Because this is hardcoded true, every "if authenticated" branch below always runs.
            return true;
        }

        /// <summary>
        /// Displays the default UI element for Achievements
        /// </summary>
        public static void ShowAchievementUI()
        {
            if (GameCenter.IsUserAuthenticated() == true)
            {
            }
        }

        /// <summary>
        /// Displays the default UI element for Leaderboards
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            if (GameCenter.IsUserAuthenticated() == true)
            {
            }
        }

        /// <summary>
        /// Reports the score to a given leaderboard (if authenticated)
        /// </summary>
        /// <param name="leaderboardID">Leaderboard ID</param>
        /// <param name="score">Score achieved</param>
        /// <returns>True if authenticated, false if not</returns>
        public static bool ReportScore(string leaderboardID, int score)
        {
            // Always true here, so the false return below is never reached.
            if (GameCenter.IsUserAuthenticated() == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds incremental progress to an achievement
        /// </summary>
        /// <param name="achievementID">Achievement ID</param>
        /// <param name="percentageToAdd">Percentage to progress [0, 100]</param>
        /// <returns>Always true</returns>
        public static bool AddAchievementProgress(string achievementID, float percentageToAdd)
        {
            // No progress is stored; callers get success without any effect.
            return true;
        }

        /// <summary>
        /// Reports percentage of completion for an achievement
        /// </summary>
        /// <param name="achievementID">Achievement ID</param>
        /// <param name="progressCompleted">Percentage completed [0, 100]</param>
        /// <returns>Always true</returns>
        public static bool ReportAchievementProgress(string achievementID, float progressCompleted)
        {
            // Throws NullReferenceException when no handler is subscribed to
            // onAchievementCompleted; subscribe before calling. The event fires whatever progress
            // value is passed, even below 100.
            onAchievementCompleted(achievementID);
            return true;
        }

        /// <summary>
        /// Resets all achievements
        /// </summary>
        public static void ResetAchievements()
        {

        }

        #region private functions

        /// <summary>
        /// Called when achievements need to be loaded from server
        /// </summary>
        private static void LoadAchievements()
        {

        }

        /// <summary>
        /// Called when user has been authenticated (or not)
        /// </summary>
        /// <param name="success">If true, user is authenticated</param>
        private static void ProcessAuthentication(bool success)
        {

        }

        /// <summary>
        /// Called when achievements have been loaded from Game Center
        /// </summary>
        /// <param name="newAchievements">Array of achievements from iOS API</param>
        private static void ProcessLoadedAchievements(IAchievement[] newAchievements)
        {

        }

        #endregion

        #region achievements helper functions

        /// <summary>
        /// Checks if an achievement is completed or not
        /// </summary>
        /// <param name="achievementID">Achievement ID</param>
        /// <returns>Always false</returns>
        public static bool IsAchievementComplete(string achievementID)
        {
            // Never reports completion, so callers that gate on this will always act as if
            // incomplete.
            return false;
        }

        /// <summary>
        /// Gets an achievement from a given achievemnetID
        /// </summary>
        /// <param name="achievementID">Achievement ID</param>
        /// <returns>Always null</returns>
        private static IAchievement GetAchievement(string achievementID)
        {
            // Callers must handle null; no achievement is ever returned.
            return null;
        }
        private static void ResetAchievementsHandler(bool status)
        {
        }

        #endregion
    }
}
