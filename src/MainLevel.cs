/*
 * Bootstraps a gameplay level and releases its enemies on a timer. Awake makes sure an App object
 * exists before using App.Instance, records the current scene and adds the GUI scene on top. Start
 * then runs a coroutine that wakes the five enemies one after another with the StartEnemy message.
 */
using UnityEngine;
using System.Collections;

public class MainLevel : MonoBehaviour 
{
	/// <summary>
	/// The app prefab.
	/// </summary>
	public GameObject AppPrefab;
	
	public GameObject Enemy1;
	public GameObject Enemy2;
	public GameObject Enemy3;
	public GameObject Enemy4;
	public GameObject Enemy5;
	public float Enemy1StartTime;
	public float Enemy2StartTime;
	public float Enemy3StartTime;
	public float Enemy4StartTime;
	public float Enemy5StartTime;
	
	/// <summary>
	/// Creating the App prefab first keeps App.Instance from being missing when this scene is
	/// opened directly.
	/// </summary>
	private void Awake () 
	{
		// Check required prefabs are present.
		if (GameObject.Find("App")==null)
		{
			Debug.Log("Creating temporary app");
			Instantiate(AppPrefab);
		}

		App.Instance.CurrentScene = Application.loadedLevelName;
		
		// Load in the GUI overlay.
		Application.LoadLevelAdditive("GameGUI");


	}
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (LogicEnemies());
	}
	
	/// <summary>
	/// The waits add up, because each delay counts from the previous enemy's start. For example,
	/// Enemy1StartTime 2 and Enemy2StartTime 3 start Enemy2 five seconds in.
	/// </summary>
	private IEnumerator LogicEnemies() 
	{	
		yield return new WaitForSeconds(Enemy1StartTime);
		Enemy1.SendMessage ("StartEnemy");

		yield return new WaitForSeconds(Enemy2StartTime);
		Enemy2.SendMessage ("StartEnemy");

		yield return new WaitForSeconds(Enemy3StartTime);
		Enemy3.SendMessage ("StartEnemy");

		yield return new WaitForSeconds(Enemy4StartTime);
		Enemy4.SendMessage ("StartEnemy");

		yield return new WaitForSeconds(Enemy5StartTime);
		Enemy5.SendMessage ("StartEnemy");

		yield break;
	}
}
