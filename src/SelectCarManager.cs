/*
 * Drives the car selection screen. The player flips through the Cars objects with the arrows while
 * the menu camera slowly drifts and turns on its own. Picking an unlocked car, or paying to unlock
 * a locked one, saves carSelected and switches to the mode select panel. Lock and price data are
 * read from PlayerPrefs using the car number count + 1. The label text set by the arrows decides
 * what the main button does.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCarManager : MonoBehaviour {

	public Text carStatus;
	public GameObject[] Cars;
	/// <summary>
	/// Index into Cars of the car on show. It is never assigned before Start, so it begins at 0.
	/// </summary>
	int count ;
	public GameObject prevArrow;
	public GameObject nextArrow;
	public GameObject mainCam;

	public GameObject[] movingCars;

	public GameObject SelectCar;
	public GameObject LevelSelect;
	public GameObject modeSelect;

	public bool levelSceneActivated;


	// Use this for initialization
	void Start () {
		carStatus.text = "NEXT";

		// Hides the first three movingCars before the first car is shown.
		for (int i = 0; i < 3; i++) {
			movingCars [i].gameObject.SetActive (false);
		}
		Cars [count].gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		// Index 0 hides the back arrow and index 2 hides the forward arrow. With three cars, the
		// checks run in order, so count 2 ends with only the back arrow showing.
		if(count < 1){
			prevArrow.gameObject.SetActive(false);
			nextArrow.gameObject.SetActive(true);
		}

		if (count > 0) {
			prevArrow.gameObject.SetActive(true);
			nextArrow.gameObject.SetActive(true);
		}

		if (count == 2) {
			prevArrow.gameObject.SetActive(true);
			nextArrow.gameObject.SetActive(false);
		}

		// Moves the camera by a fixed amount each frame, not scaled by time. x grows by 0.175
		// until it reaches 757.7. While y is above 215.1 it also drops by 0.01. z rises by 0.135
		// only while y is still dropping and z is below -329.4. After x reaches its limit the
		// method returns early, so the turn below stops as well.
		if (mainCam.transform.position.x < 757.7f) {
			mainCam.transform.position = new Vector3(mainCam.transform.position.x + 0.175f,mainCam.transform.position.y,mainCam.transform.position.z);

			if(mainCam.transform.position.y > 215.1f) {
				mainCam.transform.position = new Vector3(	mainCam.transform.position.x,
					mainCam.transform.position.y - 0.01f,
					mainCam.transform.position.z);

				if(mainCam.transform.position.z < -329.4f) {
					mainCam.transform.position = new Vector3(	mainCam.transform.position.x,
						mainCam.transform.position.y,
						mainCam.transform.position.z + 0.135f);
				}
			}
			} else {
				return;
			}
		// Adds 0.2° of yaw each frame until it reaches 65°. From 0° that takes 325 frames.
		if(mainCam.transform.localEulerAngles.y < 65f)
		{
			mainCam.transform.localEulerAngles =  new Vector3(mainCam.transform.localEulerAngles.x, mainCam.transform.localEulerAngles.y + 0.2f, mainCam.transform.localEulerAngles.z);
		}
			

	}

	public void nextPressed(){
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Cars [count].gameObject.SetActive(false);
		count++;
		Cars [count].gameObject.SetActive(true);
		// Car numbers are count + 1, so count 1 reads car2Locked and Car2Price. Setting the label
		// here is what decides which branch NextButtonPressed takes.
		if (PlayerPrefs.GetInt ("car" + (count + 1) + "Locked") == 1) {
			carStatus.text = "UNLOCK FOR " + PlayerPrefs.GetInt ("Car" + (count + 1) + "Price");
		} else {
			carStatus.text = "NEXT";
		}
	}
	public void prevPressed() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Cars [count].gameObject.SetActive (false);
		count--;
		Cars [count].gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("car" + (count + 1) + "Locked") == 1) {
			carStatus.text = "UNLOCK FOR " + PlayerPrefs.GetInt ("Car" + (count + 1) + "Price");
		} else {
			carStatus.text = "NEXT";
		}
	}

	public void NextButtonPressed() 
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		// The label reads "NEXT" only when the car on show is not locked.
		if (carStatus.text == "NEXT") {
			PlayerPrefs.SetInt ("carSelected", count );
			PlayerPrefs.Save ();
			for (int i = 0; i < 3; i++) {
				movingCars [i].gameObject.SetActive (false);
			}
			SelectCar.gameObject.SetActive (false);
			modeSelect.gameObject.SetActive (true);
			GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
		}

		else {
			int current = PlayerPrefs.GetInt ("CurrentCash");
			int toReduce = PlayerPrefs.GetInt ("Car"+(count+1)+"Price");
			// A player with exactly the price can unlock the car. The price is passed to
			// removeBucks, the lock flag is set to 0, and the car is then chosen just like an
			// unlocked one.
			if (current >= toReduce) {
				GameObject.Find ("GlobalGameObject").GetComponent<GlobalGameObject> ().removeBucks (toReduce);
				PlayerPrefs.SetInt("car" + (count+1) + "Locked", 0);
				PlayerPrefs.Save ();
				PlayerPrefs.SetInt ("carSelected", count);
				PlayerPrefs.Save ();
				for (int i = 0; i < 3; i++) {
					movingCars [i].gameObject.SetActive (false);
				}
				SelectCar.gameObject.SetActive (false);
				modeSelect.gameObject.SetActive (true);
				GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
			} else {
				// When there is not enough cash, a native dialog is shown and the selection screen
				// stays open.
				AndroidMessage.Create("Sorry","You have not enough bucks to unlock this item!");
			}
		}
	}


}
