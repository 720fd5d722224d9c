// Stand-in for NGUI, the UI library: labels, the progress bar, tweens (which keep the way they were
// last played), HUD text popups (which print what they show) and the language setting.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UIProgressBar : MonoBehaviour {
	float current;

	public float value {
		get { return current; }
		set { current = Math.Max(0, Math.Min(1, value)); }
	}
}

public class UITweener : MonoBehaviour {
	public string direction;

	public void PlayForward() {
		direction = "Forward";
	}

	public void PlayReverse() {
		direction = "Reverse";
	}
}

public class TweenPosition : UITweener {
}

public class UIFollowTarget : MonoBehaviour {
	public Transform target;
}

public class HUDText : MonoBehaviour {
	public void Add(object obj, Color c, float stayDuration) {
		Console.WriteLine("HUDText: " + obj + " " + c);
	}
}

public static class Localization {
	public static string language = "English";
}

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		return go;
	}
}
