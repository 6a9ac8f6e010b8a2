/*
 * Keeps a single persistent object that seeds default save data and changes the player's cash.
 * Awake allows only one instance through the static field. The first time Start runs, it writes
 * starting cash, per-level time limits, rewards, lock flags, and car and mission prices into
 * PlayerPrefs, keyed on the presence of settingsDone100. It then keeps the object alive across
 * scene loads. addBucks and removeBucks play a sound through the object named SoundManager, then
 * update and save CurrentCash.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GlobalGameObject : MonoBehaviour {

	private static GlobalGameObject instance = null;

	public AudioClip clickSound;
	public AudioClip bucksSpentAudio;
	public AudioClip bucksAddedAudio;

	void Awake()
	{
		if (instance != null)
		{
			// Destroy(this) removes only this component, leaving its GameObject in the scene.
			Destroy(this);
			return;
		}
		
		instance = this;

	}
	
	// Use this for initialization
	void Start () 
	{

		// Only the key's presence matters. The stored value 2000 is not read here.
		if (PlayerPrefs.HasKey("settingsDone100") == false) //check if player has settings or not , if not , add new settings
		{
			
			PlayerPrefs.SetInt("settingsDone100", 2000);
			

			
			
			PlayerPrefs.SetInt("CurrentCash",100);
			// Seconds per level, read back as "Level"+n+"Time" when a level starts.
			PlayerPrefs.SetFloat("Level1Time",80.0f);
			PlayerPrefs.SetFloat("Level2Time",100.0f);
			PlayerPrefs.SetFloat("Level3Time",125.0f);
			PlayerPrefs.SetFloat("Level4Time",145.0f);
			PlayerPrefs.SetFloat("Level5Time",170.0f);
			PlayerPrefs.SetFloat("Level6Time",150.0f);
			PlayerPrefs.SetFloat("Level7Time",150.0f);
			PlayerPrefs.SetFloat("Level8Time",143.0f);
			PlayerPrefs.SetFloat("Level9Time",180.0f);
			PlayerPrefs.SetFloat("Level10Time",140.0f);
			
			PlayerPrefs.SetInt("Level1Reward",100);
			PlayerPrefs.SetInt("Level2Reward",200);
			PlayerPrefs.SetInt("Level3Reward",300);
			PlayerPrefs.SetInt("Level4Reward",400);
			PlayerPrefs.SetInt("Level5Reward",500);
			PlayerPrefs.SetInt("Level6Reward",600);
			PlayerPrefs.SetInt("Level7Reward",700);
			PlayerPrefs.SetInt("Level8Reward",800);
			PlayerPrefs.SetInt("Level9Reward",900);
			PlayerPrefs.SetInt("Level10Reward",1000);

			// 1 means locked, so only level 1 starts open.
			PlayerPrefs.SetInt("Level1Locked",0);
			PlayerPrefs.SetInt("Level2Locked",1);
			PlayerPrefs.SetInt("Level3Locked",1);
			PlayerPrefs.SetInt("Level4Locked",1);
			PlayerPrefs.SetInt("Level5Locked",1);
			PlayerPrefs.SetInt("Level6Locked",1);
			PlayerPrefs.SetInt("Level7Locked",1);
			PlayerPrefs.SetInt("Level8Locked",1);
			PlayerPrefs.SetInt("Level9Locked",1);
			PlayerPrefs.SetInt("Level10Locked",1);

			PlayerPrefs.SetInt("Car2Price",5000);
			PlayerPrefs.SetInt("Car3Price",8000);

			PlayerPrefs.SetInt("car1Locked",0);
			PlayerPrefs.SetInt("car2Locked",1);
			PlayerPrefs.SetInt("car3Locked",1);
			
		
			
			
			PlayerPrefs.SetInt("Mission2Price",1000);
			PlayerPrefs.SetInt("Mission3Price",1300);
			PlayerPrefs.SetInt("Mission4Price",1600);
			PlayerPrefs.SetInt("Mission5Price",2000);
			PlayerPrefs.SetInt("Mission6Price",2500);
			PlayerPrefs.SetInt("Mission7Price",3750);
			PlayerPrefs.SetInt("Mission8Price",4000);
			PlayerPrefs.SetInt("Mission9Price",4500);
			PlayerPrefs.SetInt("Mission10Price",6000);




			PlayerPrefs.Save();

		}
		
		
		
		
		DontDestroyOnLoad(this.gameObject);    

	}

	/// <summary>
	/// Clearing the static field lets a later copy register in Awake.
	/// </summary>
	void OnDestroy() {
		if (instance == this)
			instance = null;
	}

	public void addBucks(int amount)
	{
		// Plays the gain clip, then resets soundToPlay to the click clip for later sounds.
		GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = bucksAddedAudio;
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;
		
		
		
		
		// No bounds: with 100 stored, adding a 300 reward writes 400.
		int bucksCount = PlayerPrefs.GetInt("CurrentCash");
		bucksCount += amount;
		PlayerPrefs.SetInt("CurrentCash", bucksCount);
		PlayerPrefs.Save();


	}

	public void removeBucks(int amount)
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = bucksSpentAudio;
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("SoundManager").GetComponent<SoundManager>().soundToPlay = clickSound;

			
		int bucksCount = PlayerPrefs.GetInt("CurrentCash");
		// No floor: with 100 stored, removing 5000 writes -4900.
		bucksCount -= amount;
		PlayerPrefs.SetInt("CurrentCash", bucksCount);
		PlayerPrefs.Save();
	}
}
