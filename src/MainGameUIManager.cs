/*
 * Handles the in-game overlay: pausing, resuming, leaving the level and switching the camera.
 * Pausing turns off the current car's RCCCarControllerV2, shows the pause panel, requests ads and
 * sets Time.timeScale to 0. Every path out of the pause puts the scale back to 1. Each click first
 * plays the SoundManager sound, and all managers are looked up by object name on every call.
 * cameraClicked steps the main camera through four views and keeps its place in cameraPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameUIManager : MonoBehaviour {

	public Image pauseGameObject;

	/// <summary>
	/// Current camera view from 1 to 4. Start sets it to 1, which matches the RCCCarCamera follow
	/// view with its default distance and height.
	/// </summary>
	private int cameraPosition;

	// Use this for initialization
	void Start () {
		cameraPosition = 1;
	}
		
	void Update() {
		// The Escape key, which is the Android back button, opens the same pause as the on-screen
		// button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			pauseClicked ();
		}
	}

	public void pauseClicked () {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// Pause Player's Actions
		GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().currentCar.GetComponent<RCCCarControllerV2> ().enabled = false;
		pauseGameObject.gameObject.SetActive(true);
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showVideoAd ();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showInterstitialAd ();

		// A time scale of 0 stops physics and scaled time. The car is also disabled above, so it
		// takes no input while the panel is open.
		Time.timeScale = 0f;
	}

	public void resumeClicked () {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// Continue player's action
		GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().currentCar.GetComponent<RCCCarControllerV2> ().enabled = true;
		Time.timeScale = 1f;
		pauseGameObject.gameObject.SetActive(false);
	}

	public void replayClicked () {
		GameObject.Find ("MusicManager").GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// Time.timeScale is global and is kept across scene loads, so it has to be reset before
		// loading or the new scene would start frozen.
		Time.timeScale = 1f;
		Application.LoadLevel(1);
	}

	public void mainMenuClicked () {
		GameObject.Find ("MusicManager").GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPIcon ();
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	public void cameraClicked() {
		// Cars 0 and 2 use one set of views and car 1 uses another. The two sets differ only in
		// view 3's position and angle. Any other carSelected value does nothing. Each click moves
		// to the next view: 1→2 moves the follow camera out to distance 19.1 and height 8.24. 2→3
		// and 3→4 turn the follow script off and place the camera at fixed local offsets, with
		// view 4 turned 180° to look back. 4→1 turns the follow script on again with 9.74 and
		// 5.36.
		if (PlayerPrefs.GetInt ("carSelected") == 0 || PlayerPrefs.GetInt ("carSelected") == 2) {
			if (cameraPosition == 1) {
				cameraPosition = 2;
				Camera.main.GetComponent<RCCCarCamera>().distance = 19.1f;
				Camera.main.GetComponent<RCCCarCamera>().height = 8.24f;
			} else if (cameraPosition == 2) {
				cameraPosition = 3;
				Camera.main.GetComponent<RCCCarCamera> ().enabled = false;
				Camera.main.transform.localPosition = new Vector3 (0f, 2.79f, 2.63f);
				Camera.main.transform.localEulerAngles = new Vector3(8.89f, 0f, 0f);
			} else if (cameraPosition == 3) {
				cameraPosition = 4;
				Camera.main.GetComponent<RCCCarCamera> ().enabled = false;
				Camera.main.transform.localPosition = new Vector3 (0f, 7.5f, 10.8f);
				Camera.main.transform.localEulerAngles = new Vector3(27.9f, 180f, 0.05f);
			} else if(cameraPosition == 4) {
				cameraPosition = 1;
				Camera.main.GetComponent<RCCCarCamera> ().enabled = true;
				Camera.main.GetComponent<RCCCarCamera>().distance = 9.74f;
				Camera.main.GetComponent<RCCCarCamera>().height = 5.36f;
			}
		} else if (PlayerPrefs.GetInt ("carSelected") == 1) {
			if (cameraPosition == 1) {
				cameraPosition = 2;
				Camera.main.GetComponent<RCCCarCamera>().distance = 19.1f;
				Camera.main.GetComponent<RCCCarCamera>().height = 8.24f;
			} else if (cameraPosition == 2) {
				cameraPosition = 3;
				Camera.main.GetComponent<RCCCarCamera> ().enabled = false;
				Camera.main.transform.localPosition = new Vector3 (0f, 3.41f, 0.79f);
				Camera.main.transform.localEulerAngles = new Vector3(17.08f, 0f, 0f);
			} else if (cameraPosition == 3) {
				cameraPosition = 4;
				Camera.main.GetComponent<RCCCarCamera> ().enabled = false;
				Camera.main.transform.localPosition = new Vector3 (0f, 7.5f, 10.8f);
				Camera.main.transform.localEulerAngles = new Vector3(27.9f, 180f, 0.05f);
			} else if (cameraPosition == 4) {
				cameraPosition = 1;
				Camera.main.GetComponent<RCCCarCamera> ().enabled = true;
				Camera.main.GetComponent<RCCCarCamera>().distance = 9.74f;
				Camera.main.GetComponent<RCCCarCamera>().height = 5.36f;
			}
		}
	}
}
