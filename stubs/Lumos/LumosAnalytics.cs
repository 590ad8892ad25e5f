// Stand-in for the Lumos analytics SDK's event recorder: prints each event and queues it until
// LumosEvents.Send(). A non-repeatable event is recorded only once per run.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class LumosAnalytics
{
	static readonly HashSet<string> recordedOnce = new HashSet<string>();

	public static void RecordEvent(string category, string eventID, bool repeatable = true) {
		Record(category, eventID, null, repeatable);
	}

	public static void RecordEvent(string category, string eventID, float val, bool repeatable = true) {
		Record(category, eventID, val, repeatable);
	}

	static void Record(string category, string eventID, float? val, bool repeatable) {
		if(!repeatable && !recordedOnce.Add(category + "\n" + eventID)) {
			return;
		}
		string line = "Lumos " + category + " " + eventID;
		if(val.HasValue) {
			line += " " + val.Value.ToString(CultureInfo.InvariantCulture);
		}
		Debug.Log(line);
		LumosEvents.queue.Add(line);
	}
}
