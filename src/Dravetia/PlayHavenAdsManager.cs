/*
 * Rate-limits ads: isCanShowAds becomes true once at least period seconds have passed since the
 * UTC time that ResetTimeAfterShowAds last stored in PlayerPrefs.
 */
using UnityEngine;
using System;
namespace Dravetia
{
    public class PlayHavenAdsManager : MonoBehaviour
    {

        public int setPeriod;
        static int _period = 0;

 
        public static int period
        {
            get
            {
                return _period;
            }
        }


        void Start()
        {
            // period stays 0 until this Start runs, and with 0 any non-negative elapsed time lets
            // an ad show.
            _period = setPeriod;
        }

        public static bool isCanShowAds
        {
            get
            {
                int diffTime = GetTime();

                if (diffTime >= period)
                    return true;

                return false;
            }
        }

        public static void ResetTimeAfterShowAds()
        {
            PlayerPrefs.SetString("PlayHavenAdsLastUpdate", DateTime.UtcNow.ToString());
        }

        static int GetTime()
        {
            string lastUpdate = PlayerPrefs.GetString("PlayHavenAdsLastUpdate", "null");

            if (lastUpdate == "null")
            {
                // If nothing is stored yet, the time is set to period seconds ago, so the first
                // check sees about period seconds elapsed and allows an ad.
                PlayerPrefs.SetString("PlayHavenAdsLastUpdate", DateTime.UtcNow.AddSeconds(-1 * period).ToString());
                lastUpdate = DateTime.UtcNow.AddSeconds(-1 * period).ToString();
            }

            DateTime dateTimeSave = DateTime.Parse(lastUpdate);
            DateTime dateTimeCurrent = DateTime.UtcNow;

            TimeSpan timeSpan = dateTimeCurrent - dateTimeSave;

            return (int)timeSpan.TotalSeconds;
        }

    }
}
