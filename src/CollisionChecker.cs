/*
 * Ends a run based on what the car touches. Reaching the object named "Ending Point" stops the car
 * and loads scene build index 3 after three seconds. Hitting anything outside a fixed list of road
 * and block names stops it and loads index 4 instead. Both handlers do nothing while the stored
 * freeplayMode preference is 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionChecker : MonoBehaviour {

	/// <summary>
	/// Set once an ending starts, so OnCollisionEnter ignores every later collision.
	/// </summary>
	private bool gameFinished;

	// Use this for initialization
	void Start () {
		gameFinished = false;
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter(Collision col)
	{
		//In case of freeplay no need to finish 
		if(PlayerPrefs.GetInt("freeplayMode") == 1)
		{
			return;
		}
		if(!gameFinished)
		{
			// Names are compared exactly, so an instantiated copy named with a "(Clone)" suffix
			// would not match.
			if(col.gameObject.name == "Ending Point")
			{
				// Zeroing input, RPM and torque on the RCCCarControllerV2 halts the car during the
				// three-second wait.
				gameObject.GetComponent<RCCCarControllerV2>().motorInput = 0;
				gameObject.GetComponent<RCCCarControllerV2>().engineRPM = 0;
				gameObject.GetComponent<RCCCarControllerV2>().engineTorque = 0;
				
				gameFinished = true;	
				
				StartCoroutine(levelFinished());

			}
			else if(col.gameObject.name != "road segment A" && col.gameObject.name != "road segment B"  && col.gameObject.name != "road segment BB"  && col.gameObject.name != "road segment BBB"
			        && col.gameObject.name != "road segment C"
			        && col.gameObject.name != "road segment D"
			        && col.gameObject.name != "road segment E"
			        && col.gameObject.name != "block A"
			        && col.gameObject.name != "block B"
			        
			        )
			{
				// Any collider not in the road and block list counts as a crash and ends the run
				// as a loss.
				gameObject.GetComponent<RCCCarControllerV2>().motorInput = 0;
				gameObject.GetComponent<RCCCarControllerV2>().engineRPM = 0;
				gameObject.GetComponent<RCCCarControllerV2>().engineTorque = 0;

				gameFinished = true;	
				StartCoroutine(levelEnded());
			}
		}
	}

	/// <summary>
	/// Handles an Ending Point set up as a trigger, which raises OnTriggerEnter rather than
	/// OnCollisionEnter.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		//In case of freeplay no need to finish 
		if(PlayerPrefs.GetInt("freeplayMode") == 1)
		{
			return;
		}
		if(col.gameObject.name == "Ending Point")
		{
			gameObject.GetComponent<RCCCarControllerV2>().motorInput = 0;
			gameObject.GetComponent<RCCCarControllerV2>().engineRPM = 0;
			gameObject.GetComponent<RCCCarControllerV2>().engineTorque = 0;
				
			gameFinished = true;	
				
			StartCoroutine(levelFinished());
		}
	}

	IEnumerator levelFinished()
	{
		yield return new WaitForSeconds(3);
		// The integer is a build index into the scene list.
		Application.LoadLevel(3);
	}

	IEnumerator levelEnded()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel(4);
	}		
}
