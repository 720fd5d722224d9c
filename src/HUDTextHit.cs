/*
 * Creates a floating-text element under the object tagged "HudText" that follows this object, and
 * StartHudText shows Count on it in yellow. Because Awake runs once, each component gets a single
 * clone for its lifetime.
 */
using UnityEngine;

public class HUDTextHit : MonoBehaviour {

	public float Count = 0;
	public GameObject HitAdd;
	public GameObject UIParent;
	
	private GameObject HitAddClone;
	private float oldHP;
	private float newHP;
	private HUDText hudText;
		         
	void Awake () {
		UIParent = GameObject.FindWithTag("HudText");
		HitAddClone = NGUITools.AddChild(UIParent, HitAdd);
		UIFollowTarget scrTarget = HitAddClone.GetComponent<UIFollowTarget>();
		scrTarget.target = gameObject.transform;
		hudText = HitAddClone.GetComponent<HUDText>();
	}

	void OnDisable(){
	}


	public void StartHudText(){
	
		hudText.Add(Count,Color.yellow, 0f);

	}

}
