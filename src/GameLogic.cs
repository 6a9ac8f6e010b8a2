using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Builds the play scene from PlayerPrefs: the chosen level and car, the spawn pose, the arrow, the
/// control mode and the countdown.
/// </summary>
public class GameLogic : MonoBehaviour {

	public Text timer;

	private float timeSpent;
	public float timeRemaining;
	public int currentLevel;

	public GameObject levelsContainer;
	private GameObject currentLevelGameObject;
	public float[] carYangle;

	public GameObject[] cars;
	public GameObject currentCar;

	// Use this for initialization
	void Awake () 
	{
		


		currentLevel = PlayerPrefs.GetInt("levelSelected");

		//In case of freeplay user ignore time
		if(PlayerPrefs.GetInt("freeplayMode") == 1)
		{
			// Freeplay always uses level 1's objects and hides the timer panel.
			currentLevel = 1;
			timer.transform.parent.gameObject.SetActive(false);
		}

		// The key is built from the level number, so level 3 reads "Level3Time", which is 125 with
		// the seeded defaults; an unknown key gives 0.
		timeRemaining = PlayerPrefs.GetFloat("Level"+currentLevel+"Time");
		timer.text = ""+timeRemaining + " sec.";

		timeSpent = 0f;

		//Get the current level object and show it
		foreach (Transform child in levelsContainer.transform) {

			if(child.name == "Level_"+currentLevel)
			{
				currentLevelGameObject = child.gameObject;
				currentLevelGameObject.SetActive(true);
			}
		}

		//Find the destination point to map it in case of freeplay and use it to orient the arrow
		GameObject endingPoint = null;
		// This needs a child named "Level_" plus the level number; without one,
		// currentLevelGameObject is null here.
		foreach (Transform child in currentLevelGameObject.transform) {
			if( child.name == "Ending Point"){
				endingPoint = child.gameObject;
			}

		}


		//Get current car and show it

		int currentCarIdx = PlayerPrefs.GetInt("carSelected");
	
		// carSelected must be a valid index into cars.
		cars[currentCarIdx].gameObject.SetActive(true);
		currentCar = cars[currentCarIdx].gameObject;

		//Put the car in the spawn point
		foreach (Transform child in currentLevelGameObject.transform) {
			if( child.name == "SpawnPoint")
			{
				currentCar.transform.localPosition = new Vector3(child.position.x, 210, child.position.z); //positin y needs to be 210 all the time
				// carYangle is indexed from level 1, so level 3 uses carYangle[2] and the array
				// needs at least currentLevel entries.
				currentCar.transform.localEulerAngles = new Vector3(currentCar.transform.localEulerAngles.x,carYangle[currentLevel-1],currentCar.transform.localEulerAngles.z);
			}
		}

		//Attach camera to car
		Camera.main.gameObject.transform.parent = currentCar.transform;
		Camera.main.GetComponent<RCCCarCamera>().playerCar = currentCar.transform;

		//Arrow orientation and visibility
		foreach (Transform child in currentCar.transform) {
			if( child.name == "Arrow")
			{
				if(PlayerPrefs.GetInt("freeplayMode") == 2) //Double mode map the Arrow with ditenation and show it
				{
					// Only freeplayMode 2 keeps the arrow and aims it at the ending point; every
					// other value hides it.
					child.GetComponent<LookAtTargetController>().Target = endingPoint.transform;
				}
				else //no freeplay mode active , hide the arrow
				{
					child.gameObject.SetActive(false);
				}
			}
		}


		//Get the control mode

		if(PlayerPrefs.GetInt("controlSelected") == 1) //Steering wheel
		{
			currentCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer=false;
			currentCar.GetComponent<RCCCarControllerV2>().steeringWheelControl=true;

		}
		if(PlayerPrefs.GetInt("controlSelected") == 2) //Touch
		{
			currentCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer=false;
			currentCar.GetComponent<RCCCarControllerV2>().steeringWheelControl=false;

		}
		if(PlayerPrefs.GetInt("controlSelected") == 3) //Accelerometer
		{
			currentCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer=true;
			currentCar.GetComponent<RCCCarControllerV2>().steeringWheelControl=false;

		}


		// The level is hidden only after its spawn point and ending point have been read.
		if(PlayerPrefs.GetInt("freeplayMode") == 1){ //free mode , hide the level
			currentLevelGameObject.SetActive(false);
		}










	}
	
	// Use this for initialization
	void Start () 
	{
		//Turn off the music , interstial ad
		GameObject.Find("MusicManager").GetComponent<AudioSource>().enabled = false;

		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}

	// Update is called once per frame
	void Update () 
	{
		//In case of freeplay user ignore time
		if(PlayerPrefs.GetInt("freeplayMode") == 1)
		{
			return;
		}

		// The countdown stops at 2 rather than 0, so the display ends at 2 before the loss path
		// runs.
		if(timeRemaining > 2) //Run until 2 seconds remaining just to avoid falling below zero
		{
			timeRemaining -= Time.deltaTime;
			timer.text = ""+Mathf.RoundToInt(timeRemaining) + " sec.";

			timeSpent += Time.deltaTime;

			// The elapsed time is saved every frame while the countdown runs.
			PlayerPrefs.SetFloat("timeSpentInGame",timeSpent);
			PlayerPrefs.Save();
		}
		else //Time ended, disable physics and put a screen for lost mission
		{
			currentCar.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
			currentCar.GetComponent<RCCCarControllerV2>().enabled = false;

			StartCoroutine(levelEnded());
		}

		



	}

	IEnumerator levelEnded()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel(4);
	}



}
