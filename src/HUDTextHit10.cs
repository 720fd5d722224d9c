/*
 * Gives this object a floating-text element that follows it and shows a yellow 10 each time
 * StartHudText is called. The element is built in OnEnable and destroyed in OnDisable, so each
 * re-enable, such as a pooled respawn, gets a fresh one.
 */
using UnityEngine;

public class HUDTextHit10 : MonoBehaviour {

	public GameObject HitAdd;
	public GameObject UIParent;

	private GameObject HitAddClone;
	private float oldHP;
	private float newHP;
	private HUDText hudText;

	void OnEnable () {
		UIParent = GameObject.FindWithTag("HudText");
		HitAddClone = NGUITools.AddChild(UIParent, HitAdd);
		UIFollowTarget scrTarget = HitAddClone.GetComponent<UIFollowTarget>();
		scrTarget.target = gameObject.transform;
		hudText = HitAddClone.GetComponent<HUDText>();
	}

	void OnDisable(){
		Destroy(HitAddClone);
	}


	public void StartHudText(){
		
		hudText.Add(10,Color.yellow, 0f);

	}

}
