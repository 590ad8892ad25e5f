using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Simple convenience class for Game Center (backwards compatibility only)
/// </summary>
namespace Dravetia
{
    /// <summary>
    /// Goes through Unity's Social API. The achievement lookups are stubs that return false or null.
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
            if (!GameCenter.IsUserAuthenticated())
            {
                Social.localUser.Authenticate(ProcessAuthentication);
            }
        }

        /// <summary>
        /// Checks if user is authenticated
        /// </summary>
        /// <returns>True once Initialize has signed the local user in</returns>
        public static bool IsUserAuthenticated()
        {
            return Social.localUser.authenticated;
        }

        /// <summary>
        /// Displays the default UI element for Achievements
        /// </summary>
        public static void ShowAchievementUI()
        {
            if (GameCenter.IsUserAuthenticated() == true)
            {
                Social.ShowAchievementsUI();
            }
        }

        /// <summary>
        /// Displays the default UI element for Leaderboards
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            if (GameCenter.IsUserAuthenticated() == true)
            {
                Social.ShowLeaderboardUI();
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
            if (GameCenter.IsUserAuthenticated() == true)
            {
                Social.ReportScore(score, leaderboardID, null);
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
            Social.ReportProgress(achievementID, progressCompleted, null);
            return true;
        }

        /// <summary>
        /// Resets all achievements
        /// </summary>
        public static void ResetAchievements()
        {
            if (GameCenter.IsUserAuthenticated() == true)
            {
                UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(ResetAchievementsHandler);
            }
        }

        #region private functions

        /// <summary>
        /// Called when achievements need to be loaded from server
        /// </summary>
        private static void LoadAchievements()
        {
            Social.LoadAchievements(ProcessLoadedAchievements);
        }

        /// <summary>
        /// Called when user has been authenticated (or not)
        /// </summary>
        /// <param name="success">If true, user is authenticated</param>
        private static void ProcessAuthentication(bool success)
        {
            if (success)
            {
                LoadAchievements();
            }
            else
            {
                Debug.Log("Game Center: the user is not authenticated");
            }
        }

        /// <summary>
        /// Called when achievements have been loaded from Game Center
        /// </summary>
        /// <param name="newAchievements">Array of achievements from iOS API</param>
        private static void ProcessLoadedAchievements(IAchievement[] newAchievements)
        {
            achievements = newAchievements;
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
            if (status)
            {
                LoadAchievements();
            }
        }

        #endregion
    }
}
