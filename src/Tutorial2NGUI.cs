/*
 * Last step of the chain: after about five seconds it clears the app's tutorial flag and hides
 * itself without activating another step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial2NGUI : MonoBehaviour
{
	public int Tick;
	
	

    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitTime());

    }

    private IEnumerator WaitTime()
    {
        // Counted before the wait, so the fifth pass ends the loop.
        this.Tick++;
        yield return new WaitForSeconds(1);
		
		if (this.Tick != 5)
		{
			StartCoroutine(WaitTime());
			

		}
		else
		{
			Debug.Log("Tutorial2NGUI: Tutorial Close");
			
			App.Instance.Tutorials = false;
			
			
			this.gameObject.SetActive(false);
		}
        

    }
	

}
