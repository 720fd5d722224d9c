using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Enemy : MonoBehaviour {
	public Transform[] Items;
	public float ThrowTime = 3;

	void StartEnemy() {
		StartCoroutine (ThrowItem());
	}

	/// <summary>
	/// Throws one of the items, picked at random, from pool "Main", then reruns itself after
	/// ThrowTime seconds.
	/// </summary>
	IEnumerator ThrowItem() {
		PoolManager.Pools["Main"].Spawn(Items[Random.Range (0, Items.Length)], transform.position, Quaternion.identity);
		yield return new WaitForSeconds (ThrowTime);
		StartCoroutine (ThrowItem());
	}
}
