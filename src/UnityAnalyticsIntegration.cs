/*
 * Starts the Unity Analytics SDK once, when this component first starts.
 */
using UnityEngine;
using UnityEngine.Cloud;
using UnityEngine.Cloud.Analytics;


public class UnityAnalyticsIntegration : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");

	}
}
