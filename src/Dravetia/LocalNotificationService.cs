/*
 * Schedules the game's local reminders from a server reply: energy refill, weekly tournament end,
 * daily reward and treasure chest. SetLocalNotification turns the reply's energy fields and
 * optional countdown into seconds. ClearAndSetScheduled then cancels every pending reminder and,
 * if the player setting allows, schedules the new ones through the LocalNotification plugin. The
 * on/off setting is kept in PlayerPrefs under isLocalNotification, and SettingLocalNotification
 * writes it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravetia
{
    /// <summary>
    /// Simple class for interacting with the LocalNotification plugin
    /// </summary>
    public class LocalNotificationService
    {
        public static string nextMaxEnergyMessage = @"Meow, Your Hearts are refilled. Play Now!";
        public static string nextWeeklyTournamentMessage = @"The Weekly Tournament has ended. Come to beat your friends this week.";
        public static string dailyRewardAlertMessage = "Play Today! and get more special rewards.";
        public static string openTreasureChestAlertMessage = "Treasure Chest is ready. Open Now! ";

        public static int dailyRewardAlertHourOfDay = 12;
        public static int dailyRewardAlertMinuteOfHour = 30;

        public static bool isLocalNotification
        {
            get
            {
                // A missing key reads as "1", so reminders are on until
                // SettingLocalNotification(false) stores "0"; any value other than "1" counts as
                // off.
                string setting = PlayerPrefs.GetString("isLocalNotification", "1");

                if (setting == "1")
                    return true;

                return false;
            }
        }

		/// <summary>
		/// Seconds until energy reaches max: period - offset for the unit in progress, plus one
		/// full period for each of the max - current - 1 units after it. Example: current 3, max 5,
		/// period 600, offset 200 gives 600*1 + 400 = 1000.
		/// </summary>
		public static int NextMaxEnergy(int current,int max, int period,int offset)
		{
			return period *(max-current-1) + (period-offset);
		}


        public static void SetLocalNotification(string respond)
        {
            IDictionary JSONobject = (IDictionary)Prime31.Json.jsonDecode(respond);
            // int.Parse throws FormatException if any of these values is not an integer string.
            int currentEnergy = int.Parse(JSONobject["currentenergy"].ToString());
            int maxEnergy = int.Parse(JSONobject["maxenergy"].ToString());
            int period = int.Parse(JSONobject["period"].ToString());
            int offset = int.Parse(JSONobject["offset"].ToString());

            int secondsToMaxEnergy = 0;
            // At or above max, secondsToMaxEnergy stays 0, which ClearAndSetScheduled treats as no energy
            // reminder.
            if (currentEnergy < maxEnergy)
            {
                secondsToMaxEnergy = NextMaxEnergy(currentEnergy, maxEnergy, period, offset);
            }

            // ts stays a zero TimeSpan when the reply has no countdown, and the weekly reminder
            // then receives that zero.
            TimeSpan ts = new TimeSpan();

            if (JSONobject["countdown"] != null)
            {
                IDictionary JSONCountDown = (IDictionary)JSONobject["countdown"];

                int day = int.Parse(JSONCountDown["days"].ToString());
                int hour = int.Parse(JSONCountDown["hours"].ToString());
                int min = int.Parse(JSONCountDown["minutes"].ToString());
                int sec = int.Parse(JSONCountDown["seconds"].ToString());

                DateTime t = System.DateTime.Now;
                t = t.AddDays(day);
                t = t.AddHours(hour);
                t = t.AddMinutes(min);
                t = t.AddSeconds(sec);

                // Now is read twice, so ts is the countdown total minus the ticks between the two
                // reads; for example, 1 day 2 hours gives about 93600 seconds.
                ts = t - System.DateTime.Now;
            }

            // Daily and weekly reminders are set only when the player is Facebook-connected.
            ClearAndSetScheduled(secondsToMaxEnergy, ts, PlayerManager.identifierType == IdentifierType.Facebook);
        }



        public static void SettingLocalNotification(bool status)
        {
            if(status)
            {
                PlayerPrefs.SetString("isLocalNotification", "1") ;
            }
            else
            {
                PlayerPrefs.SetString("isLocalNotification", "0");
            }
        }

        public static void SetNextMaxEnergy(int second, string message)
        {
            LocalNotification.Schedule(second, message);
        }

        public static void SetWeeklyScheduled(TimeSpan nextWeeklyEnd, string message)
        {
            // The int cast drops any fraction of a second.
            LocalNotification.Schedule((int)nextWeeklyEnd.TotalSeconds, message);
        }


        public static void SetDailyRewardAlert(int hour, int minutes, string message)
        {
            // Repeats every day at the given hour and minute, which is 12:30 with the default
            // fields.
            LocalNotification.ScheduleDaily(hour, minutes, message);
        }

        public static void SetNextPlay(int second, string message)
        {
            LocalNotification.Schedule(second, message);
        }

        public static void SetNextOpenTreasureChest(int second, string message)
        {
            LocalNotification.Schedule(second, message);
        }


        public static void ClearAndSetScheduled(int nextMaxEnergy, TimeSpan nextWeeklyEnd,bool isConnected)
        {
            // What an earlier reply scheduled is dropped first, also when reminders are now off.
            LocalNotification.CancelAll();
            if (isLocalNotification)
            {
                if (isConnected)
                {
                    SetDailyRewardAlert(dailyRewardAlertHourOfDay, dailyRewardAlertMinuteOfHour, dailyRewardAlertMessage);
                    SetWeeklyScheduled(nextWeeklyEnd, nextWeeklyTournamentMessage);
                }

                if (nextMaxEnergy > 0)
                {
                    SetNextMaxEnergy(nextMaxEnergy, nextMaxEnergyMessage);
                }
                // The chest reminder depends only on the setting, not on connection or energy.
                NotifOpenTreasureChest();
            }
          
        }

        public static void NotifOpenTreasureChest()
        {
            // nextTime is VungleDravetiaManager.period minus GetTime(); a reminder is scheduled
            // that many seconds ahead only if the gap is positive.
            int nextTime = VungleDravetiaManager.period - VungleDravetiaManager.GetTime();

            if (nextTime > 0)
                SetNextOpenTreasureChest(nextTime, openTreasureChestAlertMessage);
        }
    }

}
