// Stand-in for the store's billing service: a purchase answers unpaid; only a test may set answerPaid.
using System;
using UnityEngine;

public static class UM_InAppPurchaseManager {
	public static bool answerPaid;

	public static void Purchase (string productId, Action<bool> onFinished) {
		Debug.Log ("Billing: " + productId + (answerPaid ? " paid" : " not paid"));
		onFinished (answerPaid);
	}
}
