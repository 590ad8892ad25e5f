using UnityEngine;
using Prime31;
using System.Collections.Generic;
/// <summary>
/// Manager class for logged User info.
/// Please do NOT call a method in this script manually.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    static string _fakeRequestList;
    static bool _isStandalone;

    static string _friendList;

    /// <summary>
    /// Friend Request List
    /// </summary>
    public static string getFakeRequestList
    {
        get { return _fakeRequestList; }
    }

    public static IdentifierType identifierType
    {
        get
        {
            // Any stored value other than "False" counts as a Facebook connection.
            if (PlayerPrefs.GetString("isConnected", "False") == "False")
                return IdentifierType.DeviceToken ;

            return IdentifierType.Facebook;
        }
    }

    public static string identifierID
    {
        get
        {
            // When Facebook is not logged in, the same fixed ID is returned for every player.
            if (FB.IsLoggedIn)
                return FB.UserId;

           return "1";
        }
    }

    public static string deviceToken
    {
        get
        {
            return string.Empty;
        }
    }

    public static string deviceUniqueIdentifier
    {
        get
        {
            // Depends on the platform and may change on reinstall.
            return SystemInfo.deviceUniqueIdentifier;
               
        }
    }
    
    // Use this for initialization
    void Start()
    {
    }

    public static void Init()
    {
    }

}
