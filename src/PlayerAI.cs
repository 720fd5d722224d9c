/*
 * Moves the player by impulses: a jump adds jumpForce upward, and a shot spawns Snowball from pool
 * "Main" and pushes it along x by fireForce.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class PlayerAI : MonoBehaviour {
	public float jumpForce;
	public float fireForce;
	public Transform Snowball;

	void JumpActive() {
		rigidbody2D.AddForce (new Vector2 (0, jumpForce), ForceMode2D.Impulse);
	}

	void FireActive() {
		Transform snowball = PoolManager.Pools["Main"].Spawn(Snowball, transform.position, Quaternion.identity);
		snowball.rigidbody2D.AddForce (new Vector2 (fireForce, 0), ForceMode2D.Impulse);
	}
}
