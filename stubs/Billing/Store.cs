// Stand-in for an in-app store (Google Play billing): no store can be had here, so every purchase
// answers unpaid, as a cancel. Only a test's own call may make it answer paid (answersPaid); nothing in
// the game or the start sets it.
using System;

namespace Billing {
	public static class Store {
		public static bool answersPaid;

		// Answers at once: onPaid(productId, quantity) when a test asked for it, else onCancelled(productId, quantity).
		public static void Purchase(string productId, int quantity, Action<string, int> onPaid, Action<string, int> onCancelled) {
			if (answersPaid) {
				UnityEngine.Debug.Log("Store: " + productId + " x" + quantity + " paid (set by a test)");
				onPaid(productId, quantity);
			} else {
				UnityEngine.Debug.Log("Store: no store here; " + productId + " x" + quantity + " cancelled");
				onCancelled(productId, quantity);
			}
		}
	}
}
