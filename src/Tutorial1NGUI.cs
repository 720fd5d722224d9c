/*
 * Runs the same five-second timer as Tutorial0NGUI, but when it finishes it activates Tutorial2
 * and writes nothing to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial1NGUI : MonoBehaviour
{
	public int Tick;
	
	public GameObject Tutorial2;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitTime());

    }

    private IEnumerator WaitTime()
    {
       this.Tick++;
       yield return new WaitForSeconds(1);
			
		// Only a count of exactly 5 ends the loop; each earlier pass starts a fresh coroutine.
		if (this.Tick != 5)
		{
			StartCoroutine(WaitTime());
			

		}
		else
		{
			Debug.Log("Tutorial1NGUI: Tutorial Close");
			App.Instance.Tutorials = false;
			
			this.Tutorial2.SetActive(true);
			
			this.gameObject.SetActive(false);
		}
	}
	

}
