/*
 * Defines the pooled bonus item paired with the red minus HUD text. It is pushed upward on each
 * spawn and returned to the "Main" pool when it hits a "Border". Touching the player adds
 * BonusCount to the score and shows the HUD text.
 */
using UnityEngine;
using PathologicalGames;

public class ItemBonusMinus : MonoBehaviour {

	public int BonusCount;
	public HUDTextHitMinus scrHudTextHit;
	public float jumpForce;
	private bool StartStatus = false;

	void OnEnable(){
		
		StartStatus = true;
		
		rigidbody2D.AddForce (new Vector2 (0, jumpForce), ForceMode2D.Impulse);
		
	}
	
	void OnDisable(){
		
		StartStatus = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other){
		
		if(other.gameObject.tag == "Border"){
			PoolManager.Pools["Main"].Despawn(transform);
		}
		
		if(other.gameObject.tag == "Player" ){
			//+Score
			App.Instance.ScorePlayer(BonusCount);
			//HUD
			scrHudTextHit.StartHudText();
			PoolManager.Pools["Main"].Despawn(transform);
		}
		
	}
	
	
	
	
}
