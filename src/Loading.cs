using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		//Check the load progress , when its finished switch to the menu scene
		if(Application.GetStreamProgressForLevel(2) == 1){
			Time.timeScale = 1;
			Application.LoadLevel(2);
		}
	}
}
