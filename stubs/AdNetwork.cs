// Stand-in for the ad network's SDK: showing an interstitial prints it and counts it.
using System;

public static class AdNetwork {
	public static int Shown;

	public static void ShowInterstitial() {
		Shown++;
		Console.WriteLine("Ad network: interstitial shown (" + Shown + ")");
	}
}
