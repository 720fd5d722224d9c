// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics): prints that analytics started.
using System;

namespace UnityEngine.Cloud.Analytics {
	public static class UnityAnalytics {
		public static void StartSDK(string appId) {
			Console.WriteLine("Analytics: started for " + appId);
		}
	}
}
