/*
 * Thin wrappers that record events with Lumos analytics and send them at once, skipping null or
 * empty IDs.
 */
using UnityEngine;

namespace Dravetia
{
    public class LumosAnalytic : MonoBehaviour
    {
        /// <summary>
        /// events is a comma-separated list, and each piece is recorded under the same category
        /// without trimming, so "a, b" records "a" and " b". A single Send follows the loop.
        /// </summary>
        public static void SendEvents(string category, string events, bool repeatable = true)
        {
            if (events != string.Empty && events != null)
            {
                foreach (string eventID in events.Split(new char[] { ',' }))
                {
                    // When repeatable is false, false is passed to RecordEvent as the extra flag;
                    // when true, the overload without it is used.
                    if (repeatable)
                        LumosAnalytics.RecordEvent(category, eventID);
                    else
                        LumosAnalytics.RecordEvent(category, eventID, false);
                }

                LumosEvents.Send();
            }
        }

        public static void SendEvent(string category, string eventID, bool repeatable = true)
        {
            if (eventID != string.Empty && eventID != null)
            {
                if (repeatable)
                    LumosAnalytics.RecordEvent(category, eventID);
                else
                    LumosAnalytics.RecordEvent(category, eventID, false);

                LumosEvents.Send();
            }
        }

        public static void SendEventWithValue(string category, string eventID, float val, bool repeatable = true)
        {
            if (eventID != string.Empty && eventID != null)
            {
                if (repeatable)
                    LumosAnalytics.RecordEvent(category, eventID, val);
                else
                    LumosAnalytics.RecordEvent(category, eventID, val, false);

                LumosEvents.Send();
            }
        }
    }
}
