// Stand-in for AndroidSocialGate, the Android share sheet: prints what would be shared.
using System;

public static class AndroidSocialGate {
	public static void StartShareIntent(string caption, string message, string subject) {
		Console.WriteLine("Share sheet: " + caption + ": " + message + " " + subject);
	}
}
