/*
 * Keeps a static reference to the first instance that wakes, and reports each diamond purchase
 * both to Unity Analytics and to the server as a composed string.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsCtrl : MonoBehaviour {

	public static AnalyticsCtrl instance;

	void Awake() {
		if (instance == null)
			instance = this;
	}
		
	void Start() {
	}

	void Update () {
		
	}

	public void CustomEventDiamondsSpent(string eventName, string spentOn, int cost) {
		Analytics.CustomEvent( eventName, new Dictionary<string, object>{{ spentOn, cost }});
		// For spentOn "shop" and cost 5 the server records "spent_shop_5".
		GameCtrl.instance.serverCtrl.RecordOnServer ("spent_" + spentOn + "_" + cost);
	}
}
