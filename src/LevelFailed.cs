/*
 * Runs the failed-level screen. On start it turns the music source back on, shows the saved play
 * time and cash, and asks for a cross-promotion interstitial and a video ad. The two buttons play
 * a click sound and load scene 0 or scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour {

	public Text currentBucksText;
	public Text timeSpentText;

	private int level;

	// Use this for initialization
	void Start () {
		GameObject.Find ("MusicManager").GetComponent<AudioSource> ().enabled = true;
		level = PlayerPrefs.GetInt ("levelSelected");
		// The time is saved as a float, so 42.6 seconds shows as 43.
		timeSpentText.text = "" + Mathf.RoundToInt(PlayerPrefs.GetFloat ("timeSpentInGame"));
		currentBucksText.text = "" + PlayerPrefs.GetInt ("CurrentCash");
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPInterstatial ();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager> ().showVideoAd ();
	}

	public void mainMenuClicked () {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPIcon ();
		Application.LoadLevel(0);
	}

	public void replayClicked () {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel(1);
	}
}
