/*
 * Keeps this tutorial step visible for about five seconds, then clears the app's tutorial flag,
 * activates Tutorial1, stores Tutorial as 0 in PlayerPrefs and hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial0NGUI : MonoBehaviour
{
    public int Tick;

    public GameObject Tutorial1;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitTime());

    }

    private IEnumerator WaitTime()
    {
        this.Tick++;
        yield return new WaitForSeconds(1);

        // With Tick starting at 0, it reaches 5 after five one-second waits.
        if (this.Tick != 5)
        {
            StartCoroutine(WaitTime());


        }
        else
        {
            Debug.Log("Tutorial0NGUI: Tutorial Close");

            App.Instance.Tutorials = false;
            this.Tutorial1.SetActive(true);

            PlayerPrefs.SetInt("Tutorial", 0);


            this.gameObject.SetActive(false);
        }

    }

}
