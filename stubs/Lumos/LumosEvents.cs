// Stand-in for the Lumos SDK's event sender: Send() reports how many recorded events went out
// and empties the queue (nothing leaves the machine).
using System.Collections.Generic;
using UnityEngine;

public static class LumosEvents
{
	internal static readonly List<string> queue = new List<string>();

	public static void Send() {
		Debug.Log("Lumos sent " + queue.Count + " events");
		queue.Clear();
	}
}
