/*
 * Creates a following floating-text element under the "HudText" object and shows Count in red when
 * StartHudText is called.
 */
using UnityEngine;

public class HUDTextHitMinus : MonoBehaviour {

	public float Count = 1;
	public GameObject HitAdd;
	public GameObject UIParent;
	
	private GameObject HitAddClone;
	private float oldHP;
	private float newHP;
	private HUDText hudText;
		        
	/// <summary>
	/// The clone is made in Start, so hudText stays null and StartHudText throws if it is called
	/// before this object's first Start.
	/// </summary>
	void Start () {
		UIParent = GameObject.FindWithTag("HudText");
		HitAddClone = NGUITools.AddChild(UIParent, HitAdd);
		UIFollowTarget scrTarget = HitAddClone.GetComponent<UIFollowTarget>();
		scrTarget.target = gameObject.transform;
		hudText = HitAddClone.GetComponent<HUDText>();
	}

	void OnDisable(){
	}
	


    public void StartHudText()
    {


        hudText.Add(Count, Color.red, 0f);

    }

}
