/*
 * Holds a sign-in state and a table that maps in-game achievement keys to platform achievement
 * IDs. isSignIn reads the state, getAchievementHash reads the table, and initAchievement fills the
 * table.
 */
using UnityEngine;
using System.Collections;

public class GooglePlayGameCenter : MonoBehaviour
{
    private enum GPLoginState
    {
        loggedout,
        loggedin
    }

    /// <summary>
    /// Starts as loggedout, the enum's zero value, and no member of this class assigns it.
    /// </summary>
    private static GPLoginState m_loginState;
    private bool needFullSignin = false;

    #region Hash ID
    private static string clientId = "YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com";
    private static string leaderBoard = "YOUR_LEADERBOARD_ID";

    private static string testAchievement = "YOUR_TEST_ACHIEVEMENT_ID";
    private static string testIncAchievement = "YOUR_TEST_INC_ACHIEVEMENT_ID";
    #endregion
    #region Achievement list

    private static System.Collections.IDictionary achievements;
    #endregion

    public static bool isSignIn
    {
        get {

            if (m_loginState == GPLoginState.loggedin)
                return true;

            return false;
        }
    }

    void Init()
    {
    }

    static void initAchievement()
    {
        // Decoding "{}" gives an empty dictionary to add to, so each call replaces the table and
        // builds it again.
        achievements = (System.Collections.IDictionary)Prime31.Json.jsonDecode("{}");
        achievements.Add("swapcats_first_send_heart", "YOUR_FIRST_SEND_HEART_ACHIEVEMENT_ID");
        achievements.Add("swapcats_unlock_hint", "YOUR_UNLOCK_HINT_ACHIEVEMENT_ID");
        achievements.Add("swapcats_clicked_howtoplay", "YOUR_CLICKED_HOWTOPLAY_ACHIEVEMENT_ID");

    }

    /// <summary>
    /// Returns the mapped ID, or an empty string when the key is not in the table. initAchievement
    /// must run first, because achievements is null until then.
    /// </summary>
    static string getAchievementHash(string achievementID)
    {
        if (achievements[achievementID] != null)
            return achievements[achievementID].ToString();

        return string.Empty;
    }

    public static void SignIn()
    {
    }
    public static void SignOut()
    {
    }

    public static void ReportScore(long score)
    {
    }

    public static void ShowLeaderBoardUI()
    {
    }
    public static void ShowAchievementUI()
    {
    }

	public static void ReportAchievementProgress(string achievementID)
	{
	}
	
	public static void AddAchievementProgress(string achievementID, float percent)
	{
	}



    public void GPGAuthResult(string result)
    {
    }


    public void OnGPGUnlockAchievementResult( string result )
    {
        Debug.Log("OnGPGUnlockAchievementResult: " + result);
	}
}
